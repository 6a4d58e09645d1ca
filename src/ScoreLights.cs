/*
 * A short light pulse. The animation index follows the carrier type, grouped the same way
 * CarrierEffect groups its green, blue and red prefabs. It scales up to UI scale in 0.1 seconds,
 * holds for 0.25 seconds, shrinks in 0.1 seconds, and is destroyed at 0.45 seconds.
 */
using UnityEngine;

public class ScoreLights : MonoBehaviour 
{
    #region Variables
    public PackedSprite PS_Light;
    #endregion

    #region Initions
	public void Init(CarrierType carrierType) {
		// Carrier types not listed keep index 0.
		int ColorIndex = 0;

		switch (carrierType) {
			case CarrierType.ComboPet :
			case CarrierType.ScoreRemainShot:
			case CarrierType.ScoreRemainShip:
				ColorIndex = 0;
				break;
		
			case CarrierType.ComboShaker :
			case CarrierType.ScoreRemainHealth:
				ColorIndex = 1;
				break;
		
			case CarrierType.ComboDanger :
				ColorIndex = 2;
				break;
			}

		PS_Light.PlayAnim (ColorIndex);

		transform.localScale = Vector3.zero;

		float AnimationTime = 0.1f;
		float Delay = 0.25f;


		// AOS에서 texture파일을 2의 배수로 만들어주므로 PS의 scale도 2의 배수로 만들어서 복잡하지 않게 한다. 200 * 4 = 800
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * Mng_Resolution.UIScreenRate, "time", AnimationTime, "easeType", "linear"));
		// The delay of 0.35 seconds is the grow time plus the hold, so the shrink starts right
		// after the hold.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "delay", Delay + AnimationTime, "time", AnimationTime, "easeType", "linear"));

		Destroy (gameObject, Delay + AnimationTime + AnimationTime);
    }
    #endregion
}
