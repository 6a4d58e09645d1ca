// Stand-in for the EZ GUI asset: UISlider, a slider whose knob sits at Value (0 to 1).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	// The value the slider starts at.
	public float defaultValue;

	private float value;

	void Awake()
	{
		value = Mathf.Clamp01(defaultValue);
	}

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}
