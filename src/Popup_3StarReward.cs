/*
 * Shows a cash reward count in a popup that registers itself on the back-button stack when it
 * wakes and, when closed, either lets that stack close it or plays a click and destroys itself.
 */
using UnityEngine;

public class Popup_3StarReward : MonoBehaviour
{
	public SpriteText Lbl_ItemCount;
	
	void Awake()
	{
		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.AddStack(new BackState(this.gameObject, "Die"));
		}
	}

	public void Init(int RewardCash)
	{
		Lbl_ItemCount.Text = RewardCash.ToString();
	}
	
	void Click_BtnClose()
	{
		if (BackButtonManager.Instance != null && BackButtonManager.Instance.IsMyStack(this.gameObject, "Die"))
		{
			BackButtonManager.Instance.Click_BtnBack();
		}
		else
		{
			Die();
		}
	}
	
	void Die()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Destroy(this.gameObject);
	}
}
