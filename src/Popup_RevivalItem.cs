/*
 * Countdown popup that offers to spend a revival item. The bar drains over
 * CVLevel.WaitingTimeRevivalWithItem, and a timeout ends the game. The revive button revives the
 * player and consumes one item. Back-button handling is blocked while the popup is open.
 */
using UnityEngine;

public class Popup_RevivalItem : MonoBehaviour
{
	public SpriteText Lbl_ItemCount;
	public UIProgressBar Prg_Time;

	private bool DestoryPopup;
	private float DeltaTime;
	private float LastTimeClickBtnBack;

	// Use this for initialization
	private void Start()
	{
		DestoryPopup = false;
		Lbl_ItemCount.Text = Mng_Controller.instance.GetItemCount(ItemType.Revival).ToString();

		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.SetBlockState(true);
		}
	}

	private void FixedUpdate()
	{	
		if (DestoryPopup) return;

		DeltaTime += Time.deltaTime;
		// With a wait of 5 s and 2 s elapsed, the bar shows 0.6.
		Prg_Time.Value = 1f - DeltaTime / CVLevel.WaitingTimeRevivalWithItem;

		if (DeltaTime >= CVLevel.WaitingTimeRevivalWithItem)
		{
			Die(false);
		}

		if (Input.GetKeyDown(KeyCode.Escape) && Time.time >= LastTimeClickBtnBack)
		{
			// Escape is accepted at most once every 0.3 s.
			LastTimeClickBtnBack = Time.time + 0.3f;
			Click_AddTime();
		}
	}

	private void Click_BtnRevival()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (DestoryPopup)
			return;

		Die(true);
	}

	private void Click_AddTime()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		// Adds to the elapsed time, so each press shortens the wait: 2 s elapsed of 5 becomes 3,
		// and the bar drops to 0.4.
		DeltaTime = DeltaTime + 1.0f;
	}

	private void Die(bool Revival)
	{
		// Set first so FixedUpdate and later clicks do nothing before the deferred Destroy takes
		// effect.
		DestoryPopup = true;

		if (GameManager.instance != null)
		{
			if (Revival)
			{
				GameManager.instance.Revival(1.0f);
				GameManager.instance.PauseOffGame();
				Mng_Controller.instance.ConsumeItem(ItemType.Revival);
			}
			else
			{
				GameManager.instance.RemoveInvincible();
				GameManager.instance.DecisionFinishGame();
			}
		}

		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.SetBlockState(false);
		}
		Destroy(gameObject);
	}
}
