using UnityEngine;

/// <summary>
/// Pushes the seesaw up by a constant 1 unit of force every frame.
/// </summary>
public class SeesawYFIx : MonoBehaviour
{
    HingeJoint hj;
    Rigidbody rb;
    float AnchorXRecord;
    // Start is called before the first frame update
    void Start()
    {
        hj = GetComponent<HingeJoint>();
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // AddForce in Update adds force per rendered frame, so the push grows with frame rate.
        rb.AddForce(new Vector3(0, 1, 0));
        if(hj.anchor.x!= AnchorXRecord) // if changed
        {
            AnchorXRecord = hj.anchor.x;
        }
    }
}
