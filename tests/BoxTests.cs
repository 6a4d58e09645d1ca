// The lobby's menu boxes: options and cheats, daily mission, daily gift, dictionary,
// refrigerator, heroes and passive skills, opened from the lobby's buttons as the player opens them.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using Xunit;

public class BoxTests : IDisposable
{
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	// A returning player at the lobby's home screen, with these saved values of GameData (e.g. "Gold", 500).
	static GameSession Lobby(params object[] user)
	{
		return LobbyAt(null, user);
	}

	static GameSession LobbyAt(string prefs, params object[] user)
	{
		return LobbyAt(prefs, null, user);
	}

	// setup: what the player got before by playing (e.g. a pet), done through the game's own code before the start
	static GameSession LobbyAt(string prefs, Action<GameSession> setup, params object[] user)
	{
		GameSession game = new GameSession(prefs ?? Prefs());
		for (int i = 0; i < user.Length; i += 2)
		{
			// "Gold" is GameData.userinfo.Gold, "satis.0.Level" the Level of GameData.satis[0]
			string[] name = ((string)user[i]).Split('.');
			object owner = name.Length > 1 ? ((IList)game.Static("GameData", name[0]))[int.Parse(name[1])] : game.Static("GameData", "userinfo");
			Set(GameSession.Field(owner, name.Last()), user[i + 1]);
		}
		if (setup != null) setup(game);
		game.StaticCall("GameData", "SaveGameData");
		game.Run("key Space");
		// with the server up, its status (and time) comes in while the loading screen shows, as on a device
		object mng = game.Find("Mng_Server");
		if (Environment.GetEnvironmentVariable("http_proxy") != null) game.Until(() => (bool)GameSession.Field(mng, "OnServerStatus"));
		game.Run("frames 90");
		Assert.Equal(2, (int)game.Static("UnityEngine.Application", "loadedLevel"));
		return game;
	}

	// The PlayerPrefs file of a returning player (the opening seen, a game started before), with these lines more.
	static string Prefs(string lines = "")
	{
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(prefs, "FirstForceGameStart\tint\t1\nShowFirstCartoon\tint\t1\n" + lines);
		return prefs;
	}

	// The line of the last daily gift taken (that server day).
	static string GiftTakenOn(DateTime day)
	{
		return "DailyGift\tstring\t{\"DailyGift\":\"" + day.ToString("yyyyMMdd") + "\"}\n";
	}

	static void Set(object sint, object value)
	{
		GameSession.Call(sint, "set", value);
	}

	static int Count(GameSession game, string list)
	{
		return ((ICollection)game.Static("GameData", list)).Count;
	}

	static object Property(object target, string name)
	{
		return target.GetType().GetProperty(name).GetValue(target);
	}

	// The back manager takes one close each half second (of real time).
	static string Close(GameSession game, string command)
	{
		Thread.Sleep(550);
		return game.Run(command, "frames 30");
	}

	static string Screen(GameSession game, string name)
	{
		return game.Run("dump " + name);
	}

	[Fact]
	public void OptionsKeepSensitivitiesAndRollTheCredits()
	{
		string prefs;
		using (GameSession game = Lobby())
		{
			prefs = game.PrefsPath;
			game.Run("click Btn_OptionMenu", "click Btn_Option", "frames 30");
			// the player drags the two sliders; closing the box keeps them
			game.Run("slide SL_ShakeSensitive 0.8", "slide SL_ControllerSensitive 0.25");
			Close(game, "click Btn_OptionExit");
			string saved = game.Run("prefs");
			Assert.Contains("SensitiveShaker = 0.8", saved);
			Assert.Contains("SensitiveController = 0.25", saved);

			// opened again, the credits roll up and close by themselves
			game.Run("click Btn_OptionMenu", "click Btn_Option", "frames 30");
			Assert.Contains("CreditItem:", game.Run("click Go_CreditBtn", "frames 5", "dump Credit(Clone)"));
			Assert.Contains("no active object Credit(Clone)", Close(game, "frames 500") + Screen(game, "Credit(Clone)"));
		}
		using (GameSession game = LobbyAt(prefs))
		{
			game.Run("click Btn_OptionMenu", "click Btn_Option", "frames 30");
			object box = game.Find("MessageBox_Option");
			Assert.Equal(0.8f, Property(GameSession.Field(box, "SL_ShakeSensitive"), "Value"));
			Assert.Equal(0.25f, Property(GameSession.Field(box, "SL_ControllerSensitive"), "Value"));
		}
	}

