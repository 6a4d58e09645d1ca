/*
 * Runs the in-game pause menu. On Start it freezes time, pauses recording, registers on the
 * back-button stack and loads the sound, BGM and two sensitivity sliders from saved settings. The
 * toggle handlers change the Setting flags and saved values immediately. Slider values are saved
 * and applied by ConfirmOptionState only when the menu resumes play or heads to the main scene.
 * Going to main asks for confirmation through a yes/no popup pointed at GoToMain, which restores
 * time and loads a scene chosen from clear state and progress.
 */
using UnityEngine;
using System.Collections;

public class Popup_Pause : MonoBehaviour {

	//기본
	public UIStateToggleBtn TBtn_Effect;
	public UIStateToggleBtn TBtn_BGM;	
	public UISlider SL_SensitiveController;
	public UISlider SL_SensitiveShaker;

	/// <summary>
	/// Set once GoToMain begins loading, so later main-button clicks do nothing beyond the click
	/// sound.
	/// </summary>
	bool IsLoadingScene = false;

	void Start ()
	{
        if (BackButtonManager.Instance != null)
        {
            BackButtonManager.Instance.AddStack(new BackState(gameObject, "PauseOff"));
        }

        if (EveryPlayManager.Instance != null)
            EveryPlayManager.Instance.PauseRecording();
		
		// Scaled time and physics stay frozen until PauseOff or GoToMain sets timeScale back to 1.
		Time.timeScale = 0.0f;
		transform.position = new Vector3(0.0f,0.0f, -50.0f);
		
		if(Setting.isSound)	
			TBtn_Effect.SetToggleState(1);
		else
			TBtn_Effect.SetToggleState(0);
		
		if(Setting.isBGM)	
			TBtn_BGM.SetToggleState(1);
		else
			TBtn_BGM.SetToggleState(0);

		//진동감도
		float tmpDefaultValue = (float)PlayerPrefs.GetFloat("SensitiveShaker",0.5f);
		// Both sliders start at the saved value, or 0.5 when none is stored, and that value also
		// becomes the slider default.
		SL_SensitiveShaker.defaultValue = tmpDefaultValue;
		SL_SensitiveShaker.Value = tmpDefaultValue;
		//조이스틱감도
		tmpDefaultValue = (float)PlayerPrefs.GetFloat("SensitiveController",0.5f);
		SL_SensitiveController.defaultValue = tmpDefaultValue;
		SL_SensitiveController.Value = tmpDefaultValue;
	}
	
