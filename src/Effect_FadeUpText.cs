using UnityEngine;

/// <summary>
/// 떠오르는 글자 (Prefabs/MessageBox/Object/FadeUpText). A text that rises and fades out, then
/// removes itself: gold earned in the home, a passive changed, a daily mission cleared.
/// </summary>
public class Effect_FadeUpText : MonoBehaviour
{
	public SpriteText Fnt_Text;

	// 올라가는 거리와 시간 (초)
	public float MoveUp = 60f;
	public float LifeTime = 1.2f;

	private Color TextColor = Color.white;
	private Vector3 StartPosition;
	private float ElapsedTime = 0f;
	private bool IsStarted = false;

	public void Init(string text, Color color)
	{
		TextColor = color;

		Fnt_Text.Text = text;
		Fnt_Text.Color = color;

		StartPosition = transform.position;
		ElapsedTime = 0f;
		IsStarted = true;
	}

	void Update()
	{
		if (!IsStarted)
			return;

		ElapsedTime += Time.deltaTime;
		float rate = (LifeTime > 0f) ? Mathf.Clamp01(ElapsedTime / LifeTime) : 1f;

		transform.position = StartPosition + new Vector3(0f, MoveUp * rate, 0f);

		Color color = TextColor;
		color.a = TextColor.a * (1f - rate);
		Fnt_Text.Color = color;

		if (rate >= 1f)
		{
			IsStarted = false;
			Destroy(gameObject);
		}
	}
}
