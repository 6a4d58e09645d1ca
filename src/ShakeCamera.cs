using UnityEngine;
using System.Collections;

/// <summary>
/// 카메라 흔들기. SetOption sets the swing (units of the base screen) and its speed (swings a
/// second); StartShake shakes the object for the given seconds, fading out, and puts it back
/// where it was.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
	public float Power = 4f;
	public float Speed = 20f;

	private bool OnShake = false;
	private Vector3 OriginPos;
	private float ShakeTime;
	private float RemainTime;

	public void SetOption(float TmpPower, float TmpSpeed)
	{
		Power = TmpPower;
		Speed = TmpSpeed;
	}

	/// <summary>
	/// A shake started while another runs restarts the time but keeps the first rest position.
	/// </summary>
	public void StartShake(float TmpTime)
	{
		if (TmpTime <= 0f)
			return;

		ShakeTime = TmpTime;
		RemainTime = TmpTime;

		if (OnShake == false)
		{
			OnShake = true;
			OriginPos = transform.localPosition;
			StartCoroutine(ShakeInCoroutine());
		}
	}

	IEnumerator ShakeInCoroutine()
	{
		float TmpAngle = Random.Range(0f, 360f);

		while (RemainTime > 0f)
		{
			RemainTime -= Time.deltaTime;

			// The swing shrinks with the time left, and each swing heads off at a new angle.
			float TmpRate = Mathf.Clamp01(RemainTime / ShakeTime);
			float TmpSwing = Mathf.Sin((ShakeTime - RemainTime) * Speed * Mathf.PI * 2f);
			TmpAngle += 137f;

			Vector3 TmpOffset = new Vector3(Mathf.Cos(TmpAngle * Mathf.Deg2Rad), Mathf.Sin(TmpAngle * Mathf.Deg2Rad), 0f);
			transform.localPosition = OriginPos + TmpOffset * (TmpSwing * Power * TmpRate * Mng_Resolution.ScreenRate);

			yield return null;
		}

		transform.localPosition = OriginPos;
		OnShake = false;
	}
}