	void Click_TBtnEffect()
	{
		if(Setting.isSound)
		{
			Setting.isSound = false;
			TBtn_Effect.SetToggleState(0);
			// The stored IsSound value is 1 when sound is turned off and 0 when it is turned on.
			// Any code reading it must use the same mapping, and IsBGM below follows the same
			// pattern.
			PlayerPrefs.SetInt("IsSound", 1);
		}
		else
		{
			Setting.isSound = true;
			TBtn_Effect.SetToggleState(1);
			PlayerPrefs.SetInt("IsSound", 0);
		}

        // Audio users are refreshed so the new sound state takes effect at once.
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
	
	void Click_TBtnBGM()
	{
		if(Setting.isBGM)
		{
			Setting.isBGM = false;
			TBtn_BGM.SetToggleState(0);
			PlayerPrefs.SetInt("IsBGM", 1);
		}
		else
		{
			Setting.isBGM = true;
			TBtn_BGM.SetToggleState(1);
			PlayerPrefs.SetInt("IsBGM", 0);
		}

		// When BGM is turned on, only sources with volume above zero are played, so a silenced
		// track stays stopped.
		Mng_Wave wave = FindObjectOfType(typeof(Mng_Wave)) as Mng_Wave;
        if (wave != null)
        {
            if (Setting.isBGM)
            {
                if (wave.AS_BGMBoss.volume > 0.0f)
                    wave.AS_BGMBoss.Play();

                if (wave.AS_BGMNormal.volume > 0.0f)
                    wave.AS_BGMNormal.Play();
            }
            else
            {
                wave.AS_BGMBoss.Pause();
                wave.AS_BGMNormal.Pause();
            }
        }
	}

	void ConfirmOptionState()
	{
		PlayerPrefs.SetFloat("SensitiveShaker", SL_SensitiveShaker.Value);
		Mng_Shaking shaking = FindObjectOfType(typeof(Mng_Shaking)) as Mng_Shaking;
		if(shaking != null)
		{
			shaking.RenewSensitive(SL_SensitiveShaker.Value);
		}

		PlayerPrefs.SetFloat("SensitiveController", SL_SensitiveController.Value);
        Mng_Controller.instance.SetSensitivityController(SL_SensitiveController.Value);
	}
	
	void Click_GoToMain()
	{
		Mng_Audios.instance.OneShotAudio("Sounds/UI/button_click", false);

		if(IsLoadingScene)
			return;

		ConfirmOptionState();

		Popup_YesNo popupYesNo = Instantiate(Resources.Load("Prefabs/40_Play/UI/Popup_YesNo", typeof(Popup_YesNo)),Vector3.zero, Quaternion.identity) as Popup_YesNo;
		if(popupYesNo != null)
		{
			string NoticeMsg = Localization.instance.Get("QStopGame");
			popupYesNo.SetMessage(NoticeMsg);
			// SetSendMessage points the popup at GoToMain on this object; nothing changes scene
			// until that is invoked.
			popupYesNo.SetSendMessage(gameObject, "GoToMain", string.Empty);
		}

		return;	
	}

	void GoToMain()
	{
		IsLoadingScene = true;

		Time.timeScale = 1.0f;

        if (EveryPlayManager.Instance != null)
            EveryPlayManager.Instance.StopRecording();

		StartCoroutine(SceneChange());
	}

    /// <summary>
    /// When this popup is on top of the back-button stack, closing goes through the stack's back
    /// action; otherwise PauseOff runs directly.
    /// </summary>
    void Click_PauseOff()
    {
        if (BackButtonManager.Instance != null && BackButtonManager.Instance.IsMyStack(gameObject, "PauseOff"))
        {
            BackButtonManager.Instance.Click_BtnBack();
        }
        else
        {
            PauseOff();
        }
    }

	void PauseOff()
	{
		Mng_Audios.instance.OneShotAudio("Sounds/UI/button_click", false);

		ConfirmOptionState();

		Time.timeScale = 1.0f;

		if(GameManager.instance != null)
			GameManager.instance.PauseOffGame();

        if (EveryPlayManager.Instance != null)
            EveryPlayManager.Instance.ResumeRecording();

		Destroy(this.gameObject);
	}

	/// <summary>
	/// Loads scene 5 only after a clear (IsClear 1) on stage 29 of episodes 0 to 2. Before loading,
	/// it saves a Cartoon value of 3, 5 or 7 for episode 0, 1 or 2 and saves the game data. Every
	/// other case loads scene 4. For example, episode 1, stage 29 with IsClear 1 stores 5 and loads
	/// scene 5.
	/// </summary>
	IEnumerator SceneChange()
	{
		Setting.isCartoonFirst = false;
		
		Setting.NextSceneFlag = 1;
		Setting.MainSceneState = 1;

		if (PlayerPrefs.GetInt("IsClear", 0) == 1)
		{
			if (GameManager.StageIndex == 29 && GameManager.EpisodeIndex >= 0 && GameManager.EpisodeIndex <= 2)
			{
				if (GameManager.EpisodeIndex == 0)
				{
					PlayerPrefs.SetInt("Cartoon", 3);
				}

				if (GameManager.EpisodeIndex == 1)
				{
					PlayerPrefs.SetInt("Cartoon", 5);
				}

				if (GameManager.EpisodeIndex == 2)
				{
					PlayerPrefs.SetInt("Cartoon", 7);
				}

                GameData.SaveGameData();

				yield return Application.LoadLevelAsync(5);
			}
			else
			{
				yield return Application.LoadLevelAsync(4);
			}
		}
		else
		{
			yield return Application.LoadLevelAsync(4);
		}
	}

}