	[Fact]
	public void CheatsOpenAllHeroesPetsAndRoundsOnceADevice()
	{
		string prefs;
		using (GameSession game = Lobby())
		{
			prefs = game.PrefsPath;
			game.Run("click Btn_OptionMenu", "click Btn_Option", "frames 30", "click Btn_Cheat");
			Assert.Contains("Fnt_Title: SpriteText \"Cheats\"", Screen(game, "MessageBox_Option(Clone)"));
			foreach (string cheat in new[] { "Btn_OpenAllSATI", "Btn_OpenAllMiniSATI", "Btn_OpenAllRound" })
			{
				game.Run("click " + cheat, "frames 30");
				Assert.Contains("Cheat complete.", Screen(game, "MessageBox_YesNo(Clone)"));
				Close(game, "click Btn_Ok");
				game.Run("frames 100");
			}
			Assert.Equal(3, Count(game, "satis"));
			// the 44 pets, and the one the round cheat adds
			Assert.Equal(45, Count(game, "pets"));
			Assert.Equal(3, game.User("ClearEpisode"));

			// a second time: the panel says it is done already
			game.Run("click Btn_OpenAllRound", "frames 30");
			Assert.Contains("You already open round.", Screen(game, "MessageBox_Yes(Clone)"));
		}
		// the next start has them
		using (GameSession game = LobbyAt(prefs))
		{
			Assert.Equal(3, Count(game, "satis"));
			Assert.Equal(45, Count(game, "pets"));
			Assert.Equal(3, game.User("ClearEpisode"));
		}
	}

	[Fact]
	public void DailyMissionsShowProgressPayEachRewardOnceAndTheAllClearBox()
	{
		using (GameSession game = Lobby())
		{
			// the first day's missions: play 3 games (battery), kill apples (gold), clear with two stars (gold)
			object daily = game.Find("Mng_DailyMission");
			IList missions = (IList)GameSession.Call(daily, "GetMission");
			object play = GameSession.Field(missions[0], "mKind");
			// every target is a count to reach, at every level
			foreach (object kind in Enum.GetValues(play.GetType()))
				for (int level = 0; level < 3; level++)
					Assert.True((int)game.StaticCall("CVDailyMission", "GetMissionStandardValue", kind, level) >= 0, kind + " " + level);
			GameSession.Call(daily, "AddValue", play, 2);
			game.Run("click Btn_Play", "frames 30", "click Btn_Mission", "frames 30");
			string screen = Screen(game, "MessageBox_DailyMission(Clone)");
			Assert.Contains("PgBar: UIProgressBar \"2/3\"", screen);
			Assert.Contains("PgBar_AllClear: UIProgressBar \"0/3\"", screen);
			Assert.DoesNotContain("Btn_GetReward", screen);
			Close(game, "click Btn_MissionExit");

			// a third game played: the mission is done and its reward waits
			GameSession.Call(daily, "AddValue", play, 1);
			int battery = game.User("Fatigability") + (int)GameSession.Call(GameSession.Field(missions[0], "RewardCount"), "get");
			game.Run("click Btn_Mission", "frames 30");
			screen = Screen(game, "Mission0");
			Assert.Contains("Btn_GetReward: UIButton", screen);
			game.Run("click Btn_GetReward", "frames 30");
			Assert.Equal(battery, game.User("Fatigability"));
			Assert.Contains("Go_Complete:", Screen(game, "Mission0"));
			Assert.Contains("MessageBox_DailyMissionReward(Clone)", Screen(game, "Mng_MessageBox"));
			// claimed once only
			GameSession.Call(daily, "GetReward", 0);
			Assert.Equal(battery, game.User("Fatigability"));
			Close(game, "click Btn_Ok");
			Close(game, "click Btn_MissionExit");

			// the other two done too: the all-clear box pays its gold
			for (int i = 1; i < 3; i++)
				GameSession.Call(daily, "AddValue", GameSession.Field(missions[i], "mKind"), GameSession.Call(GameSession.Field(missions[i], "GoalCount"), "get"));
			int gold = game.User("Gold");
			game.Run("click Btn_Mission", "frames 30");
			Assert.Contains("Btn_GetAllClearReward: UIButton", Screen(game, "MessageBox_DailyMission(Clone)"));
			game.Run("click Btn_GetAllClearReward", "frames 30");
			Assert.Equal(gold + 500, game.User("Gold"));
			Assert.Contains("Complete!", Screen(game, "MessageBox_DailyMission(Clone)"));
			Assert.False((bool)GameSession.Call(daily, "IsValidAllClearGetReward"));
		}
	}

