using UnityEngine;

public class ParticleScript : MonoBehaviour
{
	/// <summary>
	/// Detaches from its parent so it keeps world space, then snaps to the parent each frame.
	/// </summary>
	Transform mother;
	// Start is called before the first frame update
	void Start()
    {
		mother = transform.parent;
		transform.parent = null;
    }

    // Update is called once per frame
    void Update()
    {
		// A factor of 1 makes Lerp return the target, so this is a direct copy.
		transform.position = Vector3.Lerp(transform.position, mother.position, 1f);

	}
}
