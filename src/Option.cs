/*
 * Holds tuning values set in the inspector and has no behaviour of its own: camera hold and lerp
 * speed, chances and limits for turning, bridge, obstacle and normal choices, life gain, loss and
 * caps, difficulty and tempo, complexity growth, hand-set difficulty points and auto-click.
 */
using UnityEngine;
using System.Collections.Generic;

public class Option : MonoBehaviour
{
	public bool holdCamera;
	public bool untouchable;
	public float camLerpSpeed;

	public float turningP;
	public float bridgeP;
	public float obstacleP;
	public float normalP;
	public int normalLimit;
	public bool allowSucceedingBridge;
	public int lineLimit;

	public bool obstacleAnimation;

	public float lifeMinimum;
	public float difficulty;
	public float gameTempo;
	public float lifeGainPerClick;
	public float lifeLossPerFrame;
	public float lifeLimit;
	public List<int> HardPatternTier;
	public int StartingLevel;

	public int complexityGrowStart;
	public float complexityGrowFactor;

	public List<Vector2> handmadeDifficulty;
	public List<Vector2> handmadeDifficulty2;

    public bool autoClick;
    public float autoClickSpeed;
    public float hps;

}
