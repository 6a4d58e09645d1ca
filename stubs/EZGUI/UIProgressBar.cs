// Stand-in for the EZ GUI asset: UIProgressBar, a bar filled to Value (0 to 1) with a text label.
using UnityEngine;

public class UIProgressBar : EZLabel
{
	public Color color = Color.white;
	private float value;

	// How full the bar is, kept between 0 and 1.
	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}

	public string text
	{
		get { return Text; }
		set { Text = value; }
	}

	public Color Color
	{
		get { return color; }
		set { color = value; }
	}
}
