/*
 * On SA1_OpenBox, hides the first child of the catbox child and activates its next five children,
 * pushing each outward along its local position times 2000.
 */
using UnityEngine;
using UnityEngine.UI;

public class SA : MonoBehaviour {
    public SA() 
    {
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void SA1_OpenBox()
    {
        var wall = transform.Find("catbox").gameObject;
		wall.transform.GetChild(0).gameObject.SetActive(false);

		for (int i=0; i<5; i++)
		{
			wall.transform.GetChild(1+i).gameObject.SetActive(true); //pop!
			wall.transform.GetChild(1+i).GetComponent<Rigidbody>().AddForce(wall.transform.GetChild(1 + i).localPosition * 2000);

		}
		
    }
}
