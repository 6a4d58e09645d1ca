// Stand-in for the EZ GUI asset: SpriteText, a text label (its text, anchor and colour; nothing is drawn).
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	// Where the text sits against the object's position.
	public enum Anchor_Pos
	{
		Upper_Left,
		Upper_Center,
		Middle_Center
	}

	public string text = "";
	public Anchor_Pos anchor = Anchor_Pos.Upper_Left;
	public Color color = Color.white;

	// The shown text (never null).
	public string Text
	{
		get { return text ?? ""; }
		set { text = value ?? ""; }
	}

	public Anchor_Pos Anchor
	{
		get { return anchor; }
		set { anchor = value; }
	}

	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public void SetColor(Color c)
	{
		color = c;
	}
}
