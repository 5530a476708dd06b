/*
 * Each frame, eases the camera toward a point height units above and distance units behind the
 * player, measured in the player's local space, so it follows the player's turning.
 */
using UnityEngine;

public class CameraFollowAlt : MonoBehaviour
{
	
    Transform target;
    public float distance = 3.0f;
    public float height = 3.0f;
    public float damping = 5.0f;

    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectWithTag ("Player").transform;
    }
    
    // Update is called once per frame
    void Update()
    {
        Vector3 wantedPosition = target.TransformPoint (0, height, -distance);
        // Covers a fraction damping times deltaTime of the remaining gap each frame.
        transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
    }
}
