/*
 * Scales a UI object once at start for non-normal screen types, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using FenvoVan;

public class SetUISize : MonoBehaviour {

	public bool OnSpecialSize;
	public SpeicalSize specialSize;
	void Start () {

			if(Mng_Resolution.ScreenType != ScreenType.Normal)
			{
			if(Mng_Resolution.UIScreenRate > 0)
			{
				if(!OnSpecialSize)
				{
					SetSize(Mng_Resolution.UIScreenRate);
				}
				else
				{
					float UIScreen = 1.0f;

					if(specialSize != null)
					{
							// Screen aspect as height over width, for example 16:9 landscape gives
							// 0.5625.
							float Temp = (float)Screen.height / (float)Screen.width;
					}

					UIScreen = UIScreen * Mng_Resolution.UIScreenRate;
					SetSize(UIScreen);
				}

			}
		}

		// Removing the component makes the scaling run once per object.
		Destroy(this);
	}



	void SetSize(float sizeRate)
	{
		// Scales x and y only: (2, 2, 1) at a rate of 1.2 becomes (2.4, 2.4, 1).
		Vector3 TmpLocalScale = transform.localScale * sizeRate;
		TmpLocalScale.z = transform.localScale.z;
		transform.localScale = TmpLocalScale;
	}




}



/// <summary>
/// Per-aspect size rates for 16:9, 4:3 and 3:2 screens.
/// </summary>
[System.Serializable]
public class SpeicalSize
{
	public float Rate_16_9;
	public float Rate_4_3;
	public float Rate_3_2;
}
