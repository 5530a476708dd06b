/*
 * Runs two camera effects from Update. The first is a position shake started by Shake that fades
 * out over time. The second is a melee effect started by MeleeShake: it zooms in and tilts to a
 * random angle, holds, then zooms and turns back to the size and rotation saved in Start. Setting
 * the melee field also starts playback, but it reuses whatever timers and angle the last
 * MeleeShake left behind.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    [HideInInspector]
	public Vector3 originalPosition;
    private float shakeIntensity;
    private float shakeDecay;
    public float zoom;
    public float zoomSpeed;
    public float zoomOutSpeed;
    public bool melee;
    public float zoomedInTimer;
    float _zooomedInTimer;
    public float rotationTime;
    float _rotationTime;
    float rotationAngle;
    public float rotationForthSpd;
    public float rotationBackSpd;

	void Start ()
	{
        // The melee effect eases back to this zoom and rotation and snaps to them when it
        // finishes.
        originalZoom = camera.orthographicSize;
        originalRotation = transform.eulerAngles;

        
	}


	void Update ()
	{
        ShakeStandBy();
        if(melee)
        {
            playMeleeShake = true;
            melee = false;
        }
        MeleeShaking();
    }



    void ShakeStandBy()
    {
        
        if (shakeIntensity > 0)
        {
            // Offsets around the point saved in Shake, never the camera's live position, so the
            // jitter cannot drift.
            Vector3 randomOffset = Random.insideUnitSphere;
            transform.position = originalPosition + randomOffset * shakeIntensity;
            // Linear fade, for example intensity 0.5 with decay 1 lasts about half a second.
            shakeIntensity -= shakeDecay * Time.deltaTime;
        }
    
    }

    public void Shake(float _shakeIntensity, float _shakeDecay)
    {
        originalPosition = transform.position;
        shakeIntensity = _shakeIntensity;
        shakeDecay = _shakeDecay;
    }

    [HideInInspector]
    public bool areWeMeleeShakin;
    bool playMeleeShake;

    public void MeleeShake()
    { 
        // Calls made while a melee effect is still playing are ignored.
        if(!areWeMeleeShakin)
        {
            playMeleeShake = true;
            areWeMeleeShakin = true;
            zoomState = true;
            _zooomedInTimer = zoomedInTimer;
            // Random.Range with ints leaves out its upper bound, so this picks from indices 0 to 3
            // and the other branch from 4 to 7; the switch makes calls alternate between the two
            // groups.
            if(angleSwitcher)
                rotationAngle = angles[Random.Range(0,4)];
            else
                rotationAngle = angles[Random.Range(4,8)];
            angleSwitcher = !angleSwitcher;
            
            _rotationTime = rotationTime;
        }
    }
    bool zoomState;
    int[] angles = new int[] { -5, 4, -3, 2, -2, 3, -4, 5 };
    bool angleSwitcher;
    float originalZoom;
    Vector3 originalRotation;

    void MeleeShaking()
    {
        
        if(playMeleeShake)
        {
            // Once the hold timer runs out, the zoom-out phase starts.
            if(_zooomedInTimer <= 0)
            {
                zoomState = false;
            }
            if(zoomState)
            {
                camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, originalZoom - zoom, Time.deltaTime * zoomSpeed);
                // Leans toward the chosen angle for rotationTime seconds, then turns back while
                // the view is still zoomed in.
                if(_rotationTime > 0)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, rotationAngle)), Time.deltaTime * rotationForthSpd);
                    _rotationTime -= Time.deltaTime;
                }
                else
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(originalRotation), Time.deltaTime * rotationBackSpd);
                
                _zooomedInTimer -= Time.deltaTime;

            }
            else
            {
                // Zooms out zoomOutSpeed times faster than it zoomed in.
                camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, originalZoom, Time.deltaTime * zoomSpeed * zoomOutSpeed);
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(originalRotation), Time.deltaTime * zoomSpeed * zoomOutSpeed);
            }
            // The lerps never quite reach their targets, so the finish test allows a small zoom
            // tolerance.
            if(!zoomState && camera.orthographicSize > originalZoom - 0.01f && transform.rotation == Quaternion.Euler(originalRotation))
            {
                areWeMeleeShakin = false;
                // Snaps to the exact saved size to remove the last gap left by the lerp.
                camera.orthographicSize = originalZoom;
                zoomState = true;
                playMeleeShake = false;
            }
        }
    }

}
