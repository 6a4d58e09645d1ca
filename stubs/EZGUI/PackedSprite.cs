// Stand-in for the EZ GUI asset: PackedSprite, an animated sprite (which animation shows, colour, size, hidden; nothing is drawn).
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	// The names of the sprite's animations (the art is not here, so none unless a scene gives them).
	public string[] animations = new string[0];
	public Color color = Color.white;
	public float width;
	public float height;

	// Index of the animation last played; -1 before any.
	private int curAnim = -1;
	private bool hidden;

	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void PlayAnim(int index)
	{
		curAnim = index;
	}

	public void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}
}
