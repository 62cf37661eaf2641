using UnityEngine;

public class ground : MonoBehaviour
{
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The player is looked up until one is spawned; y stays 0 so only x and z follow.
        if (target == null)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player == null) return;
            target = player.transform;
        }
        transform.position = new Vector3(target.position.x, 0, target.position.z);
    }
}