	[Fact]
	public void DailyGiftStampsTheNextDayOnANewServerDayAndNothingMoreTheSameDay()
	{
		using (GameServerHost server = GameSession.Server())
		{
			string prefs;
			using (GameSession game = Lobby())
			{
				prefs = game.PrefsPath;
				// the first day: the card opens on the home screen for the day's stamp; a tap gives the first day's gems
				string screen = Screen(game, "MessageBox_DailyGift(Clone)");
				Assert.Contains("Fnt_Day1_Cash: SpriteText \"x5\"", screen);
				Assert.DoesNotContain("Stamp", screen);
				int cash = game.User("Cash");
				game.Run("click Btn_Action", "frames 60");
				Assert.Equal(cash + 5, game.User("Cash"));
				Assert.Equal(1, game.User("DailyGiftCount"));
				Assert.Contains("Fnt_Count: SpriteText \"5\"", Screen(game, "MiniBox_DailyGift(Clone)"));
				Assert.Contains("Stamp:", Screen(game, "Day1"));
				Close(game, "click Btn_Ok");
				Assert.DoesNotContain("DailyGift", Screen(game, "Mng_MessageBox"));
			}
			// the same server day: no card, on the home screen or the map
			using (GameSession game = LobbyAt(prefs))
			{
				Assert.DoesNotContain("MessageBox_DailyGift", Screen(game, "Mng_MessageBox"));
				game.Run("click Btn_Play", "frames 60");
				Assert.DoesNotContain("MessageBox_DailyGift", Screen(game, "Mng_MessageBox"));
				Assert.Equal(1, game.User("DailyGiftCount"));
			}
			// the next server day: the second stamp, a bronze cube
			server.Service.ClockOffset = TimeSpan.FromDays(1);
			using (GameSession game = LobbyAt(prefs))
			{
				Assert.Contains("Stamp:", Screen(game, "Day1"));
				game.Run("click Btn_Action", "frames 60");
				Assert.Equal(2, game.User("DailyGiftCount"));
				Assert.Contains("Stamp:", Screen(game, "Day2"));
				Close(game, "click Btn_Ok");
				Assert.Contains("Effect_Cube", game.Run("frames 30", "dump"));
			}
		}
	}

	// The coupon box: the player types a code into its field and taps OK.
	static string Coupon(GameSession game, string code)
	{
		return game.Run("type Txt_Coupon " + code, "click Btn_OK", "frames 10");
	}

	[Fact]
	public void CouponBoxRefusesEmptyAndQueryWordsAndTakesACodeOnce()
	{
		using (GameServerHost server = GameSession.Server())
		{
			server.Service.AddCoupon("SEEDS100", 0, 100);
			using (GameSession game = LobbyAt(Prefs(GiftTakenOn(DateTime.Now))))
			{
				game.Run("click Btn_OptionMenu", "click Btn_Option", "frames 30", "click Go_CuponBtn", "frames 30");
				Coupon(game, "");
				Assert.Contains("\"Please enter a code.\"", Screen(game, "MessageBox_Yes(Clone)"));
				Close(game, "click Btn_Ok");
				Coupon(game, "x' drop table");
				Assert.Contains("\"That code has words that are not allowed.\"", Screen(game, "MessageBox_Yes(Clone)"));
				Assert.Equal("", Property(GameSession.Field(game.Find("MiniBox_Cupon"), "Txt_Coupon"), "Text"));
				Close(game, "click Btn_Ok");

				int gold = game.User("Gold");
				Thread.Sleep(550);
				Coupon(game, "SEEDS100");
				game.Until(() => game.User("Gold") == gold + 100);
				Assert.Contains("\"You got 100 gold!\"", Screen(game, "MessageBox_Yes(Clone)"));
				Assert.Null(game.Find("MiniBox_Cupon"));
				Thread.Sleep(550);
				game.Run("click Go_CuponBtn", "frames 30");
				Coupon(game, "SEEDS100");
				game.Until(() => Screen(game, "Mng_MessageBox").Contains("\"That coupon was already used.\""));
				Assert.Equal(gold + 100, game.User("Gold"));
			}
		}
	}

