/*
 * Makes a pet trail the Player-tagged object by replaying that object's recorded positions and
 * rotations dist moves behind it, stepping once per key press.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Pet : MonoBehaviour
{
	private Animator anim;
	private Transform player;
	public int dist = 0;

	List<Vector3> PosHistory = new List<Vector3>();
	List<Vector3> RotHistory = new List<Vector3>();
	// Start is called before the first frame update
	void Start()
	{
		anim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update()
	{
		// The player is searched for by tag on each frame until one is found.
		if (player == null)
		{
			GameObject found = GameObject.FindGameObjectWithTag("Player");
			if (found == null) return;
			player = found.transform;
		}
		if (Input.anyKeyDown)
		{
			Follow(player);
		}
	}


	public void Follow(Transform nowMomTr)
	{
		if (PosHistory.Count < dist)
		{
			PosHistory.Add(nowMomTr.position);
			RotHistory.Add(nowMomTr.localEulerAngles);
			return;
		}

		// Only a changed position is recorded. Example with dist 2: history [a,b], the player
		// reaches c, the list becomes [a,b,c], the pet jumps to index 0 (a), then a is dropped,
		// leaving [b,c].
		if (PosHistory[PosHistory.Count - 1] != nowMomTr.position)
		{
			PosHistory.Add(nowMomTr.position);
			RotHistory.Add(nowMomTr.rotation.eulerAngles);

			anim.SetTrigger("action");
			transform.position = PosHistory[PosHistory.Count - dist - 1];
			transform.localEulerAngles = RotHistory[RotHistory.Count - dist - 1];

			if (PosHistory.Count > dist)
			{
				PosHistory.RemoveAt(0);
				RotHistory.RemoveAt(0);
			}
		}
	}
}
