using UnityEngine;
using System.Collections;

/// <summary>
/// 프리로딩 (씬 1). Pools the common message boxes once a session (Mng_MessageBox sets stayFlag when
/// its pooling is done), starts the store, then goes on through the loading scene (4): to the lobby
/// (NextSceneFlag 1), or, on the very first run, straight into stage 1-1 (NextSceneFlag 0) so a new
/// player starts by playing; FirstForceGameStart remembers that this happened.
/// </summary>
public class Mng_Preloading : MonoBehaviour
{
	/// <summary>
	/// Set by Mng_MessageBox when the pooling has finished.
	/// </summary>
	[HideInInspector]
	public bool stayFlag = false;

	void Start()
	{
		StartCoroutine(PreloadCoroutine());
	}

	IEnumerator PreloadCoroutine()
	{
		// 공통 메시지 박스는 한 세션에 한 번 (리셋하면 다시)
		if (!Setting.poolFlag0 && Mng_MessageBox.instance != null)
		{
			Setting.poolFlag0 = true;

			// 세션 시작 (콜드 스타트나 리셋): 저장된 진행을 다시 읽는다 (리셋은 저장을 지운 뒤 씬 0으로 온다)
			GameData.LoadGameData(GameData.GetSaveData());
			// 옵션의 배경음/효과음 (저장값 1 이 꺼짐)
			Setting.isBGM = PlayerPrefs.GetInt("IsBGM", 0) == 0;
			Setting.isSound = PlayerPrefs.GetInt("IsSound", 0) == 0;

			// stayFlag is cleared before the pooling starts, because a pool with nothing to load
			// sets it at once.
			stayFlag = false;
			Mng_MessageBox.instance.ObjectPooling("0", Mng_MessageBox.BoxLocation.Common);

			while (!stayFlag)
			{
				yield return null;
			}

			// 결제 초기화와 업적 서비스 로그인 (세션 당 한 번)
			if (Mng_Server.Instance != null && FindObjectOfType(typeof(ResolutionController)) != null)
			{
				StoreKitXFruitAttacks.Initialize();
				GameCenterManager.AuthenticateLocalPlayer();
			}
		}

		if (IsFirstForceGameStart())
		{
			// 처음 실행: 스테이지 1-1 로 바로 들어간다
			PlayerPrefs.SetInt("FirstForceGameStart", 1);
			PlayerPrefs.SetInt("currentMissionLevel", 0);
			PlayerPrefs.SetInt("currentEpisode", 0);
			PlayerPrefs.SetInt("currentStage", 0);

			Setting.FirstStartFlag = true;
			Setting.MissionLevel = 0;
			Setting.MainSceneState = 1;
			Setting.NextSceneFlag = 0;
		}
		else
		{
			Setting.NextSceneFlag = 1;
		}

		yield return Application.LoadLevelAsync(4);
	}

	/// <summary>
	/// Only a player who never started a game and has cleared nothing is sent into the first
	/// stage.
	/// </summary>
	bool IsFirstForceGameStart()
	{
		if (PlayerPrefs.GetInt("FirstForceGameStart", 0) != 0)
			return false;

		return GameData.userinfo.ClearEpisode.get() == 0 && GameData.userinfo.ClearRound.get() == 0
			&& GameData.userinfo.ClearHardEpisode.get() == 0 && GameData.userinfo.ClearHardRound.get() == 0;
	}
}