	// The refrigerator from the stage map's home menu, once its lesson is done.
	static string Refrigerator(GameSession game)
	{
		object tutorial = game.Static("GameData", "tutorial");
		tutorial.GetType().GetField("GetRefrigerator").SetValue(tutorial, 1);
		game.Run("click Btn_Play", "frames 30", "click Btn_HomeMenu", "click Btn_Refrigerator", "frames 30");
		return Screen(game, "MessageBox_Refrigerator");
	}

	[Fact]
	public void RefrigeratorBottlesFillWithKillsAndAFullBottleGivesItsCube()
	{
		using (GameSession game = Lobby("KillAppleCount", 100))
		{
			string screen = Refrigerator(game);
			Assert.Contains("BigApple: UIListItemContainer", screen);
			Assert.Contains("Fnt_Count: SpriteText \"100/100\"", screen);
			game.Run("click Btn_Gold", "frames 30");
			Assert.Equal(0, game.User("KillAppleCount"));
			Assert.Equal(1, game.User("BottleLevel_Apple"));
			Assert.Contains("Fnt_Count: SpriteText \"0/200\"", Screen(game, "MessageBox_Refrigerator"));
			Assert.Contains("Effect_Cube", game.Run("dump"));
		}
	}

	[Fact]
	public void ABottleGivesOnlyTheCubesItIsFullEnoughFor()
	{
		using (GameSession game = Lobby("KillOrangeCount", 30))
		{
			Assert.Contains("Fnt_Count: SpriteText \"30/60\"", Refrigerator(game));
			// half full: no gold cube
			Assert.DoesNotContain("Effect_Cube", game.Run("click Btn_Gold", "frames 30", "dump"));
			Assert.Equal(30, game.User("KillOrangeCount"));
			// the silver one empties it
			Assert.Contains("Effect_Cube", game.Run("click Btn_Silver", "frames 30", "dump"));
			Assert.Equal(0, game.User("KillOrangeCount"));
			Assert.Equal(1, game.User("BottleLevel_Orange"));
		}
	}

	// The heroes' box from the stage map.
	static string Heroes(GameSession game)
	{
		game.Run("click Btn_Play", "frames 30", "click Btn_SATI", "frames 30");
		return Screen(game, "MessageBox_SATI_MINISATI(Clone)");
	}

	[Fact]
	public void HeroesSelectAnOwnedHeroBuyOneWithGemsAndUpgradeForGold()
	{
		using (GameSession game = Lobby("Cash", 100, "Gold", 1000))
		{
			// the hero the player has: one upgrade for its gold price
			string screen = Heroes(game);
			Assert.Contains("Fnt_UpgradePrice: SpriteText \"100\"", screen);
			game.Run("click Btn_Upgrade", "frames 30");
			Assert.Equal(900, game.User("Gold"));
			Assert.Equal(1, (int)GameSession.Call(GameSession.Field(((IList)game.Static("GameData", "satis"))[0], "Level"), "get"));

			// the second hero: its eight blueprint pieces bought with gems make it the player's and the selected one
			screen = game.Run("send View_SATI SelectSATI1", "dump IsNotPurchaseSATI");
			Assert.Contains("Btn_BuyCash: UIButton \"48\"", screen);
			game.Run("click Btn_BuyCash", "frames 60");
			Assert.Equal(52, game.User("Cash"));
			Assert.Equal(2, Count(game, "satis"));
			Assert.Contains("Fnt_SATIName: SpriteText \"Eagle SATI\"", Screen(game, "View_SATI"));
			Assert.Contains("Selected_SATI = 1", game.Run("prefs"));

			// back to the first one
			game.Run("send View_SATI SelectSATI0");
			Assert.Contains("Selected_SATI = 0", game.Run("prefs"));
			Assert.Contains("Btn_Upgrade: UIButton", Screen(game, "View_SATI"));
		}
	}

