using UnityEngine;

public class Mng_Shaking : MonoBehaviour {

	// Define filter constants
	private float accelerometerUpdateInterval = 1.0f / 60.0f;
	// The greater the value of LowPassKernelWidthInSeconds, the slower the filtered value will converge towards current input sample (and vice versa).
	private float lowPassKernelWidthInSeconds = 1.0f;
	// Default threshold, replaced by the stored sensitivity in Start
	public float shakeDetectionThreshold = 2.0f;

	private float lowPassFilterFactor;
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	public float LastShakingTime = 0;

	// Use this for initialization
	void Start () {

		// Each frame the filter moves 1/60 of the way toward the new sample, so it settles over
		// about one second at 60 fps.
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		lowPassValue = Input.acceleration;
		RenewSensitive(PlayerPrefs.GetFloat("SensitiveShaker", 0.5f));
	}
	
	/// <summary>
	/// Sensitivity 0..1 maps inversely to a squared threshold: 0.5 gives (0.5+1.5)^2 = 4, 1 gives
	/// 0.25, 0 gives 12.25.
	/// </summary>
	public void RenewSensitive(float TmpValue)
	{
		TmpValue = 1 - TmpValue;

		shakeDetectionThreshold = 0.5f + (TmpValue * 3.0f);
		// Squared because IsShaked compares against sqrMagnitude, avoiding a square root.
		shakeDetectionThreshold *= shakeDetectionThreshold;
	}

	// Update is called once per frame
	void Update () {

		// Shakes are ignored until a power shot is ready; the filter also stops updating
		// meanwhile.
		if(Mng_Controller.PowerShotState <= 0)
			return;

		acceleration = Input.acceleration;
		lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
		// Subtracting the slow average removes gravity and steady tilt, leaving only sudden
		// motion.
		deltaAcceleration = acceleration - lowPassValue;

		if (IsShaked())
			Shake();
	}
	
	public bool IsShaked() {
		// Also requires half a second since LastShakingTime, which this class never sets itself.
		if ((deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
			&& (Time.time > (LastShakingTime + 0.5f) ))
			return true; 
		else 
			return false;
	}

	void Shake()
	{
		Mng_Controller.instance.Click_BtnPowerShot();
	}
}
