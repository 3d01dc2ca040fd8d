/*
 * Shows frames per second in the Text on the same object. It averages the per-frame rate over
 * updateInterval seconds and colours the text red below 10, yellow below 30 and green otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FPSMonitor : MonoBehaviour
{
    float accum = 0.0f;
    int frames = 0;
    float timeleft;
    public float updateInterval = 1.0f;

    private void Start()
    {
        timeleft = updateInterval;
    }

    private void Update()
    {
        timeleft -= Time.deltaTime;

        // Each frame adds timeScale / deltaTime; for example, 60 frames of 1/60 s at timeScale 1
        // sum to 3600, averaging 60 FPS. With timeScale 0 the result reads 0.
        accum += Time.timeScale / Time.deltaTime;

        ++frames;

        if (timeleft <= 0.0)
        {
            Text TEXT = GetComponent<Text>();

            float fps = accum / frames;

            string format = System.String.Format("{0:F2} FPS", fps);

            TEXT.text = format;

            if (fps < 10)
            {
                TEXT.color = Color.red;
            }
            else if (fps < 30)
            {
                TEXT.color = Color.yellow;
            }
            else
            {
                TEXT.color = Color.green;
            }

            // The timer, sum and frame count are reset together so each reading covers only the
            // last interval.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