	[Fact]
	public void HeroesAreRefusedWithoutTheGemsOrGoldAndStopAtTheMaximumLevel()
	{
		using (GameSession game = Lobby("Cash", 47, "Gold", 19979, "satis.0.Level", 28))
		{
			Heroes(game);
			game.Run("send View_SATI SelectSATI1", "click Btn_BuyCash", "frames 30");
			Assert.Contains("\"Not enough gems. Buy more?\"", Screen(game, "MessageBox_YesNo(Clone)"));
			Assert.Equal(47, game.User("Cash"));
			Assert.Equal(1, Count(game, "satis"));
			Close(game, "click Btn_No");

			// the last upgrade costs 19980 gold: one short, refused
			game.Run("send View_SATI SelectSATI0", "click Btn_Upgrade", "frames 30");
			Assert.Contains("\"Not enough gold. Buy more?\"", Screen(game, "MessageBox_YesNo(Clone)"));
			Assert.Equal(19979, game.User("Gold"));
			Close(game, "click Btn_No");
			// with one more gold: level 29, the maximum
			GameSession.Call(game.Find("Mng_Wallet"), "GetGold", 1, 0, true);
			game.Run("click Btn_Upgrade", "frames 30");
			Assert.Equal(0, game.User("Gold"));
			Assert.Equal(29, (int)GameSession.Call(GameSession.Field(((IList)game.Static("GameData", "satis"))[0], "Level"), "get"));
			Assert.Contains("Btn_Upgrade: UIButton \"Max Level\"", Screen(game, "View_SATI"));
			game.Run("click Btn_Upgrade", "frames 30");
			Assert.Contains("\"It is already at the highest level.\"", Screen(game, "MessageBox_Yes(Clone)"));
		}
	}

	// How bright a sprite is drawn: 3 in full colour (white), 0 as a black silhouette.
	static float Brightness(object sprite)
	{
		object color = GameSession.Field(sprite, "color");
		return (float)GameSession.Field(color, "r") + (float)GameSession.Field(color, "g") + (float)GameSession.Field(color, "b");
	}

	// The sprite of the page's frame i (Satis, Pets or Aliens).
	static object FrameSprite(GameSession game, int i, string kind)
	{
		object frame = ((Array)GameSession.Field(game.Find("MB_Dictionary"), "Go_Frames")).GetValue(i);
		object tf = Property(frame, "transform");
		object child = tf.GetType().GetMethod("Find", new[] { typeof(string) }).Invoke(tf, new object[] { kind });
		object go = Property(child, "gameObject");
		return go.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(go, new object[] { game.Game.GetType("PackedSprite") });
	}

