using UnityEngine;

public class FPSDisplay : MonoBehaviour {
    float deltaTime = 0.0f;
	void Update () {

        // Time.deltaTime is the time in seconds it took to complete the last frame.
        // deltaTime is a kind of smoothed average of the frame duration, using a single "feedback" filter:
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        // Label height and font size are both 2% of screen height, so at 1080 pixels they are 21.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);

        float msec = deltaTime * 1000.0f; // time in seconds * 1000 = time in miliseconds
        // Uses the smoothed duration, so a 20 ms average shows 50 fps.
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
