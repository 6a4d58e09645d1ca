/*
 * Shows a hidden-mission notice. Init shows the reward frame for the index if it exists, otherwise
 * it hides the reward sprite, and it sets the title. It then moves the popup to (0, 0.4 × screen
 * height), holds it, moves it back, and destroys it.
 */
using UnityEngine;

public class Popup_HiddenMission : MonoBehaviour
{
    public PackedSprite		PS_Reward;
	public SpriteText		Lbl_strTitle;

    public void Init(int RewardIndex, string strTitle)
    {
        // An index at or past the animation count hides the reward sprite instead of playing a
        // frame.
        if(RewardIndex < PS_Reward.animations.Length)
        {
            PS_Reward.PlayAnim(RewardIndex);
        }
        else
        {
            PS_Reward.gameObject.SetActive(false);
        }
        Lbl_strTitle.Text = strTitle;

        Vector3 OriginPos = transform.position;
		Vector3 CenterPos = new Vector3(0f, Screen.height * 0.4f, transform.position.z);

		float FadeInTime = 0.5f;

		float CenterTime = 1.5f;

		iTween.MoveTo(gameObject, iTween.Hash("position", CenterPos, "easeType", iTween.EaseType.easeInOutBack, "time", FadeInTime));

		// The return move is delayed 2 seconds: 0.5 seconds in plus 1.5 seconds held. The destroy
		// at 2.5 seconds lines up with the end of this move.
		iTween.MoveTo(gameObject, iTween.Hash("position", OriginPos, "delay", FadeInTime+CenterTime, "easeType", iTween.EaseType.easeInOutBack, "time", FadeInTime));

        Destroy (gameObject, FadeInTime + CenterTime + FadeInTime);
    }
}
