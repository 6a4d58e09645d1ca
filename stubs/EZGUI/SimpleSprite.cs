// Stand-in for the EZ GUI asset: SimpleSprite, a sprite showing one texture region (kept, not drawn).
using UnityEngine;

public class SimpleSprite : MonoBehaviour
{
	private Texture2D texture;
	private Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public void SetUVs(Rect uv)
	{
		uvRect = uv;
	}

	public void SetTexture(Texture2D tex)
	{
		texture = tex;
	}
}
