/*
 * Caches the turntable's Rigidbody and its own Animator on Start.
 */
using UnityEngine;

public class turntable_needle : MonoBehaviour {
    public GameObject turntable;

    Rigidbody rb;
    Animator anim;
    void Start ()
    {
        rb = turntable.GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
    }
 
    void Update ()
    {

    }
}
