/*
 * Revival popup. When GameManager allows a free revive, Init shows a free-revive panel, pushes a
 * "ConfirmFinishGame" back-button state and blocks clicks for one second. Otherwise it goes
 * straight to finishing the game. A free revive turns sound and music off and plays a video ad,
 * and RevivalByFree later restores that audio and revives. Finishing can first switch to a cube
 * panel when cubes are pending. Hide unpauses the game, shrinks the panels and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class Popup_Revival : MonoBehaviour
{
	public GameObject GO_DefaultRevive;
	public GameObject GO_Revival;
	public GameObject GO_Cube;
	public GameObject GO_FreeRevive;

	public SpriteText Lbl_Cash;
	public SpriteText Lbl_BonusLevel;

	// 중복 클릭 방지
	private bool CanClick = false;
	
	private bool DefaultAudioSound;
	private bool DefaultAudioBGM;
	private int TestRevivalCount;

	private SInt PriceOfRevival = new SInt();

	public void Init(int TmpPriceOfRevival, int RevivalCount)
	{
		if (GameManager.instance.CanUseFreeRevive())
		{
			if (BackButtonManager.Instance != null)
			{
				BackButtonManager.Instance.AddStack(new BackState(gameObject, "ConfirmFinishGame"));
			}
			StartCoroutine(WaitInCoroutine());
			GO_FreeRevive.SetActive(true);
			GO_FreeRevive.transform.localScale = Vector3.zero;
			// ignoretimescale keeps the pop-in animating even when Time.timeScale is zero.
			iTween.ScaleTo(GO_FreeRevive, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easeType", "easeOutBack", "ignoretimescale", true));
		}
		else
		{
			GO_FreeRevive.SetActive(false);
			// CanClick must be true before FinishGame, or ConfirmFinishGame would return without
			// doing anything.
			CanClick = true;
			FinishGame();
		}
	}

	private void Click_BtnFreeRevive()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (!CanClick)
		{
			return;
		}

		if (!GameManager.instance.CanUseFreeRevive())
		{
			return;
		}

		Debug.Log("Click_BtnFreeRevive");

		// Records which audio settings were on, so RevivalByFree turns back on only those.
		DefaultAudioSound = Setting.isSound;
		DefaultAudioBGM = Setting.isBGM;

		if (DefaultAudioSound)
		{
			Setting.isSound = false;
		}

		if (DefaultAudioBGM)
		{
			Setting.isBGM = false;
		}
		RenewAudio();

		ADCAdManager.ShowVideoAdByZoneKey("FreeRevival", false, false);
	}

	public void RevivalByFree()
	{
		if (DefaultAudioSound)
		{
			Setting.isSound = true;
		}

		if (DefaultAudioBGM)
		{
			Setting.isBGM = true;
		}
		RenewAudio();

		if (GameManager.instance != null)
		{
			CanClick = false;
			GameManager.instance.Revival(1.0f);
			if (BackButtonManager.Instance != null)
			{
				BackButtonManager.Instance.RemoveFinalStack(gameObject);
			}
		}
		Hide();
	}

	/// <summary>
	/// Refreshes only the audio groups that were on before the ad, then plays or pauses the wave
	/// music from the current Setting.isBGM; a track at zero volume is not restarted.
	/// </summary>
	void RenewAudio()
	{
		if (DefaultAudioSound)
		{
			if (Mng_Effect.instance != null)
			{
				Mng_Effect.instance.PlayWeatherBGM();
			}
			if (Mng_Score.instance != null)
			{
				Mng_Score.instance.RenewAS_DoubleScoreLoop();
				Mng_Score.instance.RenewAS_GoldBonusRate();
			}
		}

		if (DefaultAudioBGM)
		{
			Mng_Wave mng_Wave = FindObjectOfType(typeof(Mng_Wave)) as Mng_Wave;
			if (mng_Wave != null)
			{
				if (Setting.isBGM)
				{
					if (mng_Wave.AS_BGMBoss.volume > 0) mng_Wave.AS_BGMBoss.Play();
					if (mng_Wave.AS_BGMNormal.volume > 0) mng_Wave.AS_BGMNormal.Play();
				}
				else
				{
					mng_Wave.AS_BGMBoss.Pause();
					mng_Wave.AS_BGMNormal.Pause();
				}
			}
		}
	}

	private IEnumerator WaitInCoroutine()
	{
		UIManager.instance.LockInput();
		CanClick = false;
		yield return new WaitForSeconds(1);
		CanClick = true;
		UIManager.instance.UnlockInput();
	}

	private void ShowPopupRevival()
	{
		GO_Cube.SetActive(false);
		GO_Revival.SetActive(true);
	}

	private void ShowPopupCube()
	{
		GO_Revival.SetActive(false);
		GO_Cube.SetActive(true);
	}

	private void Revival()
	{

	}

	private void FinishGame()
	{
		// When this popup's "ConfirmFinishGame" state is on the back-button stack, finishing goes
		// through BackButtonManager's back click instead of a direct call.
		if (BackButtonManager.Instance != null && BackButtonManager.Instance.IsMyStack(gameObject, "ConfirmFinishGame"))
		{
			BackButtonManager.Instance.Click_BtnBack();
		}
		else
		{
			ConfirmFinishGame();
		}
	}

	private void ConfirmFinishGame()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (!CanClick)
		{
			return;
		}
		
		// With cubes pending, the first confirm only switches to the cube panel; the next confirm,
		// with that panel active, clears the cubes and ends the game.
		if (!GO_Cube.activeSelf 
		    && Mng_Score.instance.listCube.Count > 0)
		{			
			ShowPopupCube();
			return;
		}

		if (GameManager.instance != null)
		{
			CanClick = false;
			Mng_Score.instance.listCube.Clear();
			GameManager.instance.FinishGame(false);
		}
		Hide();
	}

	private void Hide()
	{
		if (GameManager.instance != null)
		{
			GameManager.instance.PauseOffGame();
		}
		iTween.ScaleTo(GO_DefaultRevive, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "easeType", "linear"));
		if (GO_FreeRevive.activeInHierarchy)
		{
			iTween.ScaleTo(GO_FreeRevive, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "easeType", "linear"));
		}
		// The destroy is delayed 0.25 s to match the shrink tweens.
		Destroy(gameObject, 0.25f);
	}
}
