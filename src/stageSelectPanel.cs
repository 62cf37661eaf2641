/*
 * Fills the stage grid with stage numbers and medal covers from saved data, refreshing every node
 * on enable or one node by stage index.
 */
using UnityEngine;
using UnityEngine.UI;

public class stageSelectPanel : MonoBehaviour
{
	void Start ()
	{
		
	}

	void OnEnable()
	{
		SetInfo ();
	}
	
	void Update ()
	{
		
	}

	public void SetInfo()
	{
		// Eleven pages of nine nodes give stage indices 0 to 98, and index i*9+j maps to page i+1,
		// child j.
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				int medalNumber = PPSerialization.intLoad("Medal" + UserInformation.nowWorld.ToString() + "-" + (i*9+j).ToString());

				GameObject Node = transform.Find ("ScrollView_Complete/ScrollView/Page_" + (i+1).ToString()).gameObject.transform.GetChild (j).gameObject;
				Node.name = (i * 9 + j).ToString();
				Node.transform.Find ("Text").gameObject.GetComponent<Text>().text = (i * 9 + j + 1).ToString();

				for (int k = 0; k<3; k++)
				{
					// A saved medal count of n hides the first n covers, so 2 hides cover1 and
					// cover2 and leaves cover3 shown.
					if (medalNumber > k)
					{
						Node.transform.Find ("cover" + (k + 1).ToString ()).gameObject.SetActive (false);
					}
					else
					{
						Node.transform.Find ("cover" + (k + 1).ToString ()).gameObject.SetActive (true);
					}
				}
			}
		}
	}

	public void SetInfo(int who)
	{
		// The same mapping in reverse: stage 20 is page 3 (20/9+1), child 2 (20%9).
		GameObject Node = transform.Find ("ScrollView_Complete/ScrollView/Page_" + (who/9+1).ToString()).gameObject.transform.GetChild (who%9).gameObject;
		Node.name = who.ToString();
		Node.transform.Find ("Text").gameObject.GetComponent<Text>().text = (who + 1).ToString();

		for (int k = 0; k<3; k++)
		{
			int medalNumber = PPSerialization.intLoad("Medal" + UserInformation.nowWorld.ToString() + "-" + (who).ToString());
			if (medalNumber > k)
			{
				Node.transform.Find ("cover" + (k + 1).ToString ()).gameObject.SetActive (false);
			}
			else
			{
				Node.transform.Find ("cover" + (k + 1).ToString ()).gameObject.SetActive (true);
			}
		}
	}
}
