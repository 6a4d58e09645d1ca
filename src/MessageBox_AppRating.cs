using UnityEngine;

/// <summary>
/// 앱 평가 메시지 박스
/// </summary>
public class MessageBox_AppRating : MessageBoxParent
{
	/// <summary>
	/// 초기화
	/// </summary>
	public void Init()
	{
		Show(null, BoxSize.None);
		Anim_Show();
	}

	/// <summary>
	/// AppRating
	/// </summary>
	private void InvolvedToAppRating()
	{
		// Marks that the player went to rate the app before the store page opens.
		GameData.userinfo.IsAppRatingCheck.Add(1);
		GameData.SaveGameData();

		// The returned value is a store link and is opened as a URL.
		string appId = PluginIDManager.Instance.GetAppStoreLink();
		Application.OpenURL(appId);
	
		Off();
	}

	/// <summary>
	/// Click_Die
	/// </summary>
	private void Click_Die()
	{
		Off();
	}

	/// <summary>
	/// Pop Up 꺼질때 처리하는 부분
	/// </summary>
	public override void DieListener()
	{
		if (Mng_MessageBoxStack.Instance != null)
			Mng_MessageBoxStack.Instance.ShowNextPopup(true);

		if (Mng_UIMoving.Instance != null)
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
	}
}
