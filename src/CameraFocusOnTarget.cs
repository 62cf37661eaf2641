/*
 * Keeps the camera orbiting the object named "seesaw" at Distance, aimed at its position plus
 * delta. The hinge joint's anchor x pushes the horizontal angle. Start places the camera at once;
 * Update eases the angle and re-places the camera every frame, so edits to Angle, Distance, delta
 * and Yadj take effect live.
 */
using UnityEngine;

public class CameraFocusOnTarget : MonoBehaviour {
	
    public GameObject Target;
    public GameObject Target2;
    public Vector2 Angle;
    public float Distance;
    public bool FreePosX; public bool FreePosY; public bool FreePosZ;
    public bool FreeRotX; public bool FreeRotY; public bool FreeRotZ;
    public float LerpSpeed;
    public Vector3 delta;
    public float Yadj;
    private float anglex;
    private HingeJoint hj;

    void Start()
    {
        Target = GameObject.Find("seesaw");
        this.hj = Target.GetComponent<HingeJoint>();
       
        // Each unit of anchor x moves the orbit angle 3 degrees the other way: Angle.x 30 with
        // anchor x 0.5 gives 28.5.
        anglex = Angle.x-3*hj.anchor.x ;
     
        
        transform.position = Target.transform.position + delta + Distance * new Vector3(Mathf.Sin(anglex * Mathf.Deg2Rad) * Mathf.Cos(Angle.y * Mathf.Deg2Rad), Mathf.Sin(Angle.y * Mathf.Deg2Rad)+Yadj, Mathf.Cos(Angle.x * Mathf.Deg2Rad) * Mathf.Cos(Angle.y * Mathf.Deg2Rad));
        
        transform.LookAt(Target.transform.position + delta);

    }
    void Update()
    {
        if (Mathf.Abs(hj.anchor.x)<1f)
            anglex = Mathf.Lerp(anglex, Angle.x - 3*hj.anchor.x, 0.05f);

        transform.position = Target.transform.position + delta + Distance * new Vector3(Mathf.Sin(anglex * Mathf.Deg2Rad) * Mathf.Cos(Angle.y * Mathf.Deg2Rad), Mathf.Sin(Angle.y * Mathf.Deg2Rad) + Yadj, Mathf.Cos(Angle.x * Mathf.Deg2Rad) * Mathf.Cos(Angle.y * Mathf.Deg2Rad));
        
        transform.LookAt(Target.transform.position + delta);
    }
}
