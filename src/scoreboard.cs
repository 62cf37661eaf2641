using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns a floating "+k" popup above the seesaw, offset x sideways, and removes it after three
/// seconds.
/// </summary>
public class scoreboard : MonoBehaviour {
    public GameObject[] scorePb;
    // Start is called before the first frame update
    void Start()
    {
            
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void scoring(int k,float x) {
        StartCoroutine(inst(k,x));
    }
    IEnumerator inst(int k,float x)
    {
        // Only scorePb[0] is used; the prefab needs a child with a TextMesh.
        GameObject go = Instantiate(scorePb[0]);
        go.transform.position = GameObject.Find("seesaw").transform.position + new Vector3(x, 5, 0);
        TextMesh tm = go.transform.GetChild(0).GetComponent<TextMesh>();
        tm.text = "+" + k;
        // If this object is destroyed before the wait ends, the coroutine stops and the popup
        // stays.
        yield return new WaitForSeconds(3);
        Destroy(go);
    }
}
