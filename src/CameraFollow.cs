/*
 * Smoothly moves the camera toward the player during LateUpdate. It adds a sideways look-ahead
 * offset that Update picks from the left and right buttons. A tracker object made in Start holds
 * the player's position at the camera's depth, and the camera eases toward it each frame. Awake
 * stores the instance in the static get field so other code can reach it.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public static CameraFollow get;
    Transform player; 
    Transform playerTracker; 
    float currentXOffset;
    public float xMargin = 1f;
    float yMargin = 1f;
    public float xSmooth = 8f;  
    public float ySmooth = 8f;
    public float yOffset = 3f; 
    public float xOffset = 3f; 

    void Awake()
    {
        get = this;
    }

	void Start () 
    {
        player = GameObject.FindGameObjectWithTag ("Player").transform;
        playerTracker = new GameObject ("PlayerTrackerForCamera").transform;
    }

    bool CheckXMargin()
    {
        return Mathf.Abs(transform.position.x - playerTracker.position.x) > xMargin;
    }


    bool CheckYMargin()
    {
        return Mathf.Abs(transform.position.y - playerTracker.position.y + yOffset) > yMargin;
    }

    void Update()
    {
        // Left wins when both buttons are held; with neither held the offset falls back to zero.
        if(InputManager.buttonsPressed[Buttons.left])
            currentXOffset = -xOffset;
        else if(InputManager.buttonsPressed[Buttons.right])
            currentXOffset = xOffset;
        else
            currentXOffset = 0;
    }
    
    
    void LateUpdate ()
    {
         TrackPlayer ();
    }

    void TrackPlayer()
    {
        float targetX = transform.position.x;
        float targetY = transform.position.y;

        // Velocity is a new zero every frame, so SmoothDamp keeps no speed from earlier frames.
        Vector3 velocity = Vector3.zero;
        Vector3 playerPosition = new Vector3(player.position.x, player.position.y, transform.position.z);
        // With a zero smooth time the tracker lands at, or very close to, the player's position.
        playerTracker.position = Vector3.SmoothDamp(transform.position, playerPosition, ref velocity, 0f);

        // Moves a fraction xSmooth times deltaTime of the gap each frame, for example 8 times
        // 0.016, or about 13 percent, so the camera slows as it gets close.
        targetX = Mathf.Lerp (transform.position.x, playerTracker.position.x + currentXOffset, xSmooth * Time.deltaTime);
        targetY = Mathf.Lerp(transform.position.y, playerTracker.position.y + yOffset, ySmooth * Time.deltaTime);

        transform.position = new Vector3 (targetX, targetY, transform.position.z); 
    }
}
