// Stand-in for the game's Everyplay wrapper: there is no Everyplay SDK here, so recording is unsupported and there is nothing to share.
using UnityEngine;

public class EveryPlayManager : MonoBehaviour
{
	public static EveryPlayManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(EveryPlayManager)) as EveryPlayManager;
			}
			return _instance;
		}
	}
	private static EveryPlayManager _instance = null;

	public void StartRecording()
	{
	}

	public void PauseRecording()
	{
	}

	public void ResumeRecording()
	{
	}

	public void StopRecording()
	{
	}

	public void ShowSharingModal()
	{
	}
}
