using UnityEngine;
using System.Collections;

/// <summary>
/// 만화 씬 (씬 5). Shows one cartoon, then goes on; the skip button and the back key
/// (BackButtonManager) end it early.
/// - Cold start (Setting.isCartoonFirst, from the login scene): the opening cartoon (0) the first
///   time ever (PlayerPrefs ShowFirstCartoon), nothing on later starts; then the preload scene (1).
/// - Replay of the opening before the first game (Setting.FirstCartoonReplayFlag, sent by the
///   loading scene): cartoon 0, then the loading scene (4) goes on to the stage.
/// - Story cartoons (PlayerPrefs Cartoon): 4 and 6 open episodes 2 and 3 before their first stage,
///   3, 5 and 7 close episodes 1 to 3 after their last stage; then the loading scene (4) goes on
///   with the NextSceneFlag the caller set (0 the stage, 1 the lobby).
/// </summary>
public class Mng_Cartoon : MonoBehaviour
{
	private static Mng_Cartoon _instance;

	public static Mng_Cartoon instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType(typeof(Mng_Cartoon)) as Mng_Cartoon;

			return _instance;
		}
	}

	// 만화 그림: 프레임 = 만화 번호
	public PackedSprite Ps_Cartoon;
	public UIButton Btn_Skip;

	// 한 만화를 보여주는 시간 (초)
	public float CartoonTime = 6f;

	private int CartoonIndex = 0;
	private int NextScene = 4;
	private bool IsEnd = false;

	void Awake()
	{
		// 스킵 버튼은 이 컴포넌트의 Skip을 부른다
		Btn_Skip.scriptWithMethodToInvoke = this;
		Btn_Skip.methodToInvoke = "Skip";
	}

	void Start()
	{
		bool IsShow = true;

		if (Setting.isCartoonFirst)
		{
			// 콜드 스타트: 오프닝은 처음 한 번만
			Setting.isCartoonFirst = false;
			NextScene = 1;
			CartoonIndex = 0;

			if (PlayerPrefs.GetInt("ShowFirstCartoon", 0) > 0)
			{
				IsShow = false;
			}
			else
			{
				PlayerPrefs.SetInt("ShowFirstCartoon", 1);
			}
		}
		else if (Setting.FirstCartoonReplayFlag)
		{
			Setting.FirstCartoonReplayFlag = false;
			NextScene = 4;
			CartoonIndex = 0;
		}
		else
		{
			NextScene = 4;
			CartoonIndex = PlayerPrefs.GetInt("Cartoon", 0);
		}

		if (!IsShow)
		{
			GoNext();
			return;
		}

		if (Mng_Sound.Instance != null)
		{
			Mng_Sound.Instance.Mute();
		}

		Ps_Cartoon.gameObject.SetActive(true);
		Ps_Cartoon.PlayAnim(CartoonIndex);

		StartCoroutine(ShowCoroutine());
	}

	IEnumerator ShowCoroutine()
	{
		yield return new WaitForSeconds(CartoonTime);

		GoNext();
	}

	/// <summary>
	/// Ends the cartoon at once (skip button, back key).
	/// </summary>
	public void Skip()
	{
		if (IsEnd)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		GoNext();
	}

	void GoNext()
	{
		if (IsEnd)
			return;

		IsEnd = true;
		StopAllCoroutines();
		StartCoroutine(SceneChange());
	}

	IEnumerator SceneChange()
	{
		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.SetBlockState(true);
		}

		yield return Application.LoadLevelAsync(NextScene);
	}
}
