// Stand-in for the EZ GUI asset: UIProgressBar, a bar filled to Value (0 to 1) with a text label.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public Color color = Color.white;
	// The child SpriteText that shows the bar's text.
	public SpriteText spriteText;

	private float value;

	void Awake()
	{
		spriteText = EZLabel.Ensure(this, spriteText);
	}

	// How full the bar is, kept between 0 and 1.
	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : ""; }
		set
		{
			spriteText = EZLabel.Ensure(this, spriteText);
			spriteText.Text = value;
		}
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
