using UnityEngine;

public class obstacle : MonoBehaviour
{
    Vector3 startpos;
    // Start is called before the first frame update
    void Start()
    {
        startpos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Removed once it has moved more than 10 units vertically from its start.
        if (Mathf.Abs(startpos.y-transform.position.y)>10) Destroy(gameObject);
    }
}
