using UnityEngine;
using System.Collections;

/// <summary>
/// 어려운 스테이지 경고. Opened by a map stage that is too hard for the hero's power (CheckStage
/// OpenHardlevelPopup): shows the difficulty and offers to play it anyway (GoStage opens the Ready
/// box) or to choose the stage that fits (GoSelectLevel opens MessageBox_SelfSelectLevel with the
/// player's current normal and hard stages). The chooser answers with GoRightLevel, which waits for
/// the normal/hard switch (Mng_ModeUI clears IsWaitModeChange), scrolls the map to that stage and
/// opens its Ready box.
/// </summary>
public class MessageBox_IsHardLevel : MessageBoxParent
{
	public SpriteText Fnt_Difficulty;
	public SpriteText Fnt_Message;

	/// <summary>
	/// True while the map is switching normal/hard for the chosen stage.
	/// </summary>
	[HideInInspector]
	public bool IsWaitModeChange = false;

	private SInt MissionLevel = new SInt();
	private SInt Episode = new SInt();
	private SInt Stage = new SInt();
	private Vector3 AnimPos = Vector3.zero;

	private bool IsGoing = false;

	public void Init(int missionLevel, int episode, int stage, Vector3 animPos)
	{
		MissionLevel.set(missionLevel);
		Episode.set(episode);
		Stage.set(stage);
		AnimPos = animPos;

		IsWaitModeChange = false;
		IsGoing = false;

		int diffLevel = GameData.GetDifficultyLevel(GameData.GetCurDamage(), missionLevel, episode, stage);

		Fnt_Difficulty.Text = Localization.instance.Get(string.Format("UIDifficultyLevel{0}", diffLevel));
		Fnt_Message.Text = Localization.instance.Get("UIPlzUpgrade");

		Show(this, BoxSize.Short);
		Anim_Show(new Vector3(animPos.x, animPos.y, transform.position.z));
	}

	/// <summary>
	/// Plays the stage anyway.
	/// </summary>
	void GoStage()
	{
		if (IsGoing)
			return;

		IsGoing = true;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		Die();

		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Ready(new Vector3(0f, 0f, -50f), MissionLevel.get(), Episode.get(), Stage.get(), AnimPos);
		}
	}

	/// <summary>
	/// Offers the player's current stage of each mode instead.
	/// </summary>
	void GoSelectLevel()
	{
		if (IsGoing)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		int normalEpisode = GameData.userinfo.ClearEpisode.get();
		int normalStage = GameData.userinfo.ClearRound.get();
		int hardEpisode = GameData.userinfo.ClearHardEpisode.get();
		int hardStage = GameData.userinfo.ClearHardRound.get();

		// 모든 에피소드를 깼으면 마지막 스테이지
		if (normalEpisode >= (int)EpisodeType.Count)
		{
			normalEpisode = (int)EpisodeType.Count - 1;
			normalStage = StageManager.StageCountOfEpisode - 1;
		}

		if (hardEpisode >= (int)EpisodeType.Count)
		{
			hardEpisode = (int)EpisodeType.Count - 1;
			hardStage = StageManager.StageCountOfEpisode - 1;
		}

		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_SelfSelectLevel(new Vector3(0f, 0f, transform.position.z - 20f), gameObject,
				normalEpisode, normalStage, hardEpisode, hardStage);
		}
	}

	/// <summary>
	/// The chooser's answer: mode 0 normal, 1 hard; ChangeState when the map is switching to that
	/// mode. Both boxes close; the Ready box of the chosen stage opens once the map is there.
	/// </summary>
	public void GoRightLevel(GameObject selectBox, bool ChangeState, int missionLevel, int episode, int stage)
	{
		if (IsGoing)
			return;

		IsGoing = true;

		// 모드 전환을 하지 않거나 전환할 UI가 없으면 기다리지 않는다
		IsWaitModeChange = ChangeState && Mng_ModeUI.Instance != null;

		// The chooser already cleared the popup list and the dimming; both boxes leave the back
		// key stack here.
		if (BackButtonManager.Instance != null)
		{
			if (selectBox != null)
			{
				BackButtonManager.Instance.RemoveFinalStack(selectBox);
			}
			BackButtonManager.Instance.RemoveFinalStack(gameObject);
		}

		if (selectBox != null)
		{
			MessageBoxParent box = selectBox.GetComponent<MessageBoxParent>();
			if (box != null)
			{
				box.DieListener();
			}
		}

		// This box stays alive (off screen) until the Ready box opens, so Mng_ModeUI can find it.
		transform.position = new Vector3(Screen.width * 5f, Screen.height * 5f, transform.position.z);

		StartCoroutine(GoRightLevelCoroutine(missionLevel, episode, stage));
	}

	IEnumerator GoRightLevelCoroutine(int missionLevel, int episode, int stage)
	{
		Mng_BtnFunction btnFunction = Mng_BtnFunction.Instance;
		if (btnFunction != null)
		{
			btnFunction.ModeChangeWaitDelayFlag = true;
		}

		UIManager.instance.LockInput();

		while (IsWaitModeChange)
		{
			yield return new WaitForFixedUpdate();
		}

		float scrollTime = 0.5f;
		if (Mng_ScrollingStage.Instance != null)
		{
			Mng_ScrollingStage.Instance.StageScrollToItem(episode, stage, scrollTime);
		}

		yield return new WaitForSeconds(scrollTime);

		UIManager.instance.UnlockInput();

		if (btnFunction != null)
		{
			btnFunction.ModeChangeWaitDelayFlag = false;
		}

		// 선택한 스테이지 버튼에서 열린다
		Vector3 animPos = Vector3.zero;
		CheckStage[] checkStages = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
		if (checkStages != null)
		{
			for (int i = 0; i < checkStages.Length; i++)
			{
				if ((int)checkStages[i].myEpisode == episode && (int)checkStages[i].myStage == stage)
				{
					animPos = checkStages[i].transform.position;
					break;
				}
			}
		}

		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Ready(new Vector3(0f, 0f, -50f), missionLevel, episode, stage, animPos);
		}

		Destroy(gameObject);
	}

	public override void DieListener()
	{
		if (Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
