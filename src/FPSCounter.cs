/*
 * Counts rendered frames and shows the count once per second of unscaled time. Each distinct "FPS:
 * n" string is cached so repeated counts reuse the same string. Start deactivates the object, so
 * nothing shows until it is enabled again.
 */
using System.Collections.Generic;
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    private TMPro.TextMeshProUGUI text = null;
    int Frames = 0;
    float TimeBuffer = 0;

    Dictionary<int, string> FramesStr = new Dictionary<int, string>();

    // Use this for initialization
    void Start()
    {
        text = GetComponent<TMPro.TextMeshProUGUI>();
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        Frames++;
        TimeBuffer = TimeBuffer + Time.unscaledDeltaTime;
        if (TimeBuffer >= 1.0)
        {
            if (!FramesStr.ContainsKey(Frames))
            {
                FramesStr[Frames] = "FPS: " + Frames;
            }
            
            text.text = FramesStr[Frames];
            Frames = 0;
            // Subtracting one second instead of resetting keeps the overshoot; for example, 1.02
            // leaves 0.02 toward the next second.
            TimeBuffer -= 1.0f;
        }
    }
}
