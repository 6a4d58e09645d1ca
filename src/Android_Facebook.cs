// Stand-in for the game's Facebook wrapper: there is no Facebook SDK here, so FB_LogIn signs in a local test user (no friends, no picture) and the game's server login follows.
using UnityEngine;
using System.Collections.Generic;

public class Android_Facebook : MonoBehaviour
{
	// 로컬 테스트 유저
	public const string LocalUserID = "100000000000001";
	public const string LocalUserName = "Local Tester";

	private bool IsLogin = false;

	public static Android_Facebook Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(Android_Facebook)) as Android_Facebook;
				if (_instance == null)
				{
					GameObject newObj = new GameObject("Android_Facebook");
					_instance = newObj.AddComponent(typeof(Android_Facebook)) as Android_Facebook;
				}
			}
			return _instance;
		}
	}
	private static Android_Facebook _instance = null;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public bool FB_IsLogin()
	{
		return IsLogin;
	}

	public void FB_LogIn()
	{
		if (IsLogin)
			return;

		IsLogin = true;

		// 로그인 후 게임 서버 로그인
		if (Mng_Server.Instance != null)
		{
			Mng_Server.Instance.UserID = LocalUserID;
			Mng_Server.Instance.UserName = LocalUserName;
			Mng_Server.Instance.ImageURL = string.Empty;
			Mng_Server.Instance.Login();
		}

		// 로그인 결과를 화면에 반영한다 (로그인 보상, 버튼)
		if (Mng_Main.Instance != null)
		{
			Mng_Main.Instance.RenewFacebookUI();
		}
	}

	public void FB_LogOut(bool showMessage)
	{
		IsLogin = false;

		if (Mng_Server.Instance != null)
		{
			Mng_Server.Instance.OnLogin = false;
			Mng_Server.Instance.ResetUserInfo();
			Mng_Server.Instance.UserName = string.Empty;
			Mng_Server.Instance.ImageURL = string.Empty;
		}

		if (showMessage && Mng_Main.Instance != null && Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -96), Localization.instance.Get("MsgFacebookLogOut"));
		}

		if (Mng_Main.Instance != null)
		{
			Mng_Main.Instance.RenewFacebookUI();
		}
	}

	// 친구 목록을 서버에 갱신한다
	public void FB_GetFriendInfo(int limit)
	{
		if (IsLogin == false || Mng_Server.Instance == null)
			return;

		// 로컬 테스트 유저는 페이스북 친구가 없다
		List<string> friends = new List<string>();
		List<string> oldFriends = Mng_Server.Instance.GetListFriends();

		List<string> newFriends = friends.FindAll(id => !oldFriends.Contains(id));
		List<string> deletedFriends = oldFriends.FindAll(id => !friends.Contains(id));

		Mng_Server.Instance.SetListFriends(friends);
		Mng_Server.Instance.RenewFriends(newFriends, deletedFriends);
	}

	// Test hook: the friends the player picks in the invite dialog (none: the local test user has no friends).
	public static int FriendsToInvite = 0;

	// 친구 초대: 초대한 친구 수를 보상 창으로 알린다
	public void FB_Invite()
	{
		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_InviteReward(new Vector3(0f, 0f, -110f), FriendsToInvite);
		}
	}

	// 프로필 사진이 없으므로 스프라이트는 호출한 쪽이 정한 기본 프레임을 유지한다
	public void SetImage(PackedSprite sprite, string id, int width, int height)
	{
	}
}
