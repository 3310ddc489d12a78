/*
 * Draws a frame-time and frames-per-second readout in the top-left corner with IMGUI, from a
 * smoothed frame duration that Update refreshes every frame.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    [SerializeField]
    private Color mColor;

    void Update()
    {
        // Moves 10% of the way toward the latest frame time, e.g. 0.020 with a 0.030 frame becomes
        // 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // Integer percentages: at a height of 1080, the rect is 21 px tall and the font is 43 px.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 4 / 100;
        style.normal.textColor = mColor;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        // Hidden while the game is paused with timeScale 0.
        if (Time.timeScale != 0)
        {
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(rect, text, style);
        }
    }
}
