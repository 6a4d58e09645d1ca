/*
 * Resets game state for a restart. DestroyAndSceneChange returns many Setting flags to their
 * starting values, destroys the ResolutionController object, loads the given scene index
 * asynchronously and destroys this manager after loading. ForceReset creates a manager and loads
 * scene 0 only when none exists.
 */
using UnityEngine;
using System.Collections;

public class ResetManager : MonoBehaviour
{
	private static ResetManager s_Instance = null;
	
	public static ResetManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ResetManager)) as ResetManager;
			}
			
			return s_Instance;
		}
	}

	public static void ForceReset()
	{
		if (instance == null)
		{
			GameObject gameObject = new GameObject();
			// The instance getter finds the component just added, so the call below runs on the
			// new object.
			gameObject.AddComponent<ResetManager>();
			instance.DestroyAndSceneChange(0);
		}
	}

	public void DestroyAndSceneChange(int nextScene)
	{
		Setting.isCartoonFirst = true;
		Setting.FirstCartoonReplayFlag = false;
		Setting.FirstStartFlag = false;
		Setting.MainSceneState = 0;
		Setting.NextSceneFlag = 1;
		Setting.poolFlag0 = false;
		Setting.CreateJuice_Apple = false;
		Setting.CreateJuice_Orange = false;
		Setting.CreateJuice_Strawberry = false;
		Setting.CreateJuice_Pineapple = false;
		Setting.CreateJuice_Watermelon = false;
		Setting.CreateJuice_Banana = false;
		Setting.CreateJuice_BigApple = false;
		Setting.CreateJuice_Pear = false;
		Setting.AudioSpeedUpFlag = false;
		Setting.TUTORIAL_OFF_FLAG = false;
		Setting.MissionLevel = 0;

		Setting.IsUsedFacebook = false;
		Setting.CatRewardFlag = false;

		Setting.IsStorekitInitializeFlag = false;
		Setting.IsSendedToken = false;

		ResolutionController resolutionController = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
		if (resolutionController != null)
		{
			// Mng_Sound moves itself under ResolutionController in its Start, so when that has
			// happened, destroying this object also removes the sound manager and its BGM child.
			Destroy(resolutionController.gameObject);
		}

		StartCoroutine(SceneChange(nextScene));
	}

	IEnumerator SceneChange(int nextScene)
	{
		AsyncOperation operation = Application.LoadLevelAsync(nextScene);

		yield return operation;

		Destroy(gameObject);
	}
}
