using UnityEngine;

/// <summary>
/// 인게임 예/아니오 팝업 (Prefabs/40_Play/UI/Popup_YesNo). Shows a question; Yes sends the yes-method
/// to the target, No (or the back key) the no-method, an empty name sends nothing; then the popup
/// goes away. It runs on button clicks only, so it also works while the game is paused
/// (Time.timeScale 0).
/// </summary>
public class Popup_YesNo : MonoBehaviour
{
	public SpriteText Lbl_Message;

	private GameObject Target;
	private string YesMethod = string.Empty;
	private string NoMethod = string.Empty;

	private bool IsAnswered = false;

	void Awake()
	{
		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.AddStack(new BackState(gameObject, "No"));
		}
	}

	public void SetMessage(string message)
	{
		Lbl_Message.Text = message;
	}

	public void SetSendMessage(GameObject target, string yesMethod, string noMethod)
	{
		Target = target;
		YesMethod = yesMethod;
		NoMethod = noMethod;
	}

	void Click_BtnYes()
	{
		Answer(YesMethod);
	}

	/// <summary>
	/// Goes through the back-button manager when this popup is on top of its stack, so the stack
	/// entry goes with it.
	/// </summary>
	void Click_BtnNo()
	{
		if (BackButtonManager.Instance != null && BackButtonManager.Instance.IsMyStack(gameObject, "No"))
		{
			BackButtonManager.Instance.Click_BtnBack();
		}
		else
		{
			No();
		}
	}

	void No()
	{
		Answer(NoMethod);
	}

	void Answer(string method)
	{
		if (IsAnswered)
			return;

		IsAnswered = true;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.RemoveFinalStack(gameObject);
		}

		if (Target != null && !string.IsNullOrEmpty(method))
		{
			Target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}

		Destroy(gameObject);
	}
}
