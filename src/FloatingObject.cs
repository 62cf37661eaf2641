/*
 * Applies buoyancy each frame: below the ocean's height it pushes up in proportion to depth, and
 * it always pushes toward negative x.
 */
using UnityEngine;

public class FloatingObject : MonoBehaviour
{
    Transform ocean;
    Rigidbody rb;
    float timer = 0;

    void Start()
    {
        ocean = GameObject.Find("ocean").transform;
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        Floating();
    }

    void Floating()
    {
        float y = transform.position.y - ocean.position.y;
        if (y < 0)
        {
            // For example, sitting 0.5 below the surface gives an upward force of 30.
            rb.AddForce(new Vector3(0, -y * 60, 0));
            
                
        }
        else
        {
            
        }
        
        rb.AddForce(new Vector3(-2,0, 0));

    }
}
