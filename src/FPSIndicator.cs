using UnityEngine;

public class FPSIndicator : MonoBehaviour
{
    // Attach this to a GameObject to make a frames/second indicator.
    //
    // It calculates frames/second over each updateInterval,
    // so the display does not keep changing wildly.
    //
    // It is also fairly accurate at very low FPS counts (<10).
    // We do this not by simply counting frames per interval, but
    // by accumulating FPS for each frame. This way we end up with
    // correct overall FPS even if the interval renders something like
    // 5.5 frames.

    public  float updateInterval = 0.3f;
 public float IndicatorPositionX = 0.05f;
 public float IndicatorPositionY = 0.95f;
 
    private float accum=0; // FPS accumulated over the interval
    private int frames=0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private GUIText indicator;

    public bool makePersistent = true;

    void Awake()
 {
     //
     // Do not remove this if you want the framespersecond
     // to persist while loading new scenes
     //
    if (makePersistent)
    DontDestroyOnLoad( this.gameObject );
 }

    void  Start()
    {
        indicator = this.gameObject.AddComponent<GUIText>();
        // GUIText positions are viewport fractions from 0 to 1, so 0.05 and 0.95 place the text
        // near the top-left.
        indicator.transform.position = new Vector3( IndicatorPositionX ,IndicatorPositionY, 0);
        timeleft = updateInterval;  
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed timestep. The readout therefore counts
    /// physics steps, not rendered frames.
    /// </summary>
    void  FixedUpdate(){
        timeleft -= Time.deltaTime;
        // Each step adds timeScale/deltaTime. For example, a step of 0.02 s at timeScale 1 adds
        // 50. At timeScale 0 it adds nothing.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
        
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // display no fractional digits (F0 format)
            float fps = accum/frames;
            indicator.text = System.String.Format("{0:F0}",fps);
            
   // 50 and above shows green, 30 to 49 shows blue, and anything lower shows red.
   if(fps >= 50)
          indicator.material.color = Color.green;
            else if(fps >= 30)
          indicator.material.color = Color.blue;
   else
          indicator.material.color = Color.red;
         
            // Any overshoot past zero is discarded, so every interval starts at the full length.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
