// The prefab table, the play scene's prefabs (scene 3): the enemies' bodies (collider, rigidbody, tag, kind),
// the shots, items and paths, with the children and inspector values the code relies on.
using System;
using UnityEngine;
using static Parts;

public static partial class Prefabs
{
	static void PlayPrefab(string path, GameObject template)
	{
		if (!path.StartsWith("Prefabs/40_Play/")) return;
		string name = path.Substring(path.LastIndexOf('/') + 1);

		// an enemy: AI_<EnemiesType>; the apples of the two classes are AI_Apple0 (apple) and AI_Apple1 (big apple)
		EnemiesBaseAI enemy = template.GetComponent<EnemiesBaseAI>();
		if (enemy != null && name.StartsWith("AI_"))
		{
			string kind = name.Substring(3);
			if (kind == "Apple0") kind = "Apple";
			else if (kind == "Apple1") kind = "AppleHard";
			EnemiesType type;
			if (Enum.TryParse(kind, out type)) enemy.enemyType = type;
			// the danger alarm comes from the effect pool when the enemy enters the zone: none on the prefab
			UnityEngine.Object.DestroyImmediate(enemy.dangerAlarm.gameObject, true);
			enemy.dangerAlarm = null;
			// a solid body: shots, the earth and items are triggers that pass through it, the revive shield pushes it
			Body(template, "Enemies", enemy is BossBaseAI ? 120f : 40f, false);
			// a strawberry flies its own curve: its start, the turns (a sheet gives up to 8) and its end
			Enemies_Strawberry strawberry = enemy as Enemies_Strawberry;
			if (strawberry != null) Points(strawberry.Path, 10);
			return;
		}

		switch (name)
		{
			case "SoundWave":
			{
				// the hero's shot: it flies along its own curve (start, bend, end) and hits what it touches
				SoundWaveController wave = template.GetComponent<SoundWaveController>();
				Points(wave.Path, 3);
				Body(template, "Untagged", 50f, true);
				break;
			}
			case "Popup_Dialogue":
			{
				// the speaker's name and the line (a touch turns the page), the blinking arrow
				Popup_Dialogue popup = template.GetComponent<Popup_Dialogue>();
				popup.Lbl_Name = new[] { Child(popup.GO_Contents, "Lbl_Name", typeof(SpriteText)).GetComponent<SpriteText>() };
				popup.Lbl_Message = new[] { Child(popup.GO_Contents, "Lbl_Message", typeof(SpriteText)).GetComponent<SpriteText>() };
				popup.PS_Arrow = new[] { Child(popup.GO_Contents, "PS_Arrow", typeof(PackedSprite)).GetComponent<PackedSprite>() };
				break;
			}
			case "Item_Shield":
			{
				// the revive shield round the earth: a solid sphere reaching past the earth's surface
				SphereCollider sphere = template.GetComponent<Item_Shield>().shieldCollider.gameObject.AddComponent<SphereCollider>();
				sphere.radius = 700f;
				break;
			}
			case "Item_Bomb":
			{
				// the bomb item: it arcs over the screen along its curve and blows up
				Item_Bomb bomb = template.GetComponent<Item_Bomb>();
				Points(bomb.Path, 3);
				bomb.MovingSpeed = 600f;
				bomb.Accelerate = 600f;
				break;
			}
			case "0":
			case "4":
				if (path.StartsWith("Prefabs/40_Play/PowerShot/"))
				{
					// the power shot of the first hero (stun) and of the fifth (ice): a band as wide as the
					// screen that sweeps up from below
					PowerShot_SATI0 stun = template.GetComponent<PowerShot_SATI0>();
					PowerShot_SATI4 ice = template.GetComponent<PowerShot_SATI4>();
					if (stun != null) { stun.MovingSpeed = 1200f; stun.EnlargeSpeed = 2f; }
					if (ice != null) { ice.MovingSpeed = 1200f; ice.EnlargeSpeed = 2f; }
					BoxCollider band = template.AddComponent<BoxCollider>();
					band.size = new Vector3(Screen.width * 1.2f, 200f, 200f);
					band.isTrigger = true;
					template.AddComponent<Rigidbody>().useGravity = false;
				}
				break;
			case "1":
				// the second hero's power shot: a missile that bursts on the first enemy it meets
				if (path == "Prefabs/40_Play/PowerShot/1") Body(template, "Untagged", 40f, true);
				break;
			case "EnlargingBomb":
				// the blast of the third hero's power shot (and of the sixth's helpers): a texture 200 wide, a trigger as wide that grows with it
				template.GetComponent<EnlargingBomb>().TextureSize = 200f;
				Body(template, "Untagged", 100f, true);
				break;
			case "BlackHole":
			{
				// the kiwano's black hole: its two inner rings, and the trigger that swallows shots and items once open
				BlackHall hole = template.GetComponent<BlackHall>();
				hole.Tf_Inner = new[] { Child(template, "Tf_Inner0").transform, Child(template, "Tf_Inner1").transform };
				Body(hole.blackhallCollider.gameObject, "BlackHole", 80f, true);
				break;
			}
			case "PetSkill_Rock":
				// the rock pet's rock, falling on what is below the shot's end
				Body(template, "Untagged", 60f, true);
				break;
			case "HeartMissile":
			case "FestivalMissile":
			{
				// the heart and festival passives' missiles: they fly to their mark and burst there
				Component plain = template.GetComponent<PetMissileParent>();
				if (plain != null && plain.GetType() == typeof(PetMissileParent)) UnityEngine.Object.DestroyImmediate(plain);
				template.AddComponent<PetMissilePassive>().passiveType = name == "HeartMissile" ? PetPassiveType.Heart : PetPassiveType.Festival;
				Body(template, "Untagged", 30f, true);
				break;
			}
			case "Popup_Result":
			{
				// the stage's title, score, exp and gold (with the bonus); the buttons: next stage, main, retry
				Popup_Result popup = template.GetComponent<Popup_Result>();
				GameObject board = popup.GO_ResultDefault;
				popup.Lbl_StageInfo = new[] { Text(board, "Lbl_StageInfo") };
				popup.Lbl_Score = new[] { Text(board, "Lbl_Score") };
				popup.Lbl_Exp = new[] { Text(board, "Lbl_Exp") };
				popup.Lbl_Gold = new[] { Text(board, "Lbl_Gold") };
				popup.Lbl_BonusGold = new[] { Text(board, "Lbl_BonusGold") };
				popup.PS_Lights = new[] { Child(popup.GO_Lights, "PS_Light", typeof(PackedSprite)).GetComponent<PackedSprite>() };
				ButtonOn(popup.Btn_GoToNextStage, popup, "Click_GoToNextStage");
				Button(board, "Btn_GoToMain", popup, "Click_GoToMain");
				Button(board, "Btn_ReGame", popup, "Click_ReGame");
				Button(popup.GO_LevelUp, "Btn_LevelUpOk", popup, "ConfirmHideLevelUpPopup");
				// before sign-in the result offers it in place of the ranking, its reward badge ("+10") on it
				popup.Go_FacebookReward.transform.SetParent(Button(popup.FacebookItems, "Btn_FacebookLogin", popup, "FacebookLogin").transform, false);
				Text(popup.Go_FacebookReward, "Fnt_Reward");
				// the share button opens the two ways to share, the video and the picture (Init makes the button
				// share the picture at once when the video is not recording)
				ButtonOn(popup.Btn_Share, popup, "OpenShare");
				Button(popup.Go_ShareObj, "Btn_EveryPlayShare", popup, "EveryPlayShare");
				Button(popup.Go_ShareObj, "Btn_PictureShare", popup, "Click_Share");
				// the capsule pick, shown with the clear board: three capsules (a button with its spine, the item it
				// holds, where that shows), retry and close
				popup.UI_Reward3Capsule.transform.SetParent(popup.GO_ResultClear.transform, false);
				Popup_3Capsule pick = popup.UI_Reward3Capsule.AddComponent<Popup_3Capsule>();
				pick.randomCapsule = new RandomCapsule[3];
				for (int i = 0; i < 3; i++)
				{
					RandomCapsule capsule = pick.randomCapsule[i] = new RandomCapsule();
					capsule.GO_Capsule = Button(pick.gameObject, "Btn_Capsule" + i, pick, "Click_Btn" + i).gameObject;
					capsule.anim = Child(capsule.GO_Capsule, "anim", typeof(SkeletonAnimation)).GetComponent<SkeletonAnimation>();
					capsule.GO_Item = Child(pick.gameObject, "GO_Item" + i);
					capsule.PS_BG = new[] { Child(capsule.GO_Item, "PS_BG", typeof(PackedSprite)).GetComponent<PackedSprite>() };
					capsule.PS_Item = Child(capsule.GO_Item, "PS_Item", typeof(PackedSprite)).GetComponent<PackedSprite>();
					capsule.Lbl_Title = Text(capsule.GO_Item, "Lbl_Title");
					capsule.Lbl_Option = Text(capsule.GO_Item, "Lbl_Option");
					capsule.Tf_ShowPos_ItemFirst = Child(pick.gameObject, "Tf_ShowPos_ItemFirst" + i).transform;
					capsule.Tf_ShowPos_Item = Child(pick.gameObject, "Tf_ShowPos_Item" + i).transform;
				}
				pick.Btn_Retry = Button(pick.gameObject, "Btn_Retry", pick, "Click_BtnRetry").gameObject;
				pick.Btn_Close = Button(pick.gameObject, "Btn_Close", pick, "Click_BtnClose").gameObject;
				break;
			}
			case "Popup_Pause":
			{
				Popup_Pause popup = template.GetComponent<Popup_Pause>();
				Button(template, "Btn_PauseOff", popup, "Click_PauseOff");
				Button(template, "Btn_GoToMain", popup, "Click_GoToMain");
				ButtonOn(popup.TBtn_Effect.gameObject, popup, "Click_TBtnEffect");
				ButtonOn(popup.TBtn_BGM.gameObject, popup, "Click_TBtnBGM");
				break;
			}
			case "Popup_YesNo":
			{
				Popup_YesNo popup = template.GetComponent<Popup_YesNo>();
				Button(template, "Btn_Yes", popup, "Click_BtnYes");
				Button(template, "Btn_No", popup, "Click_BtnNo");
				break;
			}
			case "Popup_RevivalItem":
			{
				// use the revive item, or hurry the countdown on (the back key does the same)
				Popup_RevivalItem popup = template.GetComponent<Popup_RevivalItem>();
				Button(template, "Btn_Revival", popup, "Click_BtnRevival");
				Button(template, "Btn_AddTime", popup, "Click_AddTime");
				break;
			}
			case "Popup_Revival":
			{
				// the free revive (a video), or give up
				Popup_Revival popup = template.GetComponent<Popup_Revival>();
				Button(popup.GO_FreeRevive, "Btn_FreeRevive", popup, "Click_BtnFreeRevive");
				Button(popup.GO_DefaultRevive, "Btn_Close", popup, "FinishGame");
				break;
			}
			case "Popup_3StarReward":
				Button(template, "Btn_Close", template.GetComponent<Popup_3StarReward>(), "Click_BtnClose");
				break;
			case "OrangePath":
				// the zigzag a line of oranges follows: its start, up to 7 turns (or a sheet's 8) and its end
				Points(template.GetComponent<OrangePath>().Path, 10);
				break;
			case "CarrierEffect":
			{
				// a score carrier: it flies its curve (start, two bends, end) to the score, speeding up
				CarrierEffect carrier = template.GetComponent<CarrierEffect>();
				Points(carrier.Path, 4);
				carrier.MovingSpeed = carrier.AccelerateSpeed = 600f;
				break;
			}
			case "EatingItem":
				// a dropped seed or item: it falls to the earth and is picked up there
				Body(template, "EatingItems", 30f, true);
				break;
		}
	}

	// A curve with that many control points (the code sets where they are).
	static void Points(BezierSplineComponent path, int count)
	{
		while (path.Spline.m_points.Count < count) path.Spline.m_points.Add(new BezierSpline.ControlPoint());
	}

	// The body the physics sees: a sphere collider of that radius, a rigidbody (no gravity), the tag.
	static void Body(GameObject go, string tag, float radius, bool trigger)
	{
		go.tag = tag;
		SphereCollider sphere = go.GetComponent<SphereCollider>() ?? go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		Rigidbody body = go.GetComponent<Rigidbody>() ?? go.AddComponent<Rigidbody>();
		body.useGravity = false;
	}
}
