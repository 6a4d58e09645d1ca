// The scene table: scene 3, playing a stage.
using UnityEngine;
using static Parts;

public static partial class Scenes
{
	static void Stage()
	{
		// the camera: world units are screen pixels with the screen centre at (0, 0); hits shake it
		GameObject camera = Root("Main Camera", typeof(Camera), typeof(ShakeCamera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -1000f);
		camera.GetComponent<Camera>().orthographic = true;
		camera.GetComponent<Camera>().orthographicSize = Screen.height * 0.5f;

		GameObject gameManager = Root("GameManager", typeof(GameManager));
		// the pause button on the top bar
		Button(gameManager, "Btn_Pause", gameManager.GetComponent<GameManager>(), "CreatePopopPause");
		// the wave sheet's reader, which Mng_Wave reads the stage's sheet through
		NormalWaveData sheet = Root("NormalWaveData", typeof(NormalWaveData)).GetComponent<NormalWaveData>();
		Root("Mng_Wave", typeof(Mng_Wave)).GetComponent<Mng_Wave>().waveData = sheet;
		GameObject spawner = Root("Spawner_Enemies", typeof(Spawner_Enemies));
		// the slots the shaker item icons sit in
		Transform[] iconPos = new Transform[3];
		for (int i = 0; i < iconPos.Length; i++) iconPos[i] = Child(spawner, "Tf_ItemIconPos" + i).transform;
		spawner.GetComponent<Spawner_Enemies>().Tf_ItemIconPos = iconPos;
		// the kiwano spawner's enemy (an inspector reference of the scene): the kiwano prefab, with its body and kind
		Spawner_Kiwano kiwano = Child(spawner, "spawnerKiwano", typeof(Spawner_Kiwano)).GetComponent<Spawner_Kiwano>();
		kiwano.Pf_AIKiwano = Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Kiwano", typeof(Enemies_Kiwano)) as Enemies_Kiwano;
		spawner.GetComponent<Spawner_Enemies>().spawnerKiwano = kiwano;
		Root("Mng_PlayValues", typeof(Mng_PlayValues));
		Root("Mng_HiddenMissions", typeof(Mng_HiddenMissions));
		// the clock: spawns and wave progress run on its FixedUpdate
		Root("Mng_Timer", typeof(Mng_Timer));

		// the hero on the earth, with the two pet slots
		GameObject sati = Root("SATIController", typeof(SATIController));
		for (int i = 0; i < 2; i++) Child(sati, "AIPet" + i, typeof(AIPet)).GetComponent<AIPet>().SlotIndex = i;

		// the earth: 0 the planet, 1 the ship (ocean hero, survival)
		GameObject earthRoot = Root("Mng_Earth", typeof(Mng_Earth));
		Mng_Earth mngEarth = earthRoot.GetComponent<Mng_Earth>();
		mngEarth.Earths = new Earth[2];
		for (int i = 0; i < 2; i++)
		{
			Earth earth = Child(earthRoot, "Earth" + i, typeof(Earth)).GetComponent<Earth>();
			// the hero stands on top of the earth (centre at y -700, radius 420), the pets beside him
			earth.Tf_SATIPos = Child(earth.gameObject, "Tf_SATIPos").transform;
			earth.Tf_SATIPos.localPosition = new Vector3(0f, -290f, 0f);
			earth.Tf_PetPos = new[] { Child(earth.gameObject, "Tf_PetPos0").transform, Child(earth.gameObject, "Tf_PetPos1").transform };
			earth.Tf_PetPos[0].localPosition = new Vector3(-150f, -310f, 0f);
			earth.Tf_PetPos[1].localPosition = new Vector3(150f, -310f, 0f);
			mngEarth.Earths[i] = earth;
		}
		mngEarth.PS_RedAlert = new[] { Child(earthRoot, "PS_RedAlertLeft", typeof(PackedSprite)).GetComponent<PackedSprite>(), Child(earthRoot, "PS_RedAlertRight", typeof(PackedSprite)).GetComponent<PackedSprite>() };
		mngEarth.PS_ShieldGreen = new[] { Child(earthRoot, "PS_ShieldGreen", typeof(PackedSprite)).GetComponent<PackedSprite>() };
		// what enemies run into: the earth's sphere (its centre sits below the screen)
		GameObject earthCollider = Root("EarthCollider", typeof(SphereCollider), typeof(EarthCollider));
		earthCollider.tag = "earth";
		earthCollider.transform.position = new Vector3(0f, -700f, 0f);
		SphereCollider sphere = earthCollider.GetComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 420f;

		GameObject controllerRoot = Root("Mng_Controller", typeof(Mng_Controller));
		Mng_Controller controller = controllerRoot.GetComponent<Mng_Controller>();
		controller.MaxCountOfDots = 10;
		controller.IntervalOfDottedLine = 20f;
		controller.PS_FullChargingPowerShot = new ParticleSystem[3];
		for (int i = 0; i < 3; i++) controller.PS_FullChargingPowerShot[i] = Child(controllerRoot, "PS_FullChargingPowerShot" + i, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		// the aim curve: the hero, the bend, the finger
		controller.Path = Child(controllerRoot, "Path", typeof(BezierSplineComponent)).GetComponent<BezierSplineComponent>();
		for (int i = 0; i < 3; i++) controller.Path.Spline.m_points.Add(new BezierSpline.ControlPoint());
		// the power shot: its three gauges and the button (a shake does the same)
		controller.UI_PowerShot = Child(controllerRoot, "UI_PowerShot");
		controller.Prg_PowerShot = new UIProgressBar[3];
		for (int i = 0; i < 3; i++) controller.Prg_PowerShot[i] = Child(controller.UI_PowerShot, "Prg_PowerShot" + i, typeof(UIProgressBar)).GetComponent<UIProgressBar>();
		Button(controller.UI_PowerShot, "Btn_PowerShot", controller, "Click_BtnPowerShot");
		// the bomb item button with its count
		GameObject bomb = Button(controllerRoot, "Btn_ItemBomb", controller, "Click_BtnItemBomb").gameObject;
		controller.Lbl_ItemCountBomb = Child(bomb, "Lbl_ItemCountBomb", typeof(SpriteText)).GetComponent<SpriteText>();

		GameObject scoreRoot = Root("Mng_Score", typeof(Mng_Score));
		Mng_Score score = scoreRoot.GetComponent<Mng_Score>();
		// the score on the top bar
		score.Lbl_Score = new[] { Child(scoreRoot, "Lbl_Score", typeof(SpriteText)).GetComponent<SpriteText>() };
		// the combo lights: a ring of lights, each on its own pivot
		score.GO_Lights = Child(scoreRoot, "GO_Lights");
		score.PS_Lights = new PackedSprite[4];
		for (int i = 0; i < score.PS_Lights.Length; i++)
			score.PS_Lights[i] = Child(Child(score.GO_Lights, "Pivot" + i), "PS_Light", typeof(PackedSprite)).GetComponent<PackedSprite>();
		// the ships to bring home (safe return stages), lost ones crossed out
		score.GO_UISafeReturn = Child(scoreRoot, "GO_UISafeReturn");
		score.GO_UISafeReturnLife = new GameObject[5];
		score.GO_UISafeReturnDie = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			score.GO_UISafeReturnLife[i] = Child(score.GO_UISafeReturn, "Life" + i);
			score.GO_UISafeReturnDie[i] = Child(score.GO_UISafeReturnLife[i], "Die");
		}
		// the effects, with the bomb item they pool
		Mng_Effect effect = Root("Mng_Effect", typeof(Mng_Effect)).GetComponent<Mng_Effect>();
		effect.Pf_ItemBomb = Resources.Load("Prefabs/40_Play/Items/Item_Bomb", typeof(Item_Bomb)) as Item_Bomb;
		Root("Mng_Audios", typeof(Mng_Audios));
		Root("Mng_AudioVoice", typeof(Mng_AudioVoice));
		Root("RenderingEffect", typeof(RenderingEffect));
		Root("Mng_Shaking", typeof(Mng_Shaking));
		// the in-game tutorial: its guide curve and its three practice apples (plain, yellow-charge, red-charge)
		Mng_Tutorial tutorial = Root("Mng_Tutorial", typeof(Mng_Tutorial)).GetComponent<Mng_Tutorial>();
		tutorial.Path = Child(tutorial.gameObject, "Path", typeof(BezierSplineComponent)).GetComponent<BezierSplineComponent>();
		for (int i = 0; i < 3; i++) tutorial.Path.Spline.m_points.Add(new BezierSpline.ControlPoint());
		tutorial.Pf_AppleTutorial = new Enemies_AppleTutorial[3];
		for (int i = 0; i < 3; i++)
			tutorial.Pf_AppleTutorial[i] = Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_TutorialApple" + i, typeof(Enemies_AppleTutorial)) as Enemies_AppleTutorial;
		Root("Mng_Dialogue", typeof(Mng_Dialogue));
		Root("Mng_BG", typeof(Mng_BG));
		Root("Mng_Upgrade", typeof(Mng_Upgrade));
		Root("BackButtonManager", typeof(BackButtonManager));
		// the dimming layer behind the popups and message boxes
		Root("Effect_Fade", typeof(UIButton), typeof(Effect_Fade));
	}
}
