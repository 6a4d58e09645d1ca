/*
 * Produces a per-frame deltaTime averaged from Unity's delta, its smoothed delta and a real-time
 * delta scaled by timeScale. Update measures the real-time part and LateUpdate combines the three.
 * Reset restarts the measurement.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    private static TimeManager _instance;
    public static TimeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(TimeManager)) as TimeManager;
            }
            return _instance;
        }
    }

    public float deltaTime = 0;

    float lastFrame = 0;
    float currentFrame = 0;
    float myDelta = 0;

    public void Reset()
    {
        lastFrame = currentFrame = Time.realtimeSinceStartup;
        myDelta = Time.smoothDeltaTime;
    }

    public void Update()
    {
        currentFrame = Time.realtimeSinceStartup;
        myDelta = currentFrame - lastFrame;
        myDelta *= Time.timeScale;
        lastFrame = currentFrame;

        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Pressing Q pauses the editor.
            Debug.Break();
        }
    }

    public void LateUpdate()
    {
        // For example, 0.016, 0.017 and 0.018 average to about 0.017.
        deltaTime = (Time.deltaTime + Time.smoothDeltaTime + myDelta) * .33333f;
    }
}
