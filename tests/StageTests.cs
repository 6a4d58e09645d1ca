// Playing a stage (scene 3): the loading scene's hand-over, waves, shots, power shot, pets, items, the earth,
// the result, revival, pause and the first stage's tutorial, with touches and shakes from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xunit;

public class StageTests : IDisposable
{
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	static object Get(object target, string member)
	{
		Type t = target as Type ?? target.GetType();
		object on = target is Type ? null : target;
		PropertyInfo p = t.GetProperty(member, All);
		return p != null ? p.GetValue(on) : t.GetField(member, All).GetValue(on);
	}

	static void SetStatic(GameSession game, string type, string member, object value)
	{
		game.Game.GetType(type, true).GetField(member, All).SetValue(null, value);
	}

	static object CallStatic(GameSession game, string type, string method, params object[] args)
	{
		return game.Game.GetType(type, true).GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length
			&& m.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(a => a.GetType()))).Invoke(null, args);
	}

	// SInt members of the save: GameData.<part>.<field>
	static int Saved(GameSession game, string part, string field)
	{
		return (int)GameSession.Call(Get(game.Static("GameData", part), field), "get");
	}

	static void Save(GameSession game, string part, string field, int value)
	{
		GameSession.Call(Get(game.Static("GameData", part), field), "set", value);
	}

	static int Level(GameSession game)
	{
		return (int)game.Static("UnityEngine.Application", "loadedLevel");
	}

	static string State(GameSession game)
	{
		return game.Static("GameManager", "gameState").ToString();
	}

	static float Health(GameSession game)
	{
		return (float)Get(game.Find("Mng_Earth"), "CurrentHealth");
	}

	// The enemies on the screen: position and life.
	static List<object> Enemies(GameSession game)
	{
		Type engineObject = game.Game.GetType("UnityEngine.Object", true);
		Array found = (Array)engineObject.GetMethod("FindObjectsOfType", new[] { typeof(Type) }).Invoke(null, new object[] { game.Game.GetType("EnemiesBaseAI", true) });
		return found.Cast<object>().Where(e => !(bool)Get(e, "Dead")).ToList();
	}

	static float X(object component) { return (float)Get(Get(Get(component, "transform"), "position"), "x"); }
	static float Y(object component) { return (float)Get(Get(Get(component, "transform"), "position"), "y"); }

	// Runs frames until the condition holds (or the frames are up).
	static bool Until(GameSession game, Func<bool> done, int frames)
	{
		for (int i = 0; i < frames; i += 5)
		{
			if (done()) return true;
			game.Run("frames 5");
		}
		return done();
	}

	// A fresh player who has played before (no forced first stage) goes to the lobby, then starts the stage the
	// way the Ready box's start does (MB_Ready_Start: the stage in PlayerPrefs, NextSceneFlag 0, the loading scene).
	static GameSession Stage(int stage, Action<GameSession> before = null, int episode = 0)
	{
		GameSession game = new GameSession();
		CallStatic(game, "UnityEngine.PlayerPrefs", "SetInt", "FirstForceGameStart", 1);
		game.Run("key Space");
		Assert.True(Until(game, () => Level(game) == 2, 1500));
		game.Run("frames 10");
		if (before != null) before(game);
		CallStatic(game, "UnityEngine.PlayerPrefs", "SetInt", "currentMissionLevel", 0);
		CallStatic(game, "UnityEngine.PlayerPrefs", "SetInt", "currentEpisode", episode);
		CallStatic(game, "UnityEngine.PlayerPrefs", "SetInt", "currentStage", stage);
		SetStatic(game, "Setting", "NextSceneFlag", 0);
		CallStatic(game, "UnityEngine.Application", "LoadLevel", 4);
		Assert.True(Until(game, () => Level(game) == 3 && game.Find("Mng_Loading") == null, 600));
		return game;
	}

	// The player aims at the lowest enemy (the line from the hero through it, to the top of the screen), holds the
	// finger down for the given frames (the charge) and lets go.
	static bool Shoot(GameSession game, int hold = 0)
	{
		object target = Enemies(game).Where(e => Y(e) < 540f).OrderBy(Y).FirstOrDefault();
		if (target == null) return false;
		float reach = (568f + 290f) / (Y(target) + 290f);
		float x = Math.Max(1f, Math.Min(639f, X(target) * reach + 320f));
		game.Run("touch " + x.ToString(CultureInfo.InvariantCulture) + " 700", "frames " + hold, "release", "frames 10");
		return true;
	}

	// A dialogue page, or the tutorial's pointer, waits for a touch.
	static bool WaitsForATouch(GameSession game)
	{
		object dialogue = game.Find("Popup_Dialogue");
		if (dialogue != null && !(bool)Get(dialogue, "Finished")) return true;
		object tutorial = game.Find("Mng_Tutorial");
		return tutorial != null && (bool)Get(Get(tutorial, "Emphasis_Block"), "activeInHierarchy");
	}

	// Plays on as a player does: turns the pages, shoots whatever comes, waits otherwise, until the result shows.
	static void PlayToTheEnd(GameSession game, int rounds, Action<string> watch = null, int hold = 0)
	{
		for (int i = 0; i < rounds && game.Find("Popup_Result") == null; i++)
		{
			if (watch != null) watch(game.Run("dump"));
			if (WaitsForATouch(game)) game.Run("touch 320 300", "release", "frames 10");
			else if (!Shoot(game, hold)) game.Run("frames 10");
		}
	}

	[Fact]
	public void AStageRunsItsDialogueThenTheWavesOfItsSheet()
	{
		using (GameSession game = Stage(7))
		{
			// the stage's dialogue (stage 8 of the first episode), play waits for it
			game.Run("frames 30");
			string screen = game.Run("dump Popup_Dialogue(Clone)");
			Assert.Contains("Lbl_Message: SpriteText \"The fruits are coming from both sides!\"", screen);
			Assert.Equal("GameOver", State(game));
			Assert.Empty(Enemies(game));
			// a touch turns the page; it fires no shot while play waits
			Assert.Contains("\"Watch left and right. Don't let them close in!\"", game.Run("touch 320 300", "release", "frames 10", "dump Popup_Dialogue(Clone)"));
			Assert.DoesNotContain("SoundWave(Clone)", game.Run("dump"));

			// the last page starts the game; the sheet's waves come out over time
			game.Run("touch 320 300", "release", "frames 10");
			Assert.Equal("Play", State(game));
			Assert.Contains("no active object", game.Run("dump Popup_Dialogue(Clone)"));
			game.Run("frames 90");
			int first = Enemies(game).Count;
			Assert.InRange(first, 1, 100);
			game.Run("frames 240");
			Assert.True((int)game.Static("Mng_Wave", "CountOfEnemies") > first);
			Assert.Contains("AI_Apple0(Clone): Enemies_Apple", game.Run("dump"));
		}
	}

	[Fact]
	public void ATouchFiresTheShotThatHurtsKillsAndScores()
	{
		using (GameSession game = Stage(1))
		{
			Assert.True(Until(game, () => Enemies(game).Any(e => Y(e) < 500f), 300));
			object apple = Enemies(game).Single();
			float life = (float)Get(apple, "Life");
			Assert.True(Shoot(game));
			Assert.Contains("SoundWave(Clone): SoundWaveController", game.Run("dump"));
			Assert.True(Until(game, () => (float)Get(apple, "Life") < life, 60));
			Assert.Contains("Lbl_Score: SpriteText \"0\"", game.Run("dump Mng_Score"));

			// hit again until it dies: score, gold (the seeds it drops) and the combo count
			Assert.True(Until(game, () => (bool)Get(apple, "Dead") || !Shoot(game), 300));
			game.Run("frames 60");
			string screen = game.Run("dump Mng_Score");
			Assert.DoesNotContain("Lbl_Score: SpriteText \"0\"", screen);
			Assert.DoesNotContain("Lbl_Seeds: SpriteText \"0\"", screen);
			Assert.DoesNotContain("Lbl_Combo: SpriteText \"\"", screen);
			Assert.True((int)GameSession.Call(Get(game.Find("Mng_Score"), "CountKillEnemies"), "get") >= 1);
		}
	}

	static object Record(GameSession game, int stage)
	{
		return CallStatic(game, "StageManager", "GetStageRecord", 0, 0, stage);
	}

	[Fact]
	public void EnemiesReachingTheEarthLowerItsHealthUntilTheStageIsLost()
	{
		using (GameSession game = Stage(1))
		{
			Assert.Equal(1f, Health(game));
			Assert.True(Until(game, () => Health(game) < 1f, 600));
			Assert.Contains("TextDamage(Clone): TextDamage", game.Run("dump"));
			Assert.Equal("Play", State(game));

			// no revive item and no video to watch: the fallen earth ends the stage
			Assert.True(Until(game, () => game.Find("Popup_Result") != null, 1200));
			Assert.True(Health(game) <= 0f);
			Assert.Equal("GameOver", State(game));
			string screen = game.Run("frames 30", "dump Popup_Result(Clone)");
			Assert.Contains("GO_ResultFail:", screen);
			Assert.DoesNotContain("GO_ResultClear:", screen);
			Assert.Contains("IsClear = 0", game.Run("prefs"));
			Assert.Equal(1, (int)Get(Record(game, 1), "PlayCount"));
			Assert.Equal(0, (int)Get(Record(game, 1), "ClearCount"));
		}
	}

	[Fact]
	public void ClearingTheLastWaveShowsTheResultSavesTheRecordAndOpensTheNextStage()
	{
		// the player cleared the first stage before
		using (GameSession game = Stage(1, g => Save(g, "userinfo", "ClearRound", 1)))
		{
			int gold = Saved(game, "userinfo", "Gold");
			PlayToTheEnd(game, 400);
			Assert.NotNull(game.Find("Popup_Result"));
			Assert.True(Health(game) > 0f);
			// the score the stage ended with, as saved in the stage's record
			object record = Record(game, 1);
			int score = (int)Get(record, "BestScore");
			Assert.True(score > 0);

			// the count-up ends on the score, the gold and the stars of the stage
			game.Run("frames 5");
			Assert.True(Until(game, () => !(bool)Get(game.Find("Popup_Result"), "OnAnimPopupResult"), 900));
			string screen = game.Run("dump Popup_Result(Clone)");
			Assert.Contains("GO_ResultClear:", screen);
			Assert.Contains("Lbl_Score: SpriteText \"" + score.ToString("N0", CultureInfo.InvariantCulture) + "\"", screen);
			Assert.DoesNotContain("Lbl_Gold: SpriteText \"0\"", screen);
			Assert.Contains("Btn_GoToNextStage: UIButton", screen);
			int stars = (int)GameSession.Call(Get(game.Find("Mng_Score"), "ScoreLevel"), "get");
			Assert.InRange(stars, 1, 3);

			// saved: the stage's record and stars, the player's record, the gold, the next stage open
			Assert.Equal(1, (int)Get(record, "ClearCount"));
			Assert.Equal(stars, (int)Get(record, "ScoreLevel"));
			Assert.Equal(score, (int)Get(CallStatic(game, "RecordManager", "GetRecord"), "BestScore"));
			Assert.True(Saved(game, "userinfo", "Gold") > gold);
			Assert.Equal(2, Saved(game, "userinfo", "ClearRound"));
			Assert.Contains("IsClear = 1", game.Run("prefs"));

			game.Run("click Btn_GoToNextStage");
			Assert.True(Until(game, () => Level(game) == 2, 300));
		}
	}

	[Fact]
	public void TheReviveItemContinuesTheStageAndDecliningItEndsTheStage()
	{
		// two revive items bought in the store
		using (GameSession game = Stage(1, g => Save(g, "items", "RevivalItemCount", 2)))
		{
			Assert.True(Until(game, () => game.Find("Popup_RevivalItem") != null, 1500));
			Assert.Equal("GameOver", State(game));
			Assert.Contains("Lbl_ItemCount: SpriteText \"2\"", game.Run("frames 1", "dump Popup_RevivalItem(Clone)"));

			// used: the earth is whole again behind the revive shield for its time, play goes on
			string screen = game.Run("click Btn_Revival", "dump");
			Assert.Equal("Play", State(game));
			Assert.Equal(1f, Health(game));
			Assert.Equal(1, Saved(game, "items", "RevivalItemCount"));
			Assert.Contains("Item_Shield(Clone): Item_Shield", screen);
			game.Run("frames 120");
			Assert.Equal(1f, Health(game));
			Assert.Contains("no active object", game.Run("dump Item_Shield(Clone)"));

			// the next fall offers the last item; letting the time run out ends the stage and keeps it
			Assert.True(Until(game, () => game.Find("Popup_RevivalItem") != null, 1500));
			Assert.Contains("Lbl_ItemCount: SpriteText \"1\"", game.Run("frames 1", "dump Popup_RevivalItem(Clone)"));
			game.Run("click Btn_AddTime", "click Btn_AddTime");
			Assert.True(Until(game, () => game.Find("Popup_RevivalItem") == null, 120));
			Assert.True(Until(game, () => game.Find("Popup_Result") != null, 120));
			Assert.Contains("GO_ResultFail:", game.Run("frames 10", "dump Popup_Result(Clone)"));
			Assert.Equal(1, Saved(game, "items", "RevivalItemCount"));
		}
	}

	[Fact]
	public void PauseStopsTheGameTimeResumeGoesOnAndToMainGoesBackToTheLobby()
	{
		using (GameSession game = Stage(1))
		{
			game.Run("frames 60");
			string screen = game.Run("click Btn_Pause", "dump");
			Assert.Contains("Popup_Pause(Clone): Popup_Pause", screen);
			float clock = (float)game.Static("Mng_Timer", "PlayTime");
			float y = Y(Enemies(game).Single());
			game.Run("frames 60");
			Assert.Equal(0f, (float)game.Static("UnityEngine.Time", "timeScale"));
			Assert.Equal(clock, (float)game.Static("Mng_Timer", "PlayTime"));
			Assert.Equal(y, Y(Enemies(game).Single()));

			game.Run("click Btn_PauseOff", "frames 30");
			Assert.Equal("Play", State(game));
			Assert.True((float)game.Static("Mng_Timer", "PlayTime") > clock);
			Assert.True(Y(Enemies(game).First()) < y);

			// the back key pauses as well (half a second of real time after the last back action);
			// "to main" asks first, then goes through the loading scene
			System.Threading.Thread.Sleep(600);
			Assert.Contains("Popup_Pause(Clone): Popup_Pause", game.Run("key Escape", "dump"));
			screen = game.Run("click Btn_GoToMain", "dump Popup_YesNo(Clone)");
			Assert.Contains("Lbl_Message: SpriteText \"Stop this stage and go back?\"", screen);
			game.Run("click Btn_Yes", "frames 1");
			Assert.Equal(4, Level(game));
			Assert.True(Until(game, () => Level(game) == 2, 300));
			Assert.Equal(1, (int)game.Static("Setting", "MainSceneState"));
		}
	}

	[Fact]
	public void AShakeFiresTheHerosPowerShotOnceItIsCharged()
	{
		using (GameSession game = Stage(1))
		{
			// not charged yet: a shake does nothing
			game.Run("frames 60", "shake");
			Assert.DoesNotContain("PowerShot_SATI0", game.Run("dump"));

			// the first gauge fills over ten seconds of play
			Assert.True(Until(game, () => (int)game.Static("Mng_Controller", "PowerShotState") >= 1, 600));
			Assert.Contains("Lbl_Shake: SpriteText", game.Run("dump Mng_Controller"));
			int enemies = Enemies(game).Count;
			Assert.True(enemies > 0);
			int kills = (int)GameSession.Call(Get(game.Find("Mng_Score"), "CountKillEnemies"), "get");

			Assert.Contains("0(Clone): PowerShot_SATI0", game.Run("shake", "dump"));
			Assert.Equal(0, (int)game.Static("Mng_Controller", "PowerShotState"));
			Assert.Equal(1, (int)Get(game.Find("Mng_Controller"), "CountFirePowerShot"));
			// it sweeps the screen from below: every enemy it passes is stunned and hit (the first apples die of it)
			game.Run("frames 60");
			Assert.True((int)GameSession.Call(Get(game.Find("Mng_Score"), "CountKillEnemies"), "get") >= kills + enemies);
		}
	}

	[Fact]
	public void TheThirdHerosPowerShotBlastsTheEnemiesAroundTheMiddle()
	{
		// the third hero (type 2), owned and selected
		using (GameSession game = Stage(1, g =>
		{
			GameSession.Call(g.Static("GameData", "satis"), "Add", Activator.CreateInstance(g.Game.GetType("SATI", true), 2, 0, 0));
			CallStatic(g, "UnityEngine.PlayerPrefs", "SetInt", "Selected_SATI", 2);
		}))
		{
			// charged, with an apple near the middle of the screen, where the blast grows
			Assert.True(Until(game, () => (int)game.Static("Mng_Controller", "PowerShotState") >= 1
				&& Enemies(game).Any(e => Math.Abs(X(e)) < 150f && Math.Abs(Y(e)) < 150f), 1500));
			int kills = (int)GameSession.Call(Get(game.Find("Mng_Score"), "CountKillEnemies"), "get");
			game.Run("shake", "frames 30");
			Assert.True((int)GameSession.Call(Get(game.Find("Mng_Score"), "CountKillEnemies"), "get") > kills);
		}
	}

	[Fact]
	public void TheBombItemClearsTheEnemiesInItsRadius()
	{
		// two bombs bought in the store
		using (GameSession game = Stage(1, g => Save(g, "items", "BoomItemCount", 2)))
		{
			Assert.Contains("Lbl_ItemCountBomb: SpriteText \"2\"", game.Run("dump Mng_Controller"));
			// the enemies come down to the middle of the screen, where the bombs fly
			Assert.True(Until(game, () => Enemies(game).Count(e => Y(e) < 300f && Y(e) > -150f) >= 3, 900));
			int kills = (int)GameSession.Call(Get(game.Find("Mng_Score"), "CountKillEnemies"), "get");

			string screen = game.Run("click Btn_ItemBomb", "dump");
			Assert.Contains("Item_Bomb(Clone): Item_Bomb", screen);
			Assert.Contains("Lbl_ItemCountBomb: SpriteText \"1\"", screen);
			Assert.Equal(1, Saved(game, "items", "BoomItemCount"));
			Assert.True((bool)GameSession.Call(game.Find("Mng_Earth"), "IsInvincible"));
			game.Run("frames 90");
			Assert.True((int)GameSession.Call(Get(game.Find("Mng_Score"), "CountKillEnemies"), "get") > kills);
			Assert.False((bool)GameSession.Call(game.Find("Mng_Earth"), "IsInvincible"));
		}
	}

	// Puts a finger down where the aim ends at (x, y) (the bottom strip of the screen maps to the whole screen),
	// holds it for the frames given, and lifts it.
	static void Hold(GameSession game, float x, float y, int frames)
	{
		float sx = x + 320f, sy = (y / 1136f + 0.5f) * 454.4f;
		game.Run(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", sx, sy), "frames " + frames, "release");
	}

	[Fact]
	public void TheTeamPetStandsByTheHeroAndItsBlastHitsTheEnemiesInRange()
	{
		// an electricity pet found before, put in the first team slot
		using (GameSession game = Stage(1, g =>
		{
			IList pets = (IList)g.Static("GameData", "pets");
			pets.Add(Activator.CreateInstance(g.Game.GetType("Pet", true), 2));
			CallStatic(g, "UnityEngine.PlayerPrefs", "SetInt", "Selected_Pet0", pets.Count - 1);
		}))
		{
			string screen = game.Run("dump Mng_Earth");
			Assert.Contains("Tf_PetPos0:\n      AIPet0: AIPet", screen);
			Assert.Contains("2(Clone): SkeletonPet", screen);

			// a full-power shot (held two seconds) that ends just below where an apple coming down will be,
			// out of the shot's own reach
			object apple = null;
			Assert.True(Until(game, () => (apple = Enemies(game).FirstOrDefault(e => Y(e) > 560f && Y(e) < 620f)) != null, 600));
			float x = Math.Max(-250f, Math.Min(250f, X(apple) * 0.8f)), y = 150f;
			Hold(game, x, y, 70);
			Assert.Equal(1, (int)game.Static("Mng_Controller", "CurrentSoundWaveCount"));
			List<object> inRange = null, beyondTheShot = null;
			for (int i = 0; i < 120 && (int)game.Static("Mng_Controller", "CurrentSoundWaveCount") > 0; i++)
			{
				inRange = Enemies(game).Where(e => Math.Sqrt((X(e) - x) * (X(e) - x) + (Y(e) - y) * (Y(e) - y)) < 190f).ToList();
				// above the shot's end by more than the shot's own reach (its radius at full power and the apple's)
				beyondTheShot = inRange.Where(e => Y(e) > y + 145f).ToList();
				game.Run("frames 1");
			}

			// the blast at the shot's end: every enemy that was in its range is hit, the shot never touched some
			Assert.Contains("Effect_PetElectricityFullPower(Clone)", game.Run("dump"));
			Assert.NotEmpty(beyondTheShot);
			Assert.True(inRange.All(e => (bool)Get(e, "Dead") || (float)Get(e, "Life") < (float)Get(e, "TotalLife")));
		}
	}

	[Fact]
	public void TheFirstStagesTutorialGuidesThePlayerThroughItsStepsToTheClear()
	{
		// a fresh install goes from the title straight into stage 1-1
		using (GameSession game = new GameSession())
		{
			game.Run("key Space");
			Assert.True(Until(game, () => Level(game) == 3 && game.Find("Mng_Loading") == null, 1500));
			Assert.True((bool)Get(game.Find("GameManager"), "IsTutorial"));
			Assert.Contains("FirstForceGameStart = 1", game.Run("prefs"));

			// the guide talks, points out the health, the shield and the wave bar, then sets three drills
			// of practice apples (plain, yellow and red charge); each page and pointer goes on with a touch, and a
			// held shot charges as far as the drill allows. A plain tap leaves the yellow drill's apples standing.
			HashSet<string> seen = new HashSet<string>();
			bool goal = false, tapped = false;
			PlayToTheEnd(game, 400, screen =>
			{
				foreach (string line in screen.Split('\n').Where(l => l.Contains("Lbl_Message:"))) seen.Add(line.Trim());
				goal |= screen.Contains("Popup_TutoFullPower(Clone)");
				if (goal && !tapped && Enemies(game).Count == 3 && !WaitsForATouch(game))
				{
					tapped = Shoot(game);
					game.Run("frames 30");
					Assert.Equal(3, Enemies(game).Count);
				}
			}, 70);
			Assert.Contains("Lbl_Message: SpriteText \"Welcome, pilot! I am Dr. K.\"", seen);
			Assert.Contains("Lbl_Message: SpriteText \"Now drag from the Earth toward a fruit and let go to fire.\"", seen);
			Assert.Contains("Lbl_Message: SpriteText \"Well done! You are a natural.\"", seen);
			Assert.True(goal);

			// its end clears the stage; the next stage opens and play goes on from the lobby
			Assert.NotNull(game.Find("Popup_Result"));
			game.Run("frames 5");
			Assert.True(Until(game, () => !(bool)Get(game.Find("Popup_Result"), "OnAnimPopupResult"), 900));
			Assert.Contains("GO_ResultClear:", game.Run("dump Popup_Result(Clone)"));
			Assert.Equal(1, Saved(game, "userinfo", "ClearRound"));
			game.Run("click Btn_GoToNextStage");
			Assert.True(Until(game, () => Level(game) == 2, 300));
			Assert.Contains("FirstForceGameStart = 2", game.Run("prefs"));
		}
	}

	[Fact]
	public void AStageClearedBeforeStartsWithoutItsDialogue()
	{
		// stages up to 8 cleared: the dialogue of stage 8 was read then
		using (GameSession game = Stage(7, g => Save(g, "userinfo", "ClearRound", 8)))
		{
			game.Run("frames 5");
			Assert.Equal("Play", State(game));
			Assert.Null(game.Find("Popup_Dialogue"));
		}
	}

	[Fact]
	public void TheFreeReviveVideoIsOfferedOnceAStage()
	{
		using (GameSession game = Stage(1, g => CallStatic(g, "ADCAdManager", "SetVideoAvailable", "FreeRevival", true)))
		{
			// no revive item, but a video to watch
			Assert.True(Until(game, () => game.Find("Popup_Revival") != null, 1500));
			Assert.Null(game.Find("Popup_RevivalItem"));
			Assert.Contains("Btn_FreeRevive: UIButton", game.Run("dump Popup_Revival(Clone)"));
			// a tap in the first second (carried over from play) is not taken
			game.Run("click Btn_FreeRevive");
			Assert.Equal("GameOver", State(game));
			game.Run("frames 30", "click Btn_FreeRevive", "frames 10");
			Assert.Equal("Play", State(game));
			Assert.Equal(1f, Health(game));

			// the next fall ends the stage, even with another video there
			CallStatic(game, "ADCAdManager", "SetVideoAvailable", "FreeRevival", true);
			Assert.True(Until(game, () => game.Find("Popup_Result") != null, 1500));
			Assert.Null(game.Find("Popup_Revival"));
		}
	}

	[Fact]
	public void TheLastBossDownClearsTheStageWithItsFollowersLeft()
	{
		// the first boss stage, its dialogue read before
		using (GameSession game = Stage(9, g => Save(g, "userinfo", "ClearRound", 10)))
		{
			object boss = null;
			Assert.True(Until(game, () => (boss = Enemies(game).FirstOrDefault(e => Get(e, "enemyType").ToString() == "BossApple")) != null, 900));
			Assert.Equal(1, (int)game.Static("Mng_Wave", "CountOfBoss"));
			game.Run("frames 30");
			Assert.True(Enemies(game).Count > 1);

			// hit as the shots hit, until its life is gone
			object at = Activator.CreateInstance(game.Game.GetType("UnityEngine.Vector3", true));
			object turn = game.Static("UnityEngine.Quaternion", "identity");
			while (!(bool)Get(boss, "Dead"))
				GameSession.Call(boss, "OnDamage", 100f, at, turn, true, false);
			Assert.True(Until(game, () => game.Find("Popup_Result") != null, 600));
			Assert.Equal(1, (int)GameSession.Call(Get(game.Find("Mng_Score"), "CountKillBoss"), "get"));
			Assert.Contains("GO_ResultClear:", game.Run("frames 10", "dump Popup_Result(Clone)"));
			Assert.Equal(1, (int)Get(Record(game, 9), "ClearCount"));
		}
	}

	[Fact]
	public void AClearedStageIsSharedAsAPictureForItsGems()
	{
		using (GameSession game = Stage(1, g => Save(g, "userinfo", "ClearRound", 1)))
		{
			PlayToTheEnd(game, 400);
			Assert.True(Until(game, () => game.Find("Popup_Result") != null && !(bool)Get(game.Find("Popup_Result"), "OnAnimPopupResult"), 900));
			int cash = Saved(game, "userinfo", "Cash");
			Assert.Contains("AndroidSocialGate share:", game.Run("click Btn_Share", "click Btn_PictureShare"));
			Assert.True(Saved(game, "userinfo", "Cash") > cash);
		}
	}

	[Fact]
	public void AnEnemyKilledInTheDangerZoneSendsItsCarrierToTheScore()
	{
		using (GameSession game = Stage(1))
		{
			object enemy = null;
			Assert.True(Until(game, () => (enemy = Enemies(game).FirstOrDefault(e => Get(e, "dangerAlarm") != null)) != null, 900));
			object at = Activator.CreateInstance(game.Game.GetType("UnityEngine.Vector3", true));
			while (!(bool)Get(enemy, "Dead"))
				GameSession.Call(enemy, "OnDamage", 100f, at, game.Static("UnityEngine.Quaternion", "identity"), true, false);
			Assert.True(Until(game, () => game.Find("CarrierEffect") != null, 120));
			Assert.True(Until(game, () => game.Find("CarrierEffect") == null, 300));
			Assert.True((float)Get(game.Find("Mng_Score"), "DangerScore") > 0f);
		}
	}

	[Fact]
	public void ALostStagesPowerUpBoxShowsTheItemCountAndItsExitFreesTheResult()
	{
		using (GameSession game = Stage(1, g => Save(g, "userinfo", "Gold", 263)))
		{
			Assert.True(Until(game, () => game.Find("MessageBox_PowerPlaying") != null, 1500));
			object box = game.Find("MessageBox_PowerPlaying");
			// the page drawn leaves the game's weights as they are (no pet yet: the pet page's share went elsewhere)
			Assert.Equal(15f, ((float[])game.Static("CV", "PowerUpValue_Normal"))[4]);
			// the bomb page, as the box's paging shows it
			GameSession.Call(box, "Init");
			GameSession.Call(box, "Create", Enum.Parse(game.Game.GetType("PowerUp", true), "Item_Bomb"));
			Assert.Contains("Fnt_ItemCount: SpriteText \"0\"", game.Run("frames 30", "dump MessageBox_PowerPlaying(Clone)"));
			// the page before, the shield: its upgrade takes the gold
			game.Run("click Btn_Left", "frames 10", "click Btn_Action", "frames 10");
			Assert.Equal(1, Saved(game, "userinfo", "EarthLevel"));
			// the fail result waits for the box; closed, its retry opens the Ready box
			Assert.True((bool)Get(game.Find("Popup_Result"), "OnAnimPopupResult"));
			game.Run("click Btn_PowerPlayingExit", "frames 30");
			Assert.False((bool)Get(game.Find("Popup_Result"), "OnAnimPopupResult"));
			Assert.Contains("MessageBox_Ready(Clone)", game.Run("click Btn_ReGame", "frames 30", "dump Mng_MessageBox"));
		}
	}

	[Fact]
	public void TheResultsSignInOfferSignsInAndShowsTheFriendsRanking()
	{
		using (GameSession.Server())
		using (GameSession game = Stage(1))
		{
			Assert.True(Until(game, () => game.Find("MessageBox_PowerPlaying") != null, 1500));
			Assert.Contains("Fnt_Reward: SpriteText \"+10\"", game.Run("frames 30", "click Btn_PowerPlayingExit", "frames 30", "dump FacebookItems"));
			game.Run("click Btn_FacebookLogin");
			game.Until(() => game.Run("dump ScList_Rank").Contains("Local Tester"));
			Assert.Contains("no active object", game.Run("dump FacebookItems"));
		}
	}

	static string WaveType(GameSession game)
	{
		return game.Static("Mng_Wave", "waveType").ToString();
	}

	[Fact]
	public void ALateStagePlaysTheFruitsAndTheDropShipOfItsSheet()
	{
		// stage 1-28, its dialogue read before: the newest fruits come in turn, the drop ship at 12 s
		using (GameSession game = Stage(27, g => Save(g, "userinfo", "ClearRound", 28)))
		{
			HashSet<string> kinds = new HashSet<string>();
			Until(game, () => { kinds.UnionWith(Enemies(game).Select(e => Get(e, "enemyType").ToString())); return kinds.Count >= 5; }, 600);
			Assert.Subset(kinds, new HashSet<string> { "Apple", "Strawberry", "Pineapple", "DropShipWatermelon", "Watermelon" });
		}
	}

	[Fact]
	public void AKiwanoComesBetweenTheFeverOfTheFirstCutLineAndTheSecondCutLine()
	{
		// stage 2-20, its dialogue read before, with an earth that outlasts the waves unshot
		using (GameSession game = Stage(19, g => { Save(g, "userinfo", "ClearEpisode", 3); Save(g, "userinfo", "EarthLevel", 29); }, 1))
		{
			Assert.True(Until(game, () => Enemies(game).Any(e => e.GetType().Name == "Enemies_Kiwano"), 1050));
		}
	}

	[Fact]
	public void AWaveCutLineStartsAFeverOfGoldenFruitThatEndsInItsTime()
	{
		using (GameSession game = Stage(11, g => Save(g, "userinfo", "ClearRound", 12)))
		{
			Assert.True(Until(game, () => WaveType(game) == "Fever", 900));
			object score = game.Find("Mng_Score");
			Assert.Equal(1, (int)GameSession.Call(Get(score, "CountFever"), "get"));
			Assert.True((bool)Get(score, "OnFever"));
			Assert.True(Until(game, () => Enemies(game).Any(e => Get(e, "enemyType").ToString() == "GoldenApple"), 240));
			Assert.True(Until(game, () => WaveType(game) == "Normal", 240));
			Assert.False((bool)Get(score, "OnFever"));
		}
	}

	static string Shown(object effect)
	{
		return (string)Get(Get(GameSession.Call(Get(Get(effect, "anim"), "state"), "GetCurrent", 0), "animation"), "name");
	}

	[Fact]
	public void TheFirePetsDottedDamageShowsFireAndTheElectricityPetsAddedDamageElectricity()
	{
		using (GameSession game = Stage(1))
		{
			object enemy = null;
			Assert.True(Until(game, () => (enemy = Enemies(game).FirstOrDefault()) != null, 300));
			GameSession.Call(enemy, "BeDottedDamaged", 0, 0.001f, 5f);
			enemy.GetType().GetMethod("BeAddDamageRate", new[] { typeof(float), typeof(float) }).Invoke(enemy, new object[] { 0.5f, 5f });
			object state = Get(enemy, "specialState");
			Assert.Equal("state_fire", Shown(Get(state, "TmpDottedDamaged")));
			Assert.Equal("state_elec", Shown(Get(state, "TmpAddDamage")));
		}
	}

	[Fact]
	public void OnlyAnEnemyKilledInTheDangerZoneAboveTheSurfaceCountsAsADangerKill()
	{
		using (GameSession game = Stage(1))
		{
			object score = game.Find("Mng_Score");
			object at = Activator.CreateInstance(game.Game.GetType("UnityEngine.Vector3", true));
			object turn = game.Static("UnityEngine.Quaternion", "identity");
			object enemy = null;
			Assert.True(Until(game, () => (enemy = Enemies(game).FirstOrDefault(e => !(bool)GameSession.Call(e, "IsDangerArea"))) != null, 300));
			GameSession.Call(enemy, "OnDamage", 1000f, at, turn, true, false);
			Assert.Equal(0, (int)GameSession.Call(Get(score, "DangerCountTotal"), "get"));

			Assert.True(Until(game, () => (enemy = Enemies(game).FirstOrDefault(e => (bool)GameSession.Call(e, "IsDangerArea"))) != null, 900));
			GameSession.Call(enemy, "OnDamage", 1000f, at, turn, true, false);
			Assert.Equal(1, (int)GameSession.Call(Get(score, "DangerCountTotal"), "get"));
		}
	}

	[Fact]
	public void TheTutorialsPracticeApplesStandStill()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("key Space");
			object apple = null;
			Assert.True(Until(game, () =>
			{
				if (WaitsForATouch(game)) game.Run("touch 320 300", "release");
				return (apple = game.Find("Enemies_AppleTutorial")) != null;
			}, 3000));
			float y = Y(apple);
			game.Run("frames 150");
			Assert.Equal(y, Y(apple));
		}
	}

	[Fact]
	public void ALevelUpAtTheResultShowsItsLightsAndTheResultGoesOn()
	{
		// one exp short of the next level: even a lost stage's exp levels the player up
		using (GameSession game = Stage(1, g => Save(g, "userinfo", "Exp", 99)))
		{
			Assert.True(Until(game, () => game.Find("Popup_Result") != null, 1800));
			// after the count-up the level-up popup's clip plays out, then its lights come on
			Assert.True(Until(game, () => game.Run("dump Popup_Result(Clone)").Contains("GO_LevelUp:"), 900));
			Assert.True(Until(game, () => game.Run("dump Popup_Result(Clone)").Contains("GO_Lights:"), 60));
			Assert.Contains("Lbl_UserLevel: SpriteText \"2\"", game.Run("dump Popup_Result(Clone)"));

			// the back key closes it and the result goes on to the lost stage's power-up offer
			System.Threading.Thread.Sleep(600);
			Assert.Contains("GO_ResultDefault:", game.Run("key Escape", "dump Popup_Result(Clone)"));
			Assert.True(Until(game, () => game.Find("MessageBox_PowerPlaying") != null, 600));
		}
	}
}