	[Fact]
	public void DictionaryPagesOfHeroesPetsAndFruitsShowWhatWasSeen()
	{
		// the pet menu opens from stage 1-8 on
		using (GameSession game = Lobby("ClearRound", 8))
		{
			// apples met in play
			game.StaticCall("BookManager", "AddObjectToCollection", "Enemies", 10);
			game.Run("click Btn_Play", "frames 30", "click Btn_MiniSATI", "frames 30");
			// the helpers' page opens first
			string screen = game.Run("click Btn_Book", "frames 30", "dump DictionaryFrame");
			Assert.Contains("Fnt_Name: SpriteText \"Rock Frog\"", screen);
			screen = game.Run("click RBtn_SATIView", "dump DictionaryFrame");
			Assert.Contains("Fnt_Name: SpriteText \"Penguin SATI\"", screen);
			Assert.DoesNotContain("Frame6", screen);

			// the fruits: the apple in colour, the big apple a silhouette; the next page goes on
			screen = game.Run("click RBtn_FruitView", "dump DictionaryFrame");
			Assert.Contains("Fnt_Name: SpriteText \"Apple\"", screen);
			Assert.Equal(3f, Brightness(FrameSprite(game, 1, "Aliens")));
			Assert.Equal(0f, Brightness(FrameSprite(game, 2, "Aliens")));
			Assert.Contains("Fnt_Name: SpriteText \"Baseball Orange\"", game.Run("click Btn_Right", "dump DictionaryFrame"));
			game.Run("click Btn_Left");

			// the apple's card in colour with its stats, the unseen big apple's card a silhouette
			screen = game.Run("click Frame1", "frames 30", "dump MiniBox_Dictionary(Clone)");
			Assert.Contains("Fnt_Name: SpriteText \"Apple\"", screen);
			Assert.Contains("Fnt_Damage: SpriteText \"10\"", screen);
			Assert.Equal(3f, Brightness(GameSession.Field(game.Find("MiniDictionary_Fruit"), "Ps_Fruits")));
			Close(game, "key Escape");
			Assert.Null(game.Find("MiniBox_Dictionary"));
			screen = game.Run("click Frame2", "frames 30", "dump MiniBox_Dictionary(Clone)");
			Assert.Contains("Fnt_Name: SpriteText \"Office Apple\"", screen);
			Assert.Equal(0f, Brightness(GameSession.Field(game.Find("MiniDictionary_Fruit"), "Ps_Fruits")));
		}
	}

	// A helper found in a capsule and set in the first slot.
	static void WithPet(GameSession game)
	{
		((IList)game.Static("GameData", "pets")).Add(Activator.CreateInstance(game.Game.GetType("Pet"), 3));
		game.StaticCall("UnityEngine.PlayerPrefs", "SetInt", "Selected_Pet0", 0);
	}

	static int PetValue(GameSession game, string field)
	{
		return (int)GameSession.Call(GameSession.Field(((IList)game.Static("GameData", "pets"))[0], field), "get");
	}

	[Fact]
	public void PassiveOfAHelperIsRerolledForGemsAndRefusedWhenShort()
	{
		using (GameSession game = LobbyAt(null, WithPet, "Cash", 14))
		{
			game.Run("click Btn_Play", "frames 30", "click Stage1-1", "frames 30", "click Btn_Next", "frames 30");
			string screen = game.Run("click Btn_Passive", "frames 30", "dump MessageBox_PassiveInfo(Clone)");
			Assert.Contains("Fnt_Name: SpriteText \"Fire Bunny\"", screen);
			// the first change costs 5 gems, the next 10: 9 left, refused
			screen = game.Run("click Btn_ChangePassive0", "frames 30", "dump MessageBox_PassiveChange(Clone)");
			Assert.Contains("Fnt_Price: SpriteText \"5\"", screen);
			screen = game.Run("click Btn_Change", "frames 10", "dump MessageBox_PassiveChange(Clone)");
			Assert.Equal(9, game.User("Cash"));
			Assert.Equal(1, PetValue(game, "PassiveChangeCount"));
			Assert.Contains("Fnt_Price: SpriteText \"10\"", screen);
			game.Run("click Btn_Change", "frames 10");
			Assert.Contains("\"Not enough gems. Buy more?\"", Screen(game, "MessageBox_YesNo(Clone)"));
			Assert.Equal(9, game.User("Cash"));
			Assert.Equal(1, PetValue(game, "PassiveChangeCount"));
			Close(game, "click Btn_No");

			// the list of the passives there are
			screen = game.Run("click Btn_PassiveList", "frames 10", "dump MessageBox_PassiveList(Clone)");
			Assert.Equal(14, screen.Split('\n').Count(l => l.Contains("LIC_Passive(Clone): UIListItemContainer LIC_PassiveInfo")));
		}
	}

	[Fact]
	public void AfterTheSeventhStampTheCardStartsAgain()
	{
		using (GameServerHost server = GameSession.Server())
		{
			// the whole card stamped, the last stamp yesterday
			using (GameSession game = LobbyAt(Prefs(GiftTakenOn(DateTime.Now.AddDays(-1))), null, "DailyGiftCount", 7, "DailyGiftDayChecker", 7))
			{
				Assert.DoesNotContain("Stamp", Screen(game, "MessageBox_DailyGift(Clone)"));
				int cash = game.User("Cash");
				game.Run("click Btn_Action", "frames 60");
				Assert.Equal(cash + 5, game.User("Cash"));
				Assert.Equal(1, game.User("DailyGiftCount"));
			}
		}
	}

