/*
 * Captures a render-texture camera into a sprite, then saves and shares it. SaveCertificate runs
 * the capture coroutine, which fills newTexture and the polaroid Image. btn must come after that
 * capture: it writes the texture as a PNG under persistentDataPath and, 30 frames later, sends it
 * through an Android share chooser. When no capture camera is assigned, the object named
 * "realRenderCamera" is used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
public class SaveScreenshot : MonoBehaviour
{
	public Camera _cameraWithRendTexture;
	public string ScreenshotName = "screenshot.png";


    public Texture2D newTexture;
    public Texture2D screenshotTex;
    public GameObject Screenshot;
    public bool didTakepic;

    public GameObject closePicBtn;
    public GameObject PolaroidSprite;

    void Awake()
	{
		if (!_cameraWithRendTexture)
        {
            _cameraWithRendTexture = GameObject.Find("realRenderCamera").GetComponent<Camera>();
        }
	}

    public void SaveCertificate(){
        StartCoroutine(wait());

    }

    public void btn(){


        closePicBtn.SetActive(true);
        Screenshot.SetActive(true);



        // Throws if no capture has run yet, because newTexture is only created in wait.
        byte[] byteArray = newTexture.EncodeToPNG();
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + ScreenshotName, byteArray);
        StartCoroutine(delayedShare(Application.persistentDataPath + "/" + ScreenshotName, "seesaw3d"));


    }


    IEnumerator delayedShare(string screenShotPath, string text)
    {
        for (int k = 0; k < 30; k++)
        {
            yield return null;
        }
        Share(text, screenShotPath, string.Empty, string.Empty);
    }



    IEnumerator wait(){
        // The camera is switched on and given two frames to render into its target texture before
        // its pixels are read.
        _cameraWithRendTexture.gameObject.SetActive(true);

        for(int i=0; i < 2; i++){
            yield return null;
        }
        // ReadPixels copies from the active render target, so the camera's texture must be made
        // active here.
        RenderTexture.active = _cameraWithRendTexture.targetTexture;
        // The previous capture's texture and sprite are released before a new one is made.
        if (newTexture != null)
        {
            Destroy(PolaroidSprite.GetComponent<Image>().sprite);
            Destroy(newTexture);
        }
        newTexture = new Texture2D(_cameraWithRendTexture.targetTexture.width, _cameraWithRendTexture.targetTexture.height, TextureFormat.ARGB32, false);
        newTexture.ReadPixels(new Rect(0, 0, _cameraWithRendTexture.targetTexture.width, _cameraWithRendTexture.targetTexture.height), 0, 0, false);
        // Apply uploads the read pixels to the GPU so the sprite shows them.
        newTexture.Apply();
        Rect rec = new Rect(0, 0, newTexture.width, newTexture.height);
        // The sprite covers the whole texture, with its pivot at the bottom-left corner and 1
        // pixel per unit.
        PolaroidSprite.GetComponent<Image>().sprite = Sprite.Create(newTexture, rec, new Vector2(0, 0), 1);
    }

    public void Share(string shareText, string imagePath, string url, string subject = "")
    {
        //creating the intent and stuff
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        // save, then use the path here
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);

        //add image and text to intent
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject); // Add image

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=com.VelreMex.ColorBlocks"); // Add buat caption

        // Set the type
        intentObject.Call<AndroidJavaObject>("setType", "image/png");

        // The chooser is launched from Unity's current Android activity; AndroidJavaClass calls
        // work only in an Android player.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        //call the ACTION_SEND intent
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, string.Empty);
        currentActivity.Call("startActivity", chooser);
    }

    }
