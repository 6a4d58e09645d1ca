// Stand-in for the EZ GUI asset: the text label a control keeps as a child SpriteText, as the asset's controls do.
using UnityEngine;

internal static class EZLabel
{
	// The control's label: the given one if it is alive, else a SpriteText directly under the control, else a new
	// child object "spriteText" carrying one.
	internal static SpriteText Ensure(Component owner, SpriteText label)
	{
		if (label != null)
		{
			return label;
		}
		foreach (Transform child in owner.transform)
		{
			SpriteText found = child.GetComponent<SpriteText>();
			if (found != null)
			{
				return found;
			}
		}
		GameObject go = new GameObject("spriteText");
		go.layer = owner.gameObject.layer;
		go.transform.parent = owner.transform;
		go.transform.localPosition = Vector3.zero;
		return go.AddComponent<SpriteText>();
	}
}
