using UnityEngine;

/// <summary>
/// 진행 바 (경험치, 아이템 시간). SetValue takes 0..1 and stretches Tf_Gauge along x to that
/// share of its full length.
/// </summary>
public class ProgressRenderer : MonoBehaviour
{
	public Transform Tf_Gauge;
	public float Value = 0f;

	private Vector3 FullScale = Vector3.zero;

	public void SetValue(float TmpValue)
	{
		Value = Mathf.Clamp01(TmpValue);

		if (Tf_Gauge != null)
		{
			if (FullScale == Vector3.zero)
			{
				FullScale = Tf_Gauge.localScale;
			}

			Tf_Gauge.localScale = new Vector3(FullScale.x * Value, FullScale.y, FullScale.z);
		}
	}
}
