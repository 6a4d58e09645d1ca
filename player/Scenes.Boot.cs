// The scene table: scene 0 (boot and login, with the managers kept across scenes), 1 (preload), 4 (loading), 5 (cartoon).
using UnityEngine;

public static partial class Scenes
{
	static void Boot()
	{
		GameObject server = Root("Mng_Server", typeof(Mng_Server));
		Mng_Server mngServer = server.GetComponent<Mng_Server>();
		mngServer.serverType = Mng_Server.ServerType.Test;
		mngServer.osType = OSType.Android;
		mngServer.LimitTimeOut = 5f;
		// the blocking "loading" button the server shows while it waits for an answer
		GameObject block = Child(server, "Block", typeof(UIButton));
		GameObject anim = Child(block, "Anim", typeof(PackedSprite));
		Child(anim, "ServerMsg", typeof(SpriteText));

		GameObject rc = Root("ResolutionController", typeof(ResolutionController));
		rc.GetComponent<ResolutionController>().Go_MngServer = server;

		Root("Login", typeof(CheckLogin));

		// managers that move under the ResolutionController and live on across scenes
		Root("Mng_MessageBox", typeof(Mng_MessageBox));
		Root("Mng_Sound", typeof(Mng_Sound));
		Root("Mng_Wallet", typeof(Mng_Wallet));
		Root("Mng_Fatigability", typeof(Mng_Fatigability));
		Root("Mng_Cube", typeof(Mng_Cube));
		Root("Mng_Reward", typeof(Mng_Reward));
		Root("Mng_Ranking", typeof(Mng_Ranking));
		Root("Mng_OpenAlert", typeof(Mng_OpenAlert));
		Root("Mng_GCAchievement", typeof(Mng_GCAchievement));
		Root("Mng_UIMoving", typeof(Mng_UIMoving));
		Root("Mng_CharacterSetting", typeof(Mng_CharacterSetting));
		Root("Mng_CreateTutorialItem", typeof(Mng_CreateTutorialItem));
		Root("Mng_MainJuice", typeof(Mng_MainJuice));
		Root("PluginIDManager", typeof(PluginIDManager));
		Root("SpineRefs", typeof(SpineRefs));
	}

	static void Preload()
	{
		Root("Mng_Preloading", typeof(Mng_Preloading));
	}

	static void Loading()
	{
		Root("Mng_Loading", typeof(Mng_Loading));
	}

	static void Cartoon()
	{
		Root("Mng_Cartoon", typeof(Mng_Cartoon));
	}
}
