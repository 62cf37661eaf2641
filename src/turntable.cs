/*
 * Runs a physics prize wheel: enabling it spins the table, each 45-degree anchor passed triggers
 * the needle animation and a counter torque, and a slow enough wheel hands the needle to its
 * collider. Once the spin reverses, win reads the segment under the needle, adds its gold to saved
 * money, sets the menu back to play and destroys the parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class turntable : MonoBehaviour {
    public GameObject needle;
    Rigidbody TableRb;
    Transform TableTr;
    Rigidbody NeedleRb;
    Animator NeedleAnim;

    /// <summary>
    /// The two lists pair by index: segment k ends at anchorList[k] degrees and pays itemList[k].
    /// </summary>
    List<float> anchorList = new List<float>() { 45.0f, 90.0f, 135.0f, 180.0f, 225.0f, 270.0f, 315.0f, 360.0f };
    List<string> itemList = new List<string>() { "80g", "10g", "70g", "20g", "60g", "30g", "50g", "40g" };
    int itemRcd = 0;

    public GameObject whole;
    bool RealPhysics = false;
    bool ended = false;
    void OnEnable()
    {
        RealPhysics = false;
        ended = false;

        TableRb = GetComponent<Rigidbody>();
        TableTr = transform;
        NeedleRb = needle.GetComponent<Rigidbody>();
        NeedleAnim = needle.GetComponent<Animator>();

        needle.transform.GetChild(0).gameObject.GetComponent<MeshCollider>().enabled = false;

        TableRb.maxAngularVelocity = 50;
        TableRb.angularDrag = 0;
        // Negative torque about y with a random 0.8 to 1.2 scale varies the start speed; zero drag
        // leaves slowing to Update.
        TableRb.AddRelativeTorque(new Vector3(0, -500000f * Random.Range(0.8f, 1.2f), 0));

        NeedleAnim.enabled = true;
        needle.transform.GetChild(0).gameObject.GetComponent<MeshCollider>().enabled = false;
    }

    void Update()
    {
        int lookingAt = 0;//0~7의 anchorList
        float rotation = TableTr.localRotation.eulerAngles.y;
        while (rotation >= 360) { rotation -= 360; }
        while (rotation < 0) { rotation += 360; }

        // Stops at the first anchor at or above rotation minus 5, e.g. 93 degrees gives 1 and 97
        // gives 2.
        while (rotation - 5 > anchorList[lookingAt])
        {
            lookingAt++;
        }
        if (itemRcd != lookingAt)
        {
            itemRcd = lookingAt;
            if (!RealPhysics)
            {
                NeedleAnim.SetTrigger("action");
                // Each crossing pushes against the negative spin; once squared angular speed falls
                // below 20, the needle's collider takes over.
                TableRb.AddRelativeTorque(new Vector3(0, 6000f, 0));

                if (TableRb.angularVelocity.sqrMagnitude < 20f)
                {
                    RealPhysics = true;
                    needle.transform.GetChild(0).gameObject.GetComponent<MeshCollider>().enabled = true;
                    needle.GetComponent<Animator>().enabled = false;
                    needle.transform.localRotation = Quaternion.Euler(new Vector3(0, -54, 0));
                }



            }
        }
        // The spin is negative about y, so a positive value means it has reversed; ended keeps win
        // to one call.
        if(TableRb.angularVelocity.y>0 & !ended)
        {
            win();
            ended = true;
        }

    }

    public void win()
    {
        int lkk = 0;
        float rot = TableTr.localRotation.eulerAngles.y;
        while (rot >= 360) { rot -= 360; }
        while (rot < 0) { rot += 360; }
        while (rot + 20 > anchorList[lkk] & lkk < anchorList.Count - 1) lkk++;
        TableRb.angularDrag = 0.1f;
        Debug.Log("ITEM NUMBER " + lkk.ToString());
        prizeF(itemList[lkk]);

        MainMenuVariables.MenuState = "play";

        Destroy(transform.parent.gameObject);
    }

    public void prizeF( string alblbl)
    {
        switch(alblbl)
        {
            case "10g":
                UserInformation.money+=10;
                break;
            case "20g":
                UserInformation.money += 20;
                break;
            case "30g":
                UserInformation.money += 30;
                break;
            case "40g":
                UserInformation.money += 40;
                break;
            case "50g":
                UserInformation.money += 50;
                break;
            case "60g":
                UserInformation.money += 60;
                break;
            case "70g":
                UserInformation.money += 70;
                break;
            case "80g":
                UserInformation.money += 80;
                break;
        }
        PPSerialization.Save("money", UserInformation.money);
    }

}
