/*
 * Grows the object on each bigger() call, then swells it for 30 frames and bursts it into three
 * random child prefabs that fly outward before it destroys itself.
 */
using UnityEngine;
using System.Collections;

public class birdy : MonoBehaviour
{	
	public GameObject[] child = new GameObject[2];
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public void bigger()
	{
		transform.localScale *= 1.1f;
		// Starting from scale 1, the fourth call gives 1.1^4 ≈ 1.46, which passes 1.4 and starts
		// the burst.
		if(transform.localScale.x > 1.4f)
		{
			StartCoroutine(boom());
		}
	}

	IEnumerator boom()
	{
		for(int i = 0; i < 30; i++)
		{
			yield return null;
			transform.localScale += 0.02f * Vector3.one;
		}
		
		pop();
	}
	
	public void pop()
	{
		for(int i = 0; i < 3; i++)
		{
			// The integer Random.Range excludes its upper bound, so the index is 0 or 1.
			GameObject child_clone = Instantiate(child[Random.Range(0,2)]) as GameObject;
			child_clone.transform.position = transform.position + new Vector3(Random.Range(-0.1f,0.1f), Random.Range(0,0.2f), Random.Range(-0.1f,0.1f));
			child_clone.transform.localScale = 0.5f * Vector3.one;
			// This turns the piece by 0, 90, 180 or 270 degrees about the y axis.
			child_clone.transform.Rotate(new Vector3(0,90f,0)*Random.Range(0,4));
			child_clone.GetComponent<Rigidbody>().AddExplosionForce(600f, transform.position, 10f);
		}
		
		Destroy(gameObject);
	}
}
