// Stand-in for the EZ GUI asset: what its labelled controls share, the text label kept as a child SpriteText, as the asset's controls do.
using UnityEngine;

public abstract class EZLabel : MonoBehaviour
{
	// The child SpriteText that shows the control's text.
	public SpriteText spriteText;

	protected virtual void Awake()
	{
		spriteText = Ensure();
	}

	// The control's text, kept by its label.
	public string Text
	{
		get { return spriteText != null ? spriteText.Text : ""; }
		set
		{
			spriteText = Ensure();
			spriteText.Text = value;
		}
	}

	// The control's label: the one set if it is alive, else a SpriteText directly under the control, else a new
	// child object "spriteText" carrying one.
	SpriteText Ensure()
	{
		if (spriteText != null)
		{
			return spriteText;
		}
		foreach (Transform child in transform)
		{
			SpriteText found = child.GetComponent<SpriteText>();
			if (found != null)
			{
				return found;
			}
		}
		GameObject go = new GameObject("spriteText");
		go.layer = gameObject.layer;
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		return go.AddComponent<SpriteText>();
	}
}
