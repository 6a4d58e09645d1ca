/*
 * Tracks one play session's score, combo chain, seed income and cubes, and keeps the labels,
 * progress bar and effects in step with them. Gameplay code adds points through the Add...Score
 * methods, which apply the current combo multiplier and then call Update_Score to refresh the
 * label and unlock the three score markers in order. Shot combos are tracked per ComboIndex in
 * saticomboList: CreateSATICombo opens or re-references an entry, AddSATICombo counts its hits,
 * and DestroySATICombo settles a bonus or resets the chain once every reference is released. Seeds
 * are paid toward a goal scaled by elapsed spawner time, with coroutines animating the shown
 * totals. InitScoreUI sets the limits that the markers and progress bar are measured against.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// 타이틀을 눌러 플레이를 한 게임에서만 사용할 수 있는 메니저입니다.
/// </summary>
public class Mng_Score : MonoBehaviour
{
	/// <summary>
	/// Cache for the instance getter: the first access searches the scene with FindObjectOfType and
	/// later accesses reuse the result; a null result is searched for again on the next access.
	/// </summary>
	private static Mng_Score s_Instance=null;
	
	public static Mng_Score instance {
		get {
			if (s_Instance==null) {
				s_Instance=FindObjectOfType(typeof(Mng_Score)) as Mng_Score;
			}
			return s_Instance;
		}
	}



	public SpriteText[]		Lbl_Score;
	public SpriteText		Lbl_Seeds;
	public SpriteText		Lbl_Cubes;

	public GameObject		GO_Combo;
	public SpriteText		Lbl_Combo;
	public Transform		Tf_HidePos;
	public Transform		Tf_ShowPos;

	public GameObject		GO_Lights;
	public PackedSprite[]	PS_Lights;
	public float			ShowPosYOfLight;

	public float			DestroyScore;		//처치한 적들이 준 점수
	public float			ComboScore;			//콤보 점수
	public float			ShakerScore;		//반격 점수
	public float			DangerScore;		//위급 점수
	public float			EtcScore;			//기타 점수

	/// <summary>
	/// Thresholds for the three score markers; InitScoreUI sets them and forces them to be
	/// nondecreasing, with ScoreLimit3 used as the full length of the progress bar.
	/// </summary>
	private float			ScoreLimit0;
	private float			ScoreLimit1;
	private float			ScoreLimit2;
	public float			ScoreLimit3;

	public UIProgressBar	Prg_Score;			//점수달성도표시그래프
	public Transform		Tf_PointLeft;
	public Transform		Tf_PointRight;

	public GameObject		GO_NonScoreLimitParent;
	public GameObject		GO_ScoreLimitParent;
	public GameObject 		GO_ScoreLimit0;
	public GameObject 		GO_ScoreLimit1;
	public GameObject 		GO_ScoreLimit2;
	public PackedSprite		PS_ScoreLimit0;
	public PackedSprite		PS_ScoreLimit1;
	public PackedSprite		PS_ScoreLimit2;

	/// <summary>
	/// Number of markers reached so far, 0 to 3; Update_Score only raises it and InitScoreUI sets
	/// it back to 0.
	/// </summary>
	public SInt				ScoreLevel=new SInt();

	public bool				OnFever;
	/// <summary>
	/// Seeds already handed out by GetLackingSpawnedSeed, compared against the time-scaled goal so
	/// each call returns only the shortfall.
	/// </summary>
	public int				SpawnedSeed;
	/// <summary>
	/// Shown seed amount, raised gradually by the fill coroutine; RenewSeedUI truncates it and adds
	/// the truncated GettingBonusSeed.
	/// </summary>
	public float			GettingSeed;
	public float			GettingBonusSeed;
	public float			GoldBonusRateEndGame;	//결과창 시 받을 보너스

	public int				Apple_JuiceCount;
	public int				AppleHard_JuiceCount;
	public int				Orange_JuiceCount;
	public int				Pineapple_JuiceCount;
	public int				Strawberry_JuiceCount;
	public int				Watermelon_JuiceCount;
	public int				Peach_JuiceCount;
	public int				Pear_JuiceCount;
	public int				Banana_JuiceCount;
	public int				Kiwano_JuiceCount;
	public int				StarFruit_JuiceCount;

	public GameObject		GO_Option;
	public GameObject		GO_UISafeReturn;
	public GameObject[]		GO_UISafeReturnLife;
	public GameObject[]		GO_UISafeReturnDie;
	public PackedSprite		PS_IconOption;
	public SpriteText		Lbl_Option;

	public SInt				BestCombo=new SInt();
	public SInt				BestComboInOneShot=new SInt();

	public int				ComboCount0;
	public int				ComboCount1;
	public int				ComboCount2;
	public int				ComboCount3;
	public int				ComboCount4;
	public int				ComboCount5;

	//PowerShot
	public int				CountPowerShot0;
	public int				CountPowerShot1;
	public int				CountPowerShot2;

	private Text_Score		TextDanger;
	private float			HideTimeTextDanger;

	/// <summary>
	/// Multiplier level of the current chain; 0 means no bonus, and any value above 0 drives the
	/// score multiplier, the looping sound and the rotating lights.
	/// </summary>
	private int				ComboLevel;
	private int				ComboIndex;
	public int				CurrentCombo;
	/// <summary>
	/// One entry per open shot combo, keyed by ComboIndex; an entry lives until its UICount falls
	/// to zero in DestroySATICombo.
	/// </summary>
	public List<SATICombo>	saticomboList=new List<SATICombo>();

	/// <summary>
	/// True while the combo label is shown or sliding in; it keeps RenewUISATICombo from restarting
	/// the slide and lets the delayed hide skip itself when a new chain has begun.
	/// </summary>
	private bool			OnComboUI;

	public AudioSource		AS_DoubleScoreLoop;

	private bool			OnSATI3PowerShot;
	public AudioSource		AS_GoldBonusRate;

	public SInt				defaultBestScore=new SInt();
	public PlayerRecord		records=new PlayerRecord();

	public SInt				GoalSeed=new SInt();
	public SInt				GoalBonusSeed=new SInt();
	public SInt				GoalBossSeed=new SInt();
	/// <summary>
	/// Seeds already committed to a fill coroutine; raised at once, while GettingSeed catches up
	/// over about a third of a second.
	/// </summary>
	public SInt				CalculatedSeed=new SInt();
	public SInt				CalculatedBonusSeed=new SInt();

	public List<CubeInfo>	listCube=new List<CubeInfo>();

	public SInt				CountIceEnemies=new SInt();
	public SInt				CountShaker=new SInt();
	public SInt				CountKillStarFruit=new SInt();
	public SInt				CountKillBoss=new SInt();

	public SInt				CountKillEnemies=new SInt();
	public SInt				CountFever=new SInt();
	public SInt				TotalShip=new SInt();
	public SInt				RemainShip=new SInt();

	//아이템3개 캡슐
	public List<ItemIn3Capsule>	listItemIn3Capsule=new List<ItemIn3Capsule>();

	//Danger
	public SInt				DangerCountTotal=new SInt();
	/// <summary>
	/// Count and summed value for the danger popup on screen now; both go back to 0 when
	/// HideDangerInCoroutine ends, while DangerCountTotal keeps the session total.
	/// </summary>
	private SInt			DangerCount=new SInt();
	private SInt			DangerValue=new SInt();

	private enum TypeOfScore
	{
		Destroy=0,
		ComboBonus=1,
		FeverBonus=2,
		Dangerous=3,
		Item=4
	}

    //Enter Game
    void Awake()
	{
		// Start each session with no cubes or capsule items, so the cube label shows the empty
		// list's count.
		listCube.Clear();
		listItemIn3Capsule.Clear();

		//AudioSource-DoubleScoreLoop
		AS_DoubleScoreLoop=gameObject.AddComponent("AudioSource") as AudioSource;
		// The loop sources are built here and not started (playOnAwake is false);
		// AddSATIComboScore, ResetCombo and RenewAS_DoubleScoreLoop drive this one,
		// PowerShotSATI3InCoroutine and RenewAS_GoldBonusRate the second. panLevel 0 keeps them
		// from being placed in 3D space.
		AS_DoubleScoreLoop.clip=Resources.Load("Sounds/40_Play/DoubleScoreLoop", typeof(AudioClip)) as AudioClip;
		AS_DoubleScoreLoop.panLevel=0;
		AS_DoubleScoreLoop.loop=true;
		AS_DoubleScoreLoop.volume=1f;
		AS_DoubleScoreLoop.playOnAwake=false;

		//AudioSource-AS_GoldBonusRate
		AS_GoldBonusRate=gameObject.AddComponent("AudioSource") as AudioSource;
		AS_GoldBonusRate.clip=Resources.Load("Sounds/40_Play/WaveSound/PowerShot3_Loop", typeof(AudioClip)) as AudioClip;
		AS_GoldBonusRate.panLevel=0;
		AS_GoldBonusRate.loop=true;
		AS_GoldBonusRate.volume=1f;
		AS_GoldBonusRate.playOnAwake=false;

		//ComboLights
		float tmpRotZ=360f/PS_Lights.Length;
		// Spreads the light pivots evenly around a full turn by rotating each light's parent, e.g.
		// 8 lights end up 45 degrees apart.
		for (int i=0; i<PS_Lights.Length; i++)
		{
			PS_Lights[i].transform.parent.transform.localEulerAngles=new Vector3(0, 0, i*tmpRotZ);
		}
		GO_Lights.SetActive(false);
		// Lights whose world y falls below this line are hidden while the ring spins; on a screen
		// 1000 pixels tall the line is at y = -600.
		ShowPosYOfLight=Screen.height*-0.6f;

		GO_Option.SetActive(false);
		GO_UISafeReturn.SetActive(false);
		
		//GO_Combo
		GO_Combo.transform.position=Tf_HidePos.position;

		//Screen
		Update_Score();

		// Draw the seed and cube labels from their starting values.
		RenewSeedUI();

		RenewCubeUI();
	}

	private void ShowComboLights()
	{
		// Returns early while the ring is already active, so a second show loop isn't started over
		// it.
		if ( GO_Lights.activeInHierarchy )
			return;
		StartCoroutine(ShowComboLightsInCoroutine());
	}

	private IEnumerator ShowComboLightsInCoroutine()
	{
		GO_Lights.SetActive(true);
		float		MinAlpha=0.1f;
		float		MaxAlpha=0.5f;
		Color		TmpColor=new Color(1f, 1f, 1f, 0f);
		float		SpeedAlpha=0.7f;
		int			Direction=1;

		while (true)
		{
			//TmpColor
			if ( Direction > 0 )
			{
				// Alpha starts at 0, climbs at 0.7 per second to 0.5, then swings between about
				// 0.1 and 0.5, reversing once it passes either bound.
				TmpColor.a+=Time.deltaTime*SpeedAlpha;

				if ( TmpColor.a >= MaxAlpha )
				{
					Direction=-1;
				}
			}
			else
			{
				TmpColor.a-=Time.deltaTime*SpeedAlpha;

				if ( TmpColor.a < MinAlpha )
				{
					Direction=1;
				}
			}

			//PS_Lights
			for (int i=0; i<PS_Lights.Length; i++)
			{
				// Visible lights take the shared alpha and hide once they rotate below
				// ShowPosYOfLight; hidden ones reappear once they rotate back above it.
				if ( !PS_Lights[i].IsHidden() )
				{
					PS_Lights[i].Color=TmpColor;

					if ( PS_Lights[i].transform.position.y < ShowPosYOfLight )
					{
						PS_Lights[i].Hide(true);
					}
				}
				else
				{
					if ( PS_Lights[i].transform.position.y > ShowPosYOfLight )
					{
						PS_Lights[i].Hide(false);
					}
				}
			}

			//회전
			GO_Lights.transform.Rotate(Vector3.forward*-15f*Time.deltaTime);

			// Exits after one last update once ComboLevel drops to 0; HideComboLights then fades
			// from whatever alpha was left.
			if ( ComboLevel <= 0 )
				break;

			yield return new WaitForFixedUpdate();
		}
	}

	private void HideComboLights()
	{
		if ( !GO_Lights.activeInHierarchy )
			return;
		StartCoroutine(HideComboLightsInCoroutine());
	}

	private IEnumerator HideComboLightsInCoroutine()
	{
		// Fades every light from the first light's current alpha at 1 per second, so from 0.5 it
		// takes half a second.
		Color		TmpColor=PS_Lights[0].Color;

		while (true)
		{
			TmpColor.a-=Time.deltaTime*1f;

			for (int i=0; i<PS_Lights.Length; i++)
			{
				PS_Lights[i].Color=TmpColor;
			}

			// Stops early if a new chain raises ComboLevel, and in that case leaves the ring
			// active instead of turning it off.
			if ( TmpColor.a <= 0 || ComboLevel > 0 )
				break;

			yield return new WaitForFixedUpdate();
		}

		if ( ComboLevel <= 0 )
			GO_Lights.SetActive(false);
	}

	void FixedUpdate()
	{
		// The progress bar is eased toward the score once per physics step.
		Update_Prg();
	}

	public float GetTotalScore()
	{
		float TmpScore=DestroyScore+ComboScore+ShakerScore+DangerScore+EtcScore;
		return TmpScore;
	}

	public int GetComboBonusScore(int TmpScore)
	{
		// At level 0 the score passes through unchanged; otherwise it is multiplied by the rate
		// looked up for ComboLevel and truncated toward zero, e.g. 150 at a rate of 1.5 gives 225
		// and 15 gives 22.
		if ( ComboLevel > 0 )
		{
			//:: Combo Bonus
			float	TmpRate=FrequencyFunction.GetValueInArray(ComboLevel, CVLevel.ComboBonusRateByLevel);
			TmpScore=(int)(TmpScore*TmpRate);
		}
		return TmpScore;
	}

	public void AddDestroyScore(int TmpScore, EnemiesType enemyType)
	{
		// Points are multiplied before they are stored, so a kill during a bonus chain counts for
		// more.
		TmpScore=GetComboBonusScore(TmpScore);
		DestroyScore+=TmpScore;

		// Each enemy type adds its configured juice amount to a fruit counter; boss and drop-ship
		// variants credit the fruit counter of the same fruit, and types not listed add no juice.
		switch ( enemyType )
		{
		case EnemiesType.Apple:			Apple_JuiceCount+=CVEnemies.Apple_JuiceCount;			break;
		case EnemiesType.Orange:		Orange_JuiceCount+=CVEnemies.Orange_JuiceCount;			break;
		case EnemiesType.Pineapple:		Pineapple_JuiceCount+=CVEnemies.Pineapple_JuiceCount;	break;
		case EnemiesType.Strawberry:	Strawberry_JuiceCount+=CVEnemies.Strawberry_JuiceCount;	break;

		case EnemiesType.Watermelon:	Watermelon_JuiceCount+=CVEnemies.Watermelon_JuiceCount;	break;
        case EnemiesType.Peach:			Peach_JuiceCount+=CVEnemies.Peach_JuiceCount;			break;
		case EnemiesType.Pear:			Pear_JuiceCount+=CVEnemies.Pear_JuiceCount;				break;
		case EnemiesType.Banana:		Banana_JuiceCount+=CVEnemies.Banana_JuiceCount;			break;
		case EnemiesType.Kiwano:		Kiwano_JuiceCount+=CVEnemies.Kiwano_JuiceCount;			break;

		case EnemiesType.AppleHard:		AppleHard_JuiceCount+=CVEnemies.AppleHard_JuiceCount;	break;
		case EnemiesType.StarFruit:		StarFruit_JuiceCount+=CVEnemies.StarFruit_JuiceCount;	break;

		case EnemiesType.BossApple:			Apple_JuiceCount+=CVEnemies.BossApple_JuiceCount;				break;
		case EnemiesType.BossOrange:		Orange_JuiceCount+=CVEnemies.BossOrange_JuiceCount;				break;
		case EnemiesType.BossPineapple:		Pineapple_JuiceCount+=CVEnemies.BossPineapple_JuiceCount;		break;
		case EnemiesType.BossStrawberry:	Strawberry_JuiceCount+=CVEnemies.BossStrawberry_JuiceCount;		break;
		case EnemiesType.BossWatermelon:	Watermelon_JuiceCount+=CVEnemies.BossWatermelon_JuiceCount;		break;
		case EnemiesType.BossAppleHard:		AppleHard_JuiceCount+=CVEnemies.BossAppleHard_JuiceCount;		break;
		case EnemiesType.BossPear:			Pear_JuiceCount+=CVEnemies.BossPear_JuiceCount;					break;

		case EnemiesType.DropShipApple:			Apple_JuiceCount+=CVEnemies.DropShipApple_JuiceCount;
												AppleHard_JuiceCount+=CVEnemies.BossAppleHard_JuiceCount;		break;
		case EnemiesType.DropShipOrange:		Orange_JuiceCount+=CVEnemies.DropShipOrange_JuiceCount;			break;
		case EnemiesType.DropShipPineapple:		Pineapple_JuiceCount+=CVEnemies.DropShipPineapple_JuiceCount;	break;
		case EnemiesType.DropShipStrawberry:	Strawberry_JuiceCount+=CVEnemies.DropShipStrawberry_JuiceCount;	break;
		case EnemiesType.DropShipWatermelon:	Watermelon_JuiceCount+=CVEnemies.DropShipWatermelon_JuiceCount;	break;
		}

		Update_Score();
	}

	private void AddComboScore(int TmpScore)
	{
		// Combo points go through the same multiplier as kill points.
		TmpScore=GetComboBonusScore(TmpScore);
		ComboScore+=TmpScore;
		Update_Score();
	}

	public void AddShakerScore(int TmpScore)
	{
		TmpScore=GetComboBonusScore(TmpScore);
		ShakerScore+=TmpScore;
		Update_Score();
	}

	//TmpValue 위급 보여주는 카운트 수
	public void AddDangerCount(Vector3 SpawnPos, int TmpValue)
	{
		// Danger events within one second of each other share one popup: each call adds to the
		// group, pushes the hide time to one second from now and updates the "+N" text, and only
		// the first call of a group spawns the popup and its hide coroutine.
		DangerCount.Add(1);
		DangerCountTotal.Add(1);
		DangerValue.Add(TmpValue);

		HideTimeTextDanger=Time.time+1f;

		if ( TextDanger == null )
		{
			TextDanger=Instantiate(Resources.Load("Prefabs/40_Play/Etc/Text_Combo", typeof(Text_Score)), SpawnPos, Quaternion.identity) as Text_Score;
			TextDanger.Show(CarrierType.ComboDanger);
			StartCoroutine(HideDangerInCoroutine());
		}

		TextDanger.SetData("+"+DangerCount.get().ToString());
	}

	private IEnumerator HideDangerInCoroutine()
	{
		// Polls until no AddDangerCount call has pushed the deadline forward, then hides the popup
		// with the group's summed value.
		while (true)
		{
			if ( HideTimeTextDanger <= Time.time )
				break;

			yield return new WaitForFixedUpdate();
		}

		if ( TextDanger != null )
		{
			TextDanger.Hide(CarrierType.ComboDanger, DangerValue.get());
		}
		// Clearing the reference and counters makes the next AddDangerCount start a fresh popup
		// and group.
		TextDanger=null;
		DangerCount.set(0);
		DangerValue.set(0);
	}

	public void AddDangerScore(int TmpScore)
	{
		TmpScore=GetComboBonusScore(TmpScore);
		DangerScore+=TmpScore;
		// Every danger bonus also fills the power shot by a fixed amount, and the hidden mission
		// gets the cumulative danger score, truncated.
		Mng_Controller.instance.AddPowerShotDeltaTime(CVSATI.PowerShot_FillAmountByDangerBonus);
		Mng_HiddenMissions.instance.IncreaseValue(HiddenMissionType.DangerScore, (int)DangerScore);
		Update_Score();
	}

	public void AddEtcScore(int TmpScore)
	{
		// Added as-is, with no combo multiplier.
		EtcScore+=TmpScore;
		Update_Score();
	}

	public void InitScoreUI(PlayType playType, int TmpScoreLimit0, int TmpScoreLimit1, int TmpScoreLimit2, int TmpScoreLimit3)
	{
		DestroyScore=0f;
		ComboScore=0f;
		ShakerScore=0f;
		DangerScore=0f;
		
		ScoreLevel.set(0);
		// Limits are clamped so each is at least the one before, e.g. 500, 300, 800, 0 become 500,
		// 500, 800, 800; all zeros leave ScoreLimit3 at 1 so the divisions below and in Update_Prg
		// never divide by zero.
		ScoreLimit0=TmpScoreLimit0;
		ScoreLimit1=TmpScoreLimit1;
		if ( ScoreLimit1 < ScoreLimit0 )
		{
			ScoreLimit1=ScoreLimit0;
		}
		ScoreLimit2=TmpScoreLimit2;
		if ( ScoreLimit2 < ScoreLimit1 )
		{
			ScoreLimit2=ScoreLimit1;
		}
		ScoreLimit3=TmpScoreLimit3;
		if ( ScoreLimit3 < ScoreLimit2 )
		{
			ScoreLimit3=ScoreLimit2;
		}
		if ( ScoreLimit3 == 0 )
		{
			ScoreLimit3=1;
		}

		float	TmpPos=0;
		
		// Each marker sits at its limit's share of ScoreLimit3 along the bar, e.g. 500 of 800
		// places it 0.625 of the way from left to right; the second and third are shifted 1 and 2
		// units along z so overlapping markers don't share a depth.
		TmpPos=((float)ScoreLimit0)/ScoreLimit3;
		GO_ScoreLimit0.transform.position=Vector3.Lerp(Tf_PointLeft.position, Tf_PointRight.position, TmpPos);
		TmpPos=((float)ScoreLimit1)/ScoreLimit3;
		GO_ScoreLimit1.transform.position=Vector3.Lerp(Tf_PointLeft.position, Tf_PointRight.position, TmpPos)-Vector3.forward;
		TmpPos=((float)ScoreLimit2)/ScoreLimit3;
		GO_ScoreLimit2.transform.position=Vector3.Lerp(Tf_PointLeft.position, Tf_PointRight.position, TmpPos)-Vector3.forward*2;

		// Frame 0 shows a marker as not reached; Update_Score switches it to frame 1 when its
		// limit is met.
		PS_ScoreLimit0.PlayAnim(0);
		PS_ScoreLimit1.PlayAnim(0);
		PS_ScoreLimit2.PlayAnim(0);

		// Survival and PetParty show the panel without markers; in every other mode the markers
		// are active, and only then does Update_Score check the limits.
		if ( playType == PlayType.Survival ||
			 playType == PlayType.PetParty )
		{
			GO_NonScoreLimitParent.SetActive(true);
			GO_ScoreLimitParent.SetActive(false);
		}
		else
		{
			GO_ScoreLimitParent.SetActive(true);
			GO_NonScoreLimitParent.SetActive(false);
		}

		Update_Score();
	}

	public void Update_Score()
	{
		float	TmpScore=GetTotalScore();

		// Only the first active label gets the text; the rest are left as they are.
		for (int i=0; i<Lbl_Score.Length; i++)
		{
			if ( Lbl_Score[i].gameObject.activeInHierarchy )
			{
				Lbl_Score[i].Text=TmpScore.ToString("N0");
				break;
			}
		}

		if ( GO_ScoreLimitParent.activeInHierarchy )
		{
			// The checks run in sequence inside one call, so a big jump can climb several levels
			// at once, e.g. limits 100, 200, 300 and a score of 250 move the level from 0 to 2
			// with two punch animations.
			if ( ScoreLevel.get() == 0 && TmpScore >= ScoreLimit0 )
			{
				ScoreLevel.Add(1);
				PS_ScoreLimit0.PlayAnim(1);
				iTween.PunchScale(PS_ScoreLimit0.gameObject, iTween.Hash("amount", Vector3.one*0.2f, "easeType", iTween.EaseType.easeOutElastic));
			}
			if ( ScoreLevel.get() == 1 && TmpScore >= ScoreLimit1 )
			{
				ScoreLevel.Add(1);
				PS_ScoreLimit1.PlayAnim(1);
				iTween.PunchScale(PS_ScoreLimit1.gameObject, iTween.Hash("amount", Vector3.one*0.2f, "easeType", iTween.EaseType.easeOutElastic));
			}
			if ( ScoreLevel.get() == 2 && TmpScore >= ScoreLimit2 )
			{
				ScoreLevel.Add(1);
				PS_ScoreLimit2.PlayAnim(1);
				iTween.PunchScale(PS_ScoreLimit2.gameObject, iTween.Hash("amount", Vector3.one*0.2f, "easeType", iTween.EaseType.easeOutElastic));
			}
		}

		// The running total is reported on every update, not only when it grows.
		Mng_HiddenMissions.instance.IncreaseValue(HiddenMissionType.BestScore, (int)TmpScore);
	}

	private void Update_Prg()
	{
		//Prg_Score
		if ( ScoreLimit3 > 0 && Prg_Score.gameObject.activeInHierarchy )
		{
			// Lerp with factor deltaTime*4 closes part of the gap each step, so the bar glides
			// toward score/ScoreLimit3 instead of jumping.
			float	TmpCenter=GetTotalScore()/ScoreLimit3;
			Prg_Score.Value=Mathf.Lerp(Prg_Score.Value, TmpCenter, Time.deltaTime*4f);
		}
	}

	public int GetComboIndex()
	{
		// Ids start at 1 and rise by one per call; nothing in this class resets the counter.
		ComboIndex++;
		return ComboIndex;
	}

	public void CreateSATICombo(int ComboIndex, bool IgnoreReset = false)
	{
		// A new id opens an entry; a repeated id only increments UICount, so every call must be
		// matched by one DestroySATICombo call before the entry settles.
		int			Index=-1;
		for (int i=0; i<saticomboList.Count; i++)
		{
			if ( saticomboList[i].ComboIndex == ComboIndex )
			{
				Index=i;
				break;
			}
		}
		if ( Index < 0 )
		{
			saticomboList.Add(new SATICombo(ComboIndex, IgnoreReset));
		}
		else
		{
			saticomboList[Index].UICount++;
		}
	}

	public void AddSATICombo(int ComboIndex, int TmpScore)
	{
		for (int i=0; i<saticomboList.Count; i++)
		{
			if ( saticomboList[i].ComboIndex == ComboIndex )
			{
				//Combo
				if ( saticomboList[i].ComboCount > 0 )
				{
					// The sound is picked before the hit is counted: the first hit (count 0) plays
					// nothing, the second plays clip 0, and the seventh and later all play clip 5.
					int		ComboSoundIndex=saticomboList[i].ComboCount-1;							//ComboCount가 1일 때 0
					if ( ComboSoundIndex >= 6 )
						ComboSoundIndex=5;
					Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Combo/"+ComboSoundIndex.ToString(), false);
				}
				// A hit with no score doesn't extend the chain; it marks the entry so that
				// releasing it never resets the combo.
				if ( TmpScore <= 0 )
				{
					saticomboList[i].IgnoreReset=true;
				}
				else
				{
					saticomboList[i].ComboCount++;
					saticomboList[i].AccumulatedScore+=TmpScore;
					// Every scoring hit adds exactly one to the running combo.
					AddSATIComboScore(1);
				}
				break;
			}
		}
	}

	private void AddSATIComboScore(int TmpCombo)
	{
		if ( TmpCombo <= 0 )
			return;

		CurrentCombo+=TmpCombo;
		if ( CurrentCombo > BestCombo.get() )
		{
			BestCombo.set(CurrentCombo);
			Mng_HiddenMissions.instance.IncreaseValue(HiddenMissionType.MaxCombo, BestCombo.get());
		}

		// Once the top level is reached the level search is skipped and only the label is
		// refreshed.
		if ( ComboLevel < CVLevel.ComboCountForLevel.Length-1 )
		{
			int			Index=0;
			// Finds the first threshold at or above CurrentCombo, e.g. thresholds 5, 10, 20 and a
			// combo of 10 stop at index 1; if no threshold is that high, Index stays 0.
			for (int i=0; i < CVLevel.ComboCountForLevel.Length; i++)
			{
				if ( CurrentCombo <= CVLevel.ComboCountForLevel[i] )
				{
					Index=i;
					break;
				}
			}

			int		GoalCombo=FrequencyFunction.GetValueInArray(Index, CVLevel.ComboCountForLevel);
			// The level moves only when the combo reaches the goal for that index: with the
			// thresholds above and GetValueInArray giving the entry at index 1, a combo of 10 sets
			// level 1 while a combo of 7 leaves the level unchanged.
			if ( CurrentCombo >= GoalCombo )
			{
				int		OldLevel=ComboLevel;
				ComboLevel=Index;

				//TextComboEffect 초기화
				Effect_ComboBonus[]		tmpTextComboEffect=FindObjectsOfType(typeof(Effect_ComboBonus)) as Effect_ComboBonus[];
				if ( tmpTextComboEffect != null )
				{
					for (int i=0; i < tmpTextComboEffect.Length; i++)
					{
						if ( tmpTextComboEffect[i] != null )
						{
							Destroy(tmpTextComboEffect[i].gameObject);
						}
					}
				}

				Effect_ComboBonus		ItemGoldBonusRate=Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_ComboBonus", typeof(Effect_ComboBonus)), Vector3.zero, Quaternion.identity) as Effect_ComboBonus;
				if ( ItemGoldBonusRate != null )
				{
					ItemGoldBonusRate.PlayComboBonusAnim(OldLevel);
				}
				Mng_Audios.instance.OneShotAudio("Sounds/40_Play/DoubleScoreStart", false);

				//Show 효과
				if ( OldLevel == 0 )
				{
					if ( Setting.isSound )
						AS_DoubleScoreLoop.Play();
					ShowComboLights();
				}
			}
		}

		RenewUISATICombo();
	}

	public void RenewAS_DoubleScoreLoop()
	{
		// Brings the loop in line with Setting.isSound: during a bonus it pauses when sound is off
		// and resumes when it comes back on, and with no bonus it stops.
		if ( ComboLevel > 0 )
		{
			if ( Setting.isSound )
			{
				if ( AS_DoubleScoreLoop.clip != null && !AS_DoubleScoreLoop.isPlaying )
				{
					AS_DoubleScoreLoop.Play();
				}
			}
			else
			{
				if ( AS_DoubleScoreLoop.clip != null && AS_DoubleScoreLoop.isPlaying )
				{
					AS_DoubleScoreLoop.Pause();
				}
			}
		}
		else
		{
			if ( AS_DoubleScoreLoop.clip != null && AS_DoubleScoreLoop.isPlaying )
			{
				AS_DoubleScoreLoop.Stop();
			}
		}
	}

	public void RenewUISATICombo()
	{
		Color		TmpColor=Color.white;

		// The band is picked by comparing CurrentCombo with three ascending limits; components are
		// written on a 0–255 scale and r, g, b are then divided by 255.
		if 		( CurrentCombo < CVLevel.ComboCountColorLimit[0] )
			TmpColor=new Color(240f, 255f, 2f, 255f);
		else if ( CurrentCombo < CVLevel.ComboCountColorLimit[1] )
			TmpColor=new Color(32f, 252f, 255f, 255f);
		else if ( CurrentCombo < CVLevel.ComboCountColorLimit[2] )
			TmpColor=new Color(253f, 107f, 88f, 255f);
		else
			TmpColor=new Color(214f, 135f, 255f, 255f);

		//255->1
		TmpColor.r=TmpColor.r/255f;
		TmpColor.g=TmpColor.g/255f;
		TmpColor.b=TmpColor.b/255f;

		Lbl_Combo.Color=TmpColor;

		Lbl_Combo.Text=CurrentCombo.ToString();

		// The label slides in only when hidden, so repeated refreshes during a chain just update
		// color and number.
		if ( OnComboUI == false )
		{
			OnComboUI=true;
			iTween.MoveTo(GO_Combo, iTween.Hash("position", Tf_ShowPos.position, "easeType", iTween.EaseType.easeInOutBack, "time", 0.35f));
		}
	}

	public void DestroySATICombo(int ComboIndex)
	{
		for (int i=0; i<saticomboList.Count; i++)
		{
			if ( saticomboList[i].ComboIndex == ComboIndex )
			{
				// Each release removes one reference; the entry is settled only when the last
				// reference goes.
				saticomboList[i].UICount--;
				if ( saticomboList[i].UICount <= 0 )
				{
					bool	IgnoreReset=saticomboList[i].IgnoreReset;
					int		AccumulatedScore=saticomboList[i].AccumulatedScore;

					//GroupComboScore
					int		ComboLevel=-1;
					// The ascending scan keeps the last limit met and stops at the first one
					// missed: with limits 100, 300, 600, an accumulated 350 gives level 1, and
					// anything under 100 leaves -1, meaning no bonus.
					for (int j=0; j < CVLevel.ComboBonusScoreLimit.Length; j++)
					{
						if ( AccumulatedScore >= CVLevel.ComboBonusScoreLimit[j] )
						{
							ComboLevel=j;
						}
						else
						{
							break;
						}
					}
					// The entry is removed before the bonus is paid, so the id can't be found
					// again afterwards.
					saticomboList.RemoveAt(i);

					//Bonus
					if ( ComboLevel >= 0 )
					{
						// The flat bonus skips the multiplier; the power-shot table is indexed
						// directly by level, so it needs an entry for every level the score table
						// can reach.
						ComboScore+=FrequencyFunction.GetValueInArray(ComboLevel, CVLevel.ComboBonusScore);
						Update_Score();
						Mng_Controller.instance.AddPowerShotDeltaTime(CVSATI.PowerShot_FillAmountByComboBonus[ComboLevel]);

						//TextComboEffect 초기화
						TextCombo[]		tmpTextComboEffect=FindObjectsOfType(typeof(TextCombo)) as TextCombo[];
						if ( tmpTextComboEffect != null )
						{
							for (int k=0; k < tmpTextComboEffect.Length; k++)
							{
								if ( tmpTextComboEffect[k] != null )
								{
									Destroy(tmpTextComboEffect[k].gameObject);
								}
							}
						}

						TextCombo	TCombo=Instantiate(Resources.Load("Prefabs/40_Play/Text/TextCombo", typeof(TextCombo)), Vector3.zero, Quaternion.identity) as TextCombo;
						if (TCombo != null)
						{
							TCombo.Init(ComboLevel);
						}

						//Bonus Count
						switch (ComboLevel)
						{
						case 0:		ComboCount0++;	break;
						case 1:		ComboCount1++;	break;
						case 2:		ComboCount2++;	break;
						case 3:		ComboCount3++;	break;
						case 4:		ComboCount4++;	break;
						case 5:		ComboCount5++;	break;
						}
					}
					else if ( IgnoreReset == false)
					{
						if ( AccumulatedScore <= 0 )
						{
							ResetCombo();
						}
					}
				}
				break;
			}
		}
	}

	public void ResetCombo()
	{
		// The running count resets every time, but the sound, lights and end sound change only if
		// a bonus level was active.
		CurrentCombo=0;
		if ( ComboLevel > 0 )
		{
			ComboLevel=0;
			AS_DoubleScoreLoop.Stop();
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/DoubleScoreEnd", false);
			HideComboLights();
		}
		if ( OnComboUI )
		{
			OnComboUI=false;
			// Hiding is delayed so a quick new chain can keep the label on screen.
			StartCoroutine(HideComboUIInCoroutine());
		}
	}

	private IEnumerator HideComboUIInCoroutine()
	{
		// After a one-second wait the slide-out runs only if no new chain has reopened the label
		// in the meantime.
		yield return new WaitForSeconds(1f);

		if ( OnComboUI == false )
		{
			iTween.MoveTo(GO_Combo, iTween.Hash("position", Tf_HidePos.position, "easeType", iTween.EaseType.easeOutBack, "time", 0.35f));
		}
	}

	public void PunchLblScore(float amount)
	{
		for (int i=0; i<Lbl_Score.Length; i++)
		{
			// Only the first active score label is punched.
			if ( Lbl_Score[i].gameObject.activeInHierarchy )
			{
				iTween.PunchScale(Lbl_Score[i].gameObject, iTween.Hash("amount", Vector3.one*amount, "easeType", iTween.EaseType.linear));
				break;
			}
		}
	}

	public void LightLblScore(CarrierType carrierType)
	{
		// The lights spawn one unit behind the first active score label in z; if no label is
		// active they spawn at the origin.
		Vector3		SpawnPos=Vector3.zero;
		for (int i=0; i<Lbl_Score.Length; i++)
		{
			if ( Lbl_Score[i].gameObject.activeInHierarchy )
			{
				SpawnPos=Lbl_Score[i].transform.position+new Vector3(0, 0, 1f);
				break;
			}
		}

		ScoreLights		TmpScoreLights=Instantiate(Resources.Load("Prefabs/40_Play/Etc/ScoreLights", typeof(ScoreLights)), SpawnPos, Quaternion.identity) as ScoreLights;
		if ( TmpScoreLights != null )
		{
			TmpScoreLights.Init(carrierType);
		}
	}

	//;; SetBestComboInOneShot
	public void SetBestComboInOneShot(int ComboInOneShot)
	{
		// Keeps the largest value seen this session.
		if ( ComboInOneShot > BestComboInOneShot.get() )
		{
			BestComboInOneShot.set(ComboInOneShot);
		}
	}

	public int GetLackingSpawnedSeed()
	{
		int		TmpSeed=0;

		if ( Mng_Timer.OnStopSpawner == false )
		{
			// While the spawner runs, the target is the goal times the share of the wave elapsed,
			// e.g. goal 1000, 30 of 120 seconds gives 250; with 200 already spawned the call
			// returns 50. After the spawner stops, StopSpawnerTime freezes the target.
			TmpSeed=(int)((float)GetGoalSeed()*(Mng_Timer.SpawnerTime/Mng_Timer.WaveEndTime))-SpawnedSeed;
		}
		else
		{
			TmpSeed=(int)((float)GetGoalSeed()*(Spawner_Enemies.instance.StopSpawnerTime/Mng_Timer.WaveEndTime))-SpawnedSeed;
		}
		// A negative result lowers SpawnedSeed too, so SpawnedSeed always ends up equal to the
		// target.
		SpawnedSeed+=TmpSeed;
		return TmpSeed;
	}

	public void CheckLackingSeed()
	{
		// Only a positive shortfall is committed and animated; if committed seeds are already at
		// or past the target, nothing happens.
		int		TmpSeed=GetLackingCalculatedSeed();
		if (  TmpSeed > 0 )
		{
			CalculatedSeed.Add(TmpSeed);
			StartCoroutine(IncreaseGettingSeedInCoroutine(TmpSeed));
		}
		if (  GoalBonusSeed.get() > 0 )
		{
			// Bonus seeds are not time-scaled: the whole difference between the bonus goal and
			// what was committed is paid at once.
			TmpSeed=GoalBonusSeed.get()-CalculatedBonusSeed.get();
			if ( TmpSeed > 0 )
			{
				//CalculatedBonusSeed=0; 이렇게 하면 중복으로 더함
				CalculatedBonusSeed.Add(TmpSeed);
				StartCoroutine(IncreaseGettingBonusSeedInCoroutine(TmpSeed));
			}
		}
	}

	public int GetLackingCalculatedSeed()
	{
		if ( Mng_Timer.OnStopSpawner == false )
		{
			// Uses the same target as GetLackingSpawnedSeed but measures it against CalculatedSeed
			// and changes no state.
			return (int)((float)GetGoalSeed()*(Mng_Timer.SpawnerTime/Mng_Timer.WaveEndTime))-CalculatedSeed.get();
		}
		else
		{
			return (int)((float)GetGoalSeed()*(Spawner_Enemies.instance.StopSpawnerTime/Mng_Timer.WaveEndTime))-CalculatedSeed.get();
		}
	}

	private IEnumerator IncreaseGettingSeedInCoroutine(int LackingSeed)
	{
		float			TmpGettingSeed=0;
		// Speed is set so the shortfall fills in about 0.33 seconds, e.g. 66 seeds go in at 200
		// per second; the last frame can pass LackingSeed by up to one frame's worth because seeds
		// are added before the check.
		float			Speed=(LackingSeed/0.33f);

		while (true)
		{
			TmpGettingSeed+=Speed*Time.deltaTime;

			AddSeed(Speed*Time.deltaTime);

			//정확한 시드만큼 채움
			if ( TmpGettingSeed >= LackingSeed || GettingSeed >= GetGoalSeed() )
				break;

			yield return new WaitForEndOfFrame();
		}

		//정확한 시드만큼 채움
		RenewSeedUI();
	}

	private		int		GetGoalSeed()
	{
		// The base goal is raised by the ability bonus rate and truncated, e.g. 1000 with a rate
		// of 0.2 gives 1200.
		return (int)(GoalSeed.get()*(1f+Spawner_Enemies.instance.BonusGoldRateByAbilities));
	}

	public void AddSeed(float TmpSpeed)
	{
		GettingSeed+=TmpSpeed;
		RenewSeedUI();
	}

	public void AddGoalBonusSeed(int TmpSeed)
	{
		GoalBonusSeed.Add(TmpSeed);
	}

	private IEnumerator IncreaseGettingBonusSeedInCoroutine(int LackingSeed)
	{
		float			TmpGettingSeed=0;
		float			Speed=(LackingSeed/0.33f);

		while (true)
		{
			TmpGettingSeed+=Speed*Time.deltaTime;
			// Bonus seeds are added directly without refreshing the label each frame; the label
			// catches up when the loop ends.
			GettingBonusSeed+=Speed*Time.deltaTime;

			//정확한 시드만큼 채움
			if ( TmpGettingSeed >= LackingSeed || GettingBonusSeed >= GoalBonusSeed.get() )
				break;

			yield return new WaitForEndOfFrame();
		}

		//정확한 시드만큼 채움
		RenewSeedUI();
	}

	public void PowerShotSATI3(int DefaultPowerShotState, float TmpBonusGoldValue, float TmpPlayTime)
	{
		// A zero or negative duration is ignored, which also keeps the per-second rate below from
		// dividing by zero.
		if ( TmpPlayTime <= 0 )
			return;

		StartCoroutine(PowerShotSATI3InCoroutine(DefaultPowerShotState, TmpBonusGoldValue, TmpPlayTime));
	}

	private IEnumerator PowerShotSATI3InCoroutine(int DefaultPowerShotState, float TmpBonusGoldValue, float TmpPlayTime)
	{
		OnSATI3PowerShot=true;

		//Effect
		PowerShot_SATI3_Effect		tmpParticle=Instantiate(Resources.Load("Prefabs/40_Play/PowerShot/3_Effect", typeof(PowerShot_SATI3_Effect)), new Vector3(0, Screen.height*0.6f, 200), Quaternion.identity) as PowerShot_SATI3_Effect;

		//Sound
		if ( Setting.isSound )
			AS_GoldBonusRate.Play();

		// The end time is measured on Mng_Timer.PlayTime, not on frame time.
		float		FinishTime=Mng_Timer.PlayTime+TmpPlayTime;

		float		DeltaTimeAddGold=0;
		float		DeltaGoldValue=TmpBonusGoldValue/TmpPlayTime;

		float		IntervalTimeOfAddGold=0;
		// A floor of 1 per second guarantees the interval search below finds an interval and ends.
		if ( DeltaGoldValue <= 0 )
			DeltaGoldValue=1;

		int			LoopCount=0;
		while (true)
		{
			// Picks the smallest multiple of 0.25 seconds that pays at least one whole seed, e.g.
			// 10 bonus over 20 seconds is 0.5 per second, so 0.25 through 1.75 give 0 and 2.0
			// gives 1, paying one seed every 2 seconds; at 10 per second the first try of 0.25
			// pays 2 per tick.
			float		TmpIntervalTimeOfAddGold=0.25f*(1+LoopCount);
			if ( (int)(DeltaGoldValue*TmpIntervalTimeOfAddGold) >= 1 )
			{
				IntervalTimeOfAddGold=TmpIntervalTimeOfAddGold;
				break;
			}
			LoopCount++;
		}

		float		DeltaTimeSpawnGold=0;
		while (true)
		{
			//AddGold
			DeltaTimeAddGold+=Time.deltaTime;
			if ( DeltaTimeAddGold >= IntervalTimeOfAddGold )
			{
				DeltaTimeAddGold=0;
				// Each tick only raises the bonus goal; CheckLackingSeed later moves the
				// difference into the shown bonus seeds.
				AddGoalBonusSeed((int)(DeltaGoldValue*IntervalTimeOfAddGold));
			}

			//SpawnEffect
			DeltaTimeSpawnGold+=Time.deltaTime;
			// Visual seeds fall roughly every 0.05 seconds; only power-shot states 0 to 2 pick a
			// seed type, and any other state spawns none.
			if ( DeltaTimeSpawnGold > 0.05f )		//0.05
			{
				DeltaTimeSpawnGold=0;

				//Seed 뿌림
				Vector3		SpawnPos=Spawner_Enemies.instance.GetRandomSpawnPosAtTop();
				switch ( DefaultPowerShotState )
				{
				case 0:	Spawner_Enemies.instance.SpawnSeed(EatingItemType.Seed0, SpawnPos);	break;
				case 1:	Spawner_Enemies.instance.SpawnSeed(EatingItemType.Seed1, SpawnPos);	break;
				case 2:	Spawner_Enemies.instance.SpawnSeed(EatingItemType.Seed2, SpawnPos);	break;
				}
			}

			// The effect ends at the finish time or as soon as the game leaves the Play state.
			if ( Mng_Timer.PlayTime >= FinishTime || GameManager.gameState != GameState.Play )
				break;

			yield return new WaitForFixedUpdate();
		}

		if ( AS_GoldBonusRate != null )
		{
			AS_GoldBonusRate.Stop();
		}

		if ( tmpParticle != null )
		{
			tmpParticle.Die();
		}

		OnSATI3PowerShot=false;
	}

	public void RenewAS_GoldBonusRate()
	{
		// Same rule as RenewAS_DoubleScoreLoop, keyed on whether the gold bonus power shot is
		// running.
		if ( OnSATI3PowerShot )
		{
			if ( Setting.isSound )
			{
				if ( AS_GoldBonusRate.clip != null && !AS_GoldBonusRate.isPlaying )
				{
					AS_GoldBonusRate.Play();
				}
			}
			else
			{
				if ( AS_GoldBonusRate.clip != null && AS_GoldBonusRate.isPlaying )
				{
					AS_GoldBonusRate.Pause();
				}
			}
		}
		else
		{
			if ( AS_GoldBonusRate.clip != null && AS_GoldBonusRate.isPlaying )
			{
				AS_GoldBonusRate.Stop();
			}
		}
	}

	public void RenewSeedUI()
	{
		// Each total is truncated before the sum, e.g. 10.7 and 5.6 show as 15.
		Lbl_Seeds.Text=(((int)GettingSeed)+((int)GettingBonusSeed)).ToString("N0");
	}

	public void AddShipScore(int TmpScore, Vector3 SpawnPos)
	{
		StartCoroutine(AddShipScoreInCoroutine(TmpScore, SpawnPos));
	}

	private IEnumerator AddShipScoreInCoroutine(int TmpScore, Vector3 SpawnPos)
	{
		// z is flattened to 0 so the popup sits on the UI plane; it shows "+1" and after one
		// second Hide receives the actual score.
		SpawnPos.z=0;
		Text_Score	textScore=Instantiate(Resources.Load("Prefabs/40_Play/Etc/Text_Combo", typeof(Text_Score)), SpawnPos, Quaternion.identity) as Text_Score;
		textScore.Show(CarrierType.ScoreRemainShip);
		textScore.SetData("+1");
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ScoreUp", true);
		yield return new WaitForSeconds(1f);
		textScore.Hide(CarrierType.ScoreRemainShip, TmpScore);
	}

	public void AddCube(int CubeIndex, CubeOpenOrder cubeOrder = CubeOpenOrder.First, string keyValue = "")
	{
		CubeInfo	tmpCubeInfo=new CubeInfo(CubeIndex, cubeOrder);
		tmpCubeInfo.keyValue=keyValue;
		// The key string is stored with the cube, and each pickup adds one to the count on the
		// label.
		listCube.Add(tmpCubeInfo);
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/EatItem", false);
		RenewCubeUI();
	}

	public void RenewCubeUI()
	{
		Lbl_Cubes.Text=listCube.Count.ToString();
	}

	public void InitOptionUI()
	{
		GO_Option.SetActive(false);
		GO_UISafeReturn.SetActive(false);
		// LimitedChance and RunAndRun slide the option panel in from local x = -150 to where it
		// was placed, over one second; SafeReturn shows the ship panel instead.
		if ( Mng_Wave.playType == PlayType.LimitedChance || Mng_Wave.playType == PlayType.RunAndRun ) 
		{
			// The placed position is captured before the panel is moved off to the left.
			Vector3		DestinationPos=GO_Option.transform.position;
			GO_Option.transform.localPosition=new Vector3(-150, GO_Option.transform.localPosition.y, GO_Option.transform.localPosition.z);
			iTween.MoveTo(GO_Option, iTween.Hash("position", DestinationPos, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
			GO_Option.SetActive(true);
			switch (Mng_Wave.playType)
			{
			case PlayType.LimitedChance:	PS_IconOption.PlayAnim(0);	break;
			case PlayType.SafeReturn:		PS_IconOption.PlayAnim(1);	break;
			case PlayType.RunAndRun:		PS_IconOption.PlayAnim(2);	break;
			}
		}
		else if ( Mng_Wave.playType == PlayType.SafeReturn )
		{
			GO_UISafeReturn.SetActive(true);
			RenewUISafeReturn();
		}
	}

	public void RenewUISafeReturn()
	{
		// All life icons are turned off, then the first TotalShip are turned on, with a die marker
		// on each index at or above RemainShip, e.g. 3 total and 1 remaining shows one live ship
		// and two dead; both arrays need at least TotalShip entries.
		for (int i=0; i<GO_UISafeReturnLife.Length; i++)
		{
			GO_UISafeReturnLife[i].SetActive(false);
		}
		for (int i=0; i<TotalShip.get(); i++)
		{
			GO_UISafeReturnLife[i].SetActive(true);

			if ( i < RemainShip.get() )
				GO_UISafeReturnDie[i].SetActive(false);
			else
				GO_UISafeReturnDie[i].SetActive(true);
		}
	}

	public void SetOptionValue(string TmpString)
	{
		Lbl_Option.Text=TmpString;
	}

	public void CreateScoreEffect(CarrierType carrierType, int carrierValue, GameObject TmpGO, PackedSprite PS, SpriteText Lbl)
	{
		// Spawns a CarrierEffect at the origin and hands it every argument unchanged.
		CarrierEffect		CE=Instantiate(Resources.Load("Prefabs/40_Play/Etc/CarrierEffect", typeof(CarrierEffect)), Vector3.zero, Quaternion.identity) as CarrierEffect;
		if ( CE != null )
		{
			CE.Init(carrierType, carrierValue, TmpGO, PS, Lbl);
		}
	}

	public void FinishComboScore()
	{
		// Runs backward because DestroySATICombo removes entries; calling it UICount times forces
		// each entry to settle, paying its bonus or resetting the combo.
		for (int i=saticomboList.Count-1; i>=0; i--)
		{
			int		UICount=saticomboList[i].UICount;
			for (int j=0; j<UICount; j++)
			{
				DestroySATICombo(saticomboList[i].ComboIndex);
			}
		}
	}

	public void Log(string strTitle, string strValue)
	{
	}
}
