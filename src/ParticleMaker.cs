/*
 * Keeps fixed pools of particle objects, created once in Start: 10 for moves, 5 for obstacles and
 * 5 for ladders. Each Make call moves the next pooled object just above the given point. It then
 * starts a coroutine that turns that object's emission on for a set time and back to zero. Each
 * pool has its own index that wraps with modulo, so once a pool is used up its oldest effect is
 * reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleMaker : MonoBehaviour
{
	public GameObject MovePrefab;
    public List<GameObject> MoveParticleObjs;
	public int MPIdx = 0;
	public GameObject ObstaclePrefab;
	public List<GameObject> ObstacleParticleObjs;
	public int ObsIdx = 0;
	public GameObject LadderPrefab;
	public List<GameObject> LadderParticleObjs;
	public int LadderIdx = 0;
	// Start is called before the first frame update
	void Start()
    {
		// If a list is still empty when a Make call runs, indexing it throws, so these pools must
		// be filled before any effect is requested.
		for(int i=0; i<10; i++)
		{
			GameObject pfb = Instantiate(MovePrefab);
			MoveParticleObjs.Add(pfb);
		}

		for (int i = 0; i < 5; i++)
		{
			GameObject obs = Instantiate(ObstaclePrefab);
			ObstacleParticleObjs.Add(obs);
		}
		for (int i = 0; i < 5; i++)
		{
			GameObject LA = Instantiate(LadderPrefab);
			LadderParticleObjs.Add(LA);
		}
	}

    // Update is called once per frame
    void Update()
    {
        
    }
	public void MakeMoveParticle(Vector3 pos)
	{
		MoveParticleObjs[MPIdx].transform.position = pos + new Vector3(0, 0.5f, 0);
		
		StartCoroutine(StartEmission(MoveParticleObjs[MPIdx].GetComponent<ParticleSystem>(), 5, 0.2f));
		// Wraps the index: with 10 move objects, index 9 increments to 10 and becomes 0.
		MPIdx++;
		MPIdx = MPIdx % MoveParticleObjs.Count;
	}

	public void MakeMoveParticle(Vector3 pos, float howmuch, float length)
	{
		MoveParticleObjs[MPIdx].transform.position = pos + new Vector3(0, 0.5f, 0);

		StartCoroutine(StartEmission(MoveParticleObjs[MPIdx].GetComponent<ParticleSystem>(), howmuch, length));
		MPIdx++;
		MPIdx = MPIdx % MoveParticleObjs.Count;
	}
	public void MakeObstacleParticle(Vector3 pos)
	{
		ObstacleParticleObjs[ObsIdx].transform.position = pos + new Vector3(0, 0.4f, 0);

		// Obstacles burst denser and shorter, at 100 per second for 0.1 s, against the move
		// default of 5 for 0.2 s.
		StartCoroutine(StartEmission(ObstacleParticleObjs[ObsIdx].GetComponent<ParticleSystem>(), 100, 0.1f));
		ObsIdx++;
		ObsIdx = ObsIdx % ObstacleParticleObjs.Count;
	}
	public void MakeLadderParticle(Vector3 pos)
	{
		LadderParticleObjs[LadderIdx].transform.position = pos + new Vector3(0, 0.5f, 0);

		StartCoroutine(StartEmission(LadderParticleObjs[LadderIdx].GetComponent<ParticleSystem>(), 50, 0.2f));
		LadderIdx++;
		LadderIdx = LadderIdx % LadderParticleObjs.Count;
	}
	public void ParicleShow(ParticleSystem ps,Vector3 pos, float amount, float length)
	{
		ps.gameObject.transform.position = pos + new Vector3(0, 0.5f, 0);
		StartCoroutine(StartEmission(ps, amount, length));
	}
	IEnumerator StartEmission(ParticleSystem ps, float amount, float length)
	{
		// The emission module is a handle onto the live particle system, so setting its rate takes
		// effect without reassigning it.
		var em = ps.emission;
		em.rateOverTime = amount; //켜기
		yield return new WaitForSeconds(length);
		em.rateOverTime = 0; //끄기
	}
}
