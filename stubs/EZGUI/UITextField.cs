// Stand-in for the EZ GUI asset: UITextField, a text entry field (the player's typing lands in Text).
using UnityEngine;

public class UITextField : MonoBehaviour
{
	// The child SpriteText that shows the typed text.
	public SpriteText spriteText;

	void Awake()
	{
		spriteText = EZLabel.Ensure(this, spriteText);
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
}
