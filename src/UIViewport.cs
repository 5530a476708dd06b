using UnityEngine;

/// <summary>
/// Attaching this script to a camera object will make its viewport always align to the specified screen region's edges.
/// The screen region is given by the topLeft and bottomRight transforms, whose screen coordinates are retrieved with
/// sourceCamera.WorldToScreenPoint(). The camera's orthographic size follows the region's height times fullSize.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;
// Use this for initialization
    void Start()
{
mCam = camera;

        if (sourceCamera == null) sourceCamera = Camera.main;
}

// Update is called once per frame
    void LateUpdate()
{
        if (topLeft != null && bottomRight != null)
        {
            Vector2 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector2 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Viewport rect is normalized to 0..1, and screen y grows upward, so the bottom-right
            // point gives the rect's y. E.g. tl=(100,500), br=(300,200) on 800x600 gives (0.125,
            // 0.333, 0.25, 0.5).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

            // With fullSize 1 and a region half the screen tall, the orthographic size becomes
            // 0.5.
            float scaleFactor = fullSize * rect.height;

            // Assign only on change, since this runs every frame and in edit mode.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != scaleFactor) mCam.orthographicSize = scaleFactor;
        }
    }
}
