using UnityEngine;

public class SetPositionToTarget : MonoBehaviour {
    public Transform target;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Copies only the target's position each frame; rotation and scale are not followed.
        gameObject.transform.position = target.transform.position;
	}
}
