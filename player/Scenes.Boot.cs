// The scene table: scene 0 (boot and login, with the managers kept across scenes), 1 (preload), 4 (loading), 5 (cartoon).
using UnityEngine;
using static Parts;

public static partial class Scenes
{
	static void Boot()
	{
		GameObject server = Root("Mng_Server", typeof(Mng_Server));
		Mng_Server mngServer = server.GetComponent<Mng_Server>();
		mngServer.serverType = Mng_Server.ServerType.Test;
		mngServer.osType = OSType.Android;
		mngServer.LimitTimeOut = 5f;
		// the game signs in with Facebook (login buttons, friends' ranking)
		mngServer.IsUsedFacebook = true;
		// the build's version (the options box shows it; the server's status answers the latest)
		mngServer.ClientVersion = "1.0.0";
		// the blocking "loading" button the server shows while it waits for an answer
		GameObject block = Child(server, "Block", typeof(UIButton));
		GameObject anim = Child(block, "Anim", typeof(PackedSprite));
		Child(anim, "ServerMsg", typeof(SpriteText));

		GameObject rc = Root("ResolutionController", typeof(ResolutionController));
		rc.GetComponent<ResolutionController>().Go_MngServer = server;
		// the store object that takes the billing plug-in's answers, kept with the ResolutionController
		Child(rc, "StoreKitXFruitAttacks", typeof(StoreKitXFruitAttacks));
		// the ad and analytics service lives on across scenes under it
		Child(rc, "FusePoweredManager", typeof(FusePoweredManager));
		// the lessons go on across scenes (the refrigerator lesson leads from the map into the home and on there)
		Child(rc, "Mng_MainTutorial", typeof(Mng_MainTutorial));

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
		// the tutorials' finger (its click button and the screen blocker) and talk balloon (a tap goes on)
		Mng_CreateTutorialItem tutorial = Root("Mng_CreateTutorialItem", typeof(Mng_CreateTutorialItem)).GetComponent<Mng_CreateTutorialItem>();
		tutorial.Finger = Child(tutorial.gameObject, "Finger", typeof(SkeletonAnimation), typeof(TutoItem_Finger));
		tutorial.TalkBalloon = Child(tutorial.gameObject, "TalkBalloon");
		Child(tutorial.TalkBalloon, "Btn_TalkBalloon", typeof(UIButton));
		tutorial.TalkBalloon.AddComponent<TutoItem_TalkBalloon>();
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
		// the dimming layer: the Ready box that started the load closes its dimming here
		Root("Effect_Fade", typeof(UIButton), typeof(Effect_Fade));
	}

	static void Cartoon()
	{
		// the cartoon's picture shows while a cartoon plays
		Mng_Cartoon cartoon = Root("Mng_Cartoon", typeof(Mng_Cartoon)).GetComponent<Mng_Cartoon>();
		cartoon.Ps_Cartoon = Child(cartoon.gameObject, "Ps_Cartoon", typeof(PackedSprite)).GetComponent<PackedSprite>();
		cartoon.Ps_Cartoon.gameObject.SetActive(false);
		Root("Effect_Fade", typeof(UIButton), typeof(Effect_Fade));
		// the back key skips the cartoon
		Root("BackButtonManager", typeof(BackButtonManager));
	}
}