	[Fact]
	public void TheAllClearBoxWaitsForAllThreeAndANewServerDayBringsNewMissions()
	{
		using (GameServerHost server = GameSession.Server())
		{
			string prefs = Prefs(GiftTakenOn(DateTime.Now));
			using (GameSession game = LobbyAt(prefs))
			{
				object daily = game.Find("Mng_DailyMission");
				IList missions = (IList)GameSession.Call(daily, "GetMission");
				for (int i = 0; i < 2; i++)
					GameSession.Call(daily, "AddValue", GameSession.Field(missions[i], "mKind"), GameSession.Call(GameSession.Field(missions[i], "GoalCount"), "get"));
				// on the map the mission box opens by itself: two rewards wait, the all-clear box not yet
				string screen = game.Run("click Btn_Play", "frames 30", "dump MessageBox_DailyMission(Clone)");
				Assert.Contains("PgBar_AllClear: UIProgressBar \"2/3\"", screen);
				Assert.Equal(2, screen.Split('\n').Count(l => l.Contains("Btn_GetReward: UIButton")));
				Assert.DoesNotContain("Btn_GetAllClearReward", screen);
				int gold = game.User("Gold");
				GameSession.Call(daily, "AllClearGetReward");
				Assert.Equal(gold, game.User("Gold"));
			}
			server.Service.ClockOffset = TimeSpan.FromDays(1);
			using (GameSession game = LobbyAt(prefs))
			{
				IList missions = (IList)GameSession.Call(game.Find("Mng_DailyMission"), "GetMission");
				Assert.Equal(3, missions.Count);
				foreach (object mission in missions)
					Assert.Equal(0, (int)GameSession.Call(GameSession.Field(mission, "ClearFlag"), "get"));
				Assert.Contains("NewMissionFlag = 1", game.Run("prefs"));
			}
		}
	}

	[Fact]
	public void ANewDaysMissionsMarkTheMissionButtonOnAMapOpenedAfterAStage()
	{
		using (GameSession game = new GameSession(Prefs()))
		{
			game.Game.GetType("Setting").GetField("MainSceneState").SetValue(null, 1);
			game.Run("key Space", "frames 60");
			Assert.Contains("NewIcon(Clone):", Screen(game, "Btn_Mission"));
		}
	}

	[Fact]
	public void AFillingBottleLightsTheJuiceBadgeAndTheHomeMenusNewBadge()
	{
		// the refrigerator's lesson done, the apple bottle a third full
		using (GameSession game = LobbyAt(null, g => { object t = g.Static("GameData", "tutorial"); t.GetType().GetField("GetRefrigerator").SetValue(t, 1); }, "KillAppleCount", 30))
		{
			game.Run("click Btn_Play", "frames 30");
			Assert.Contains("NewIcon:", Screen(game, "Btn_HomeMenu"));
			Assert.Contains("NewIcon:", Screen(game, "Btn_Refrigerator"));
			Assert.DoesNotContain("NewIcon:", Screen(game, "Btn_Cat"));
		}
	}

	[Fact]
	public void TheOptionsShowTheClientVersion()
	{
		using (GameSession game = Lobby())
			Assert.Contains("Fnt_Version: SpriteText \"Ver - 1.0.0\"", game.Run("click Btn_OptionMenu", "click Btn_Option", "frames 30", "dump MessageBox_Option(Clone)"));
	}

	[Fact]
	public void TheNewPlayersOwnHeroIsInTheBook()
	{
		using (GameSession game = Lobby("ClearRound", 8))
		{
			game.Run("click Btn_Play", "frames 30", "click Btn_MiniSATI", "frames 30", "click Btn_Book", "frames 30", "click RBtn_SATIView");
			// hero 0 in colour, hero 1 (not had yet) a silhouette
			Assert.Equal(3f, Brightness(FrameSprite(game, 0, "Satis")));
			Assert.Equal(0f, Brightness(FrameSprite(game, 1, "Satis")));
		}
	}
}
