/*
 * Pushes the rigidbody along +x every 1.2 seconds, twenty times, firing the jump trigger with each
 * push, then destroys the object about 24 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class bg_rabbit : MonoBehaviour
{
    Rigidbody rb;
    Animator anim;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        StartCoroutine(force());
    }

    void Update()
    {

    }

    IEnumerator force()
    {
        for (int i=0; i<20; i++)
        {
            yield return new WaitForSeconds(1.2f);
            rb.AddForce(new Vector3(10000, 0, 0) );
            anim.SetTrigger("jump");
        }
        Destroy(gameObject);
    }
}
