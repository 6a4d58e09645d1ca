// The lobby's store, reward and record boxes: seeds, sale store and packages, cubes, ranking, stats,
// upgrades and the first upgrade tutorial, started from the lobby as the player reaches them.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

public class StoreBoxTests : IDisposable
{
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	// A player past the first forced stage, in the lobby. What earlier play left (gold, gems,
	// cleared rounds...) is set before the start and stored by the game's own save.
	static GameSession Lobby(params object[] userValues)
	{
		return Lobby(null, userValues);
	}

	static GameSession Lobby(Action<GameSession> earlierPlay, params object[] userValues)
	{
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(prefs, "FirstForceGameStart\tint\t1\n");
		GameSession game = new GameSession(prefs);
		for (int i = 0; i + 1 < userValues.Length; i += 2) SetUser(game, (string)userValues[i], (int)userValues[i + 1]);
		if (earlierPlay != null) earlierPlay(game);
		Save(game);
		game.Run("key Space", "frames 240");
		return game;
	}

	// Calls the method of that name whose parameters take the arguments (one of several overloads).
	static object Invoke(object target, string method, params object[] args)
	{
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name != method || ps.Length != args.Length) continue;
			bool fits = true;
			for (int i = 0; i < ps.Length; i++) fits &= ps[i].ParameterType.IsInstanceOfType(args[i]);
			if (fits) return m.Invoke(target, args);
		}
		throw new MissingMethodException(method);
	}

	// A cube of that grade given as the refrigerator gives it.
	static void Cube(GameSession game, string grade)
	{
		Invoke(game.Find("Mng_Cube"), "Create", Enum.Parse(game.Game.GetType("CV+CUBE", true), grade), "Refrigerator");
	}

	// The back stack takes one close each half second of real time.
	static void Pause()
	{
		Thread.Sleep(600);
	}

	static void Save(GameSession game)
	{
		game.StaticCall("GameData", "SaveGameData");
	}

	static void SetUser(GameSession game, string field, int value)
	{
		GameSession.Call(GameSession.Field(game.Static("GameData", "userinfo"), field), "set", value);
	}

	static object Record(GameSession game)
	{
		return game.StaticCall("RecordManager", "GetRecord");
	}

	// Today's daily gift was already taken, so the server's new day opens no gift box over the lobby.
	static void GiftTaken(GameSession game)
	{
		game.StaticCall("UnityEngine.PlayerPrefs", "SetString", "DailyGift", "{\"DailyGift\":\"" + DateTime.Now.ToString("yyyyMMdd") + "\"}");
	}

	// The Ready box of a stage on the map.
	static string Ready(GameSession game, string stage)
	{
		return game.Run("click Btn_Play", "frames 10", "click " + stage, "frames 30", "dump MessageBox_Ready");
	}

	[Fact]
	public void SeedsBuyGoldForGemsInEachTierAndOfferTheGemPage()
	{
		using (GameSession game = Lobby("Cash", 86))
		{
			Ready(game, "Stage1-1");
			// the gold "+" of the Ready box
			string screen = game.Run("send _Ready OpenGoldChargingPage", "frames 30", "dump view_GetSeed");
			Assert.Contains("Fnt_Count: SpriteText \"60,000\"", screen);
			Assert.Contains("Fnt_Price: SpriteText \"50\"", screen);

			game.Run("click Btn_Action", "send view_GetSeed Charge1", "send view_GetSeed Charge2", "send view_GetSeed Charge3", "send view_GetSeed Charge4", "frames 60");
			Assert.Equal(0, game.User("Cash"));
			Assert.Equal(1000 + 5500 + 11000 + 24000 + 60000, game.User("Gold"));
			Assert.Contains("fnt_Gold: SpriteText \"101,500\"", game.Run("dump MessageBox_Select"));

			// short of gems: refused, and the offer leads to the gem page
			screen = game.Run("click Btn_Action", "frames 10", "dump MessageBox_YesNo(Clone)");
			Assert.Contains("\"Not enough gems. Buy more?\"", screen);
			Assert.Equal(101500, game.User("Gold"));
			screen = game.Run("click Btn_Ok", "frames 30", "dump view_GetGemSeed");
			Assert.Contains("Fnt_Price: SpriteText \"$0.99\"", screen);
		}
	}

	[Fact]
	public void SaleStoreListsPricedPacksAndPaysTheBatteryPackForGems()
	{
		using (GameSession.Server())
		using (GameSession game = Lobby(GiftTaken, "Cash", 40))
		{
			game.Until(() => (bool)GameSession.Field(game.Find("Mng_Server"), "OnServerStatus"));
			string screen = game.Run("send Mng_BtnFunction GoSaleStore", "frames 30", "dump MessageBox_SaleStore(Clone)");
			Assert.Contains("Fnt_ElecCount: SpriteText \"x5\"", screen);
			Assert.Contains("Fnt_ElecPrice: SpriteText \"30\"", screen);
			Assert.Contains("Fnt_SATIPrice: SpriteText \"$2.99\"", screen);
			Assert.Contains("Fnt_SATIPrice: SpriteText \"$9.99\"", screen);
			int battery = game.User("Fatigability");

			game.Run("click Btn_Action", "frames 10");
			Assert.Equal(10, game.User("Cash"));
			Assert.Equal(1000, game.User("Gold"));
			Assert.Equal(battery + 5, game.User("Fatigability"));

			// a limited package is bought in the store: its box shows the contents and price, and
			// the purchase stays unpaid
			screen = game.Run("send MessageBox_SaleStore(Clone) ShowLimitedPackageGold", "frames 30", "dump MessageBox_LimitedPackage(Clone)");
			Assert.Contains("Fnt_Gold: SpriteText \"x20000\"", screen);
			Assert.Contains("Fnt_Price: SpriteText \"$2.99\"", screen);
			game.Run("click Btn_Buy", "frames 60");
			Assert.Equal(10, game.User("Cash"));
			Assert.Equal(0, game.User("IsCheckPurchaseLimitedPackage_gold"));
		}
	}

	[Fact]
	public void SaleStoreRefusesAPackShortOfGems()
	{
		using (GameSession.Server())
		using (GameSession game = Lobby(GiftTaken, "Cash", 20))
		{
			game.Until(() => (bool)GameSession.Field(game.Find("Mng_Server"), "OnServerStatus"));
			// short of gems: the offer of the gem page, or (half the time) of the limited gold package
			string screen = game.Run("send Mng_BtnFunction GoSaleStore", "frames 30", "click Btn_Action", "frames 10", "dump Mng_MessageBox");
			Assert.True(screen.Contains("Fnt_Message: SpriteText \"Not enough gems. Buy more?\"") || screen.Contains("Fnt_Title: SpriteText \"Not Enough Gold\""), screen);
			Assert.Equal(20, game.User("Cash"));
			Assert.Equal(0, game.User("Gold"));
		}
	}

	[Fact]
	public void RankingOfTheReadyBoxListsTheBotsAndThePlayersBest()
	{
		using (GameSession.Server())
		using (GameSession game = Lobby(GiftTaken))
		{
			// stage 1-1 played once for 700 points
			object record = game.StaticCall("StageManager", "GetStageRecord", 0, 0, 0);
			GameSession.Call(record, "AddPlayResult", true, 700, 0, game.StaticCall("StageManager", "GetStageInfo", 0, 0, 0));
			game.StaticCall("StageManager", "SetStageRecord", record);

			// not logged in: the box offers the login, with its reward, instead of a ranking
			Assert.Contains("Fnt_Reward: SpriteText \"+10\"", Ready(game, "Stage1-1"));
			game.Run("click Btn_FacebookLogin");
			game.Until(() => game.Run("dump ScList_Rank").Contains("Scientist"));
			string ranks = game.Run("dump ScList_Rank");
			string[] rows = ranks.Split(new[] { "LIC_RankBot(Clone)" }, StringSplitOptions.None);
			Assert.Equal(7, rows.Length);
			Assert.Contains("Fnt_Name: SpriteText \"Townsman\"", rows[1]);
			Assert.Contains("Fnt_Score: SpriteText \"1,000\"", rows[1]);
			Assert.Contains("Fnt_Rank: SpriteText \"3\"", rows[3]);
			Assert.Contains("Fnt_Score: SpriteText \"700\"", rows[3]);
			Assert.DoesNotContain("UIBot", rows[3]);
		}
	}

	[Fact]
	public void CubesOfEachGradeOpenOnTapAndPayTheirPrize()
	{
		using (GameSession game = Lobby())
		{
			foreach (string grade in new[] { "BRONZE", "SILVER", "GOLD" })
			{
				Cube(game, grade);
				string screen = game.Run("frames 5", "dump CubeEffect(Clone)");
				Assert.Contains("Fnt_TapToOpen: SpriteText \"Tap to open\"", screen);
				Assert.Contains("CubeRewardItem(Clone)", screen);

				screen = game.Run("click Btn_Tap", "frames 150", "dump CubeEffect(Clone)");
				Assert.Contains("Fnt_TapToContinue: SpriteText \"Tap to continue\"", screen);
				Assert.DoesNotContain("\"Tap to open\"", screen);
				Pause();
				Assert.Contains("no active object", game.Run("click Btn_Tap", "frames 10", "dump CubeEffect(Clone)"));
			}
			Assert.Equal(3u, GameSession.Field(Record(game), "CountGetCube"));
			Assert.Contains("PlayerRecord = ", game.Run("prefs"));
		}
	}

	[Fact]
	public void CubeRollsPayTheBandOfTheirGradesTable()
	{
		using (GameSession game = Lobby())
		{
			object cubes = game.Find("Mng_Cube");
			Type cv = game.Game.GetType("CV", true);
			Func<string, int> value = name => (int)cv.GetField(name).GetValue(null);
			Func<string, int[]> table = name => (int[])cv.GetField(name).GetValue(null);

			// the gold band pays 80 to 120 % of one of the grade's gold amounts
			GameSession.Call(cubes, "Bronze", 10f);
			int paid = game.User("Gold");
			Assert.Contains(table("BronzeGolds"), g => paid >= (int)(g * 0.8f) && paid < (int)(g * 1.2f));

			// the bronze gem band pays its single gem amount
			GameSession.Call(cubes, "Bronze", 46.5f);
			Assert.Equal(table("BronzeCashs")[0], game.User("Cash"));

			// the top of each roll is the jackpot: gold for bronze and silver, gems for gold
			GameSession.Call(cubes, "Bronze", 99.95f);
			Assert.Equal(paid + value("BronzeJackpot"), game.User("Gold"));
			GameSession.Call(cubes, "Silver", 99.95f);
			Assert.Equal(paid + value("BronzeJackpot") + value("SilverJackpot"), game.User("Gold"));
			GameSession.Call(cubes, "Gold", 99.95f);
			Assert.Equal(table("BronzeCashs")[0] + value("GoldJackpot"), game.User("Cash"));

			// a box still on screen keeps the next one shut
			Assert.False((bool)GameSession.Call(cubes, "IsAvailableOpenCube"));
		}
	}

	[Fact]
	public void PlayerStatsShowTheLifetimeRecords()
	{
		// earlier play: 12 games, best score 45,678, 321 apples, 2 cubes
		Action<GameSession> earlierPlay = g =>
		{
			object record = Record(g);
			record.GetType().GetField("CountPlay").SetValue(record, 12u);
			record.GetType().GetField("BestScore").SetValue(record, 45678);
			record.GetType().GetField("KillCount_Apple").SetValue(record, 321u);
			record.GetType().GetField("CountGetCube").SetValue(record, 2u);
			g.StaticCall("RecordManager", "SetRecord", record);
		};
		using (GameSession game = Lobby(earlierPlay))
		{
			// a cube opened now counts too
			Cube(game, "BRONZE");
			game.Run("frames 5", "click Btn_Tap", "frames 150", "click Btn_Tap", "frames 10");

			string screen = game.Run("click Btn_OptionMenu", "click Btn_State", "frames 30", "dump MessageBox_State(Clone)");
			// play time, games, stage, gold, gems, bought gold, bought gems, cubes, ...
			Assert.Contains("Fnt_State_Common: SpriteText \"Play time\\nGames played\\nStages cleared", screen);
			Assert.Matches("Fnt_State_Common_Value: SpriteText \"0h 0m [0-9]+s\\\\n12\\\\n1\\\\n", screen);
			Assert.Contains("\\n0\\n0\\n3\\n0\\n0\\n", screen);
			Assert.Contains("Fnt_State_Record_Value: SpriteText \"0 combo\\n0\\n45,678\\n0\"", screen);
			Assert.Contains("Fnt_State_AlienCount_Value: SpriteText \"0\\n321\\n0", screen);
		}
	}

	[Fact]
	public void UpgradesOfHeroShieldAndPetCostTheirGoldAndRaiseTheLevel()
	{
		// earlier play: a pet, picked for the team
		Action<GameSession> earlierPlay = g =>
		{
			GameSession.Call(g.Static("GameData", "pets"), "Add", Activator.CreateInstance(g.Game.GetType("Pet", true), 0));
			g.StaticCall("UnityEngine.PlayerPrefs", "SetInt", "Selected_Pet0", 0);
		};
		using (GameSession game = Lobby(earlierPlay, "Gold", 1000, "ClearRound", 5))
		{
			object pet = GameSession.Call(game.Static("GameData", "pets"), "get_Item", 0);
			object hero = GameSession.Call(game.Static("GameData", "satis"), "get_Item", 0);

			Ready(game, "Stage1-4");
			game.Run("click Btn_Next", "frames 30");
			int price = int.Parse((string)game.StaticCall("Mng_Price", "SATIPrice", 0));
			game.Run("click Btn_SATI", "frames 10", "click Btn_SATIUpgrade", "frames 10");
			Assert.Equal(1, GameSession.Call(GameSession.Field(hero, "Level"), "get"));
			int gold = 1000 - price;
			Assert.Equal(gold, game.User("Gold"));

			int earth = int.Parse((string)game.StaticCall("Mng_Price", "EarthPrice", 0));
			game.Run("click Btn_Earth", "frames 10", "click Btn_EarthUpgrade", "frames 10");
			Assert.Equal(1, game.User("EarthLevel"));
			gold -= earth;
			Assert.Equal(gold, game.User("Gold"));

			int petPrice = int.Parse((string)game.StaticCall("Mng_Price", "MiniSATIPrice", 0, GameSession.Call(pet, "GetClass")));
			game.Run("click Btn_Pet", "frames 10", "click Btn_MiniSATIUpgrade", "frames 10");
			Assert.Equal(1, GameSession.Call(GameSession.Field(pet, "Level"), "get"));
			Assert.Equal(gold - petPrice, game.User("Gold"));
		}
	}

	[Fact]
	public void UpgradeShortOfGoldIsRefusedAndOffersTheSeedsAndTheCapStopsIt()
	{
		using (GameSession game = Lobby("Gold", 10, "ClearRound", 5, "EarthLevel", 29))
		{
			Ready(game, "Stage1-4");
			game.Run("click Btn_Next", "frames 30");
			Assert.Contains("\"It is already at the highest level.\"", game.Run("click Btn_Earth", "frames 10", "click Btn_EarthUpgrade", "frames 10", "dump MessageBox_Yes(Clone)"));
			Assert.Equal(29, game.User("EarthLevel"));
			game.Run("click Btn_Ok", "frames 30");
			Pause();

			string screen = game.Run("click Btn_SATI", "frames 10", "click Btn_SATIUpgrade", "frames 10", "dump MessageBox_YesNo(Clone)");
			Assert.Contains("\"Not enough gold. Buy more?\"", screen);
			Assert.Equal(10, game.User("Gold"));
			Assert.Contains("view_GetSeed: MB_Select_GetSeed", game.Run("click Btn_Ok", "frames 30", "dump MessageBox_Select"));
		}
	}

	[Fact]
	public void FirstUpgradeTutorialLeadsStepByStepAndIsNotShownAgain()
	{
		using (GameSession game = Lobby("ClearRound", 3))
		{
			Ready(game, "Stage1-4");
			string screen = game.Run("click Btn_Next", "frames 60", "dump TalkBalloon");
			Assert.Contains("Fnt_Note: SpriteText \"Let's make your team stronger.\"", screen);
			Assert.Contains("\"You are short of gold. Here is some to practice with.\"", game.Run("click Btn_TalkBalloon", "frames 30", "dump TalkBalloon"));

			// the practice gold, then the finger on the hero tab, its upgrade, the shield tab, its upgrade
			game.Run("click Btn_TalkBalloon", "frames 30");
			Assert.Contains("Btn_Click", game.Run("dump Finger"));
			int gold = game.User("Gold");
			Assert.True(gold > 0);
			for (int step = 0; step < 4; step++) game.Run("click Btn_Click", "frames 30");
			Assert.Equal(0, game.User("Gold"));
			Assert.Equal(1, GameSession.Call(GameSession.Field(GameSession.Call(game.Static("GameData", "satis"), "get_Item", 0), "Level"), "get"));
			Assert.Equal(1, game.User("EarthLevel"));
			Assert.Contains("\"Upgraded! The Earth is safer now.\"", game.Run("frames 30", "dump TalkBalloon"));
			Assert.Contains("no active object", game.Run("click Btn_TalkBalloon", "frames 30", "dump TalkBalloon"));
			Assert.Equal(1, GameSession.Field(game.Static("GameData", "tutorial"), "SATI_Shield_Upgrade"));

			// the box again: no lesson
			Pause();
			game.Run("click Btn_Exit", "frames 30");
			Assert.Contains("_Ready: MB_Ready_Ready", Ready(game, "Stage1-4"));
			Assert.Contains("_Start: MB_Ready_Start", game.Run("click Btn_Next", "frames 60", "dump MessageBox_Ready"));
			Assert.Contains("no active object", game.Run("dump TalkBalloon"));
		}
	}

	[Fact]
	public void SpecialOfferPaysTheRateOfTheBaseItShows()
	{
		using (GameSession game = Lobby("ClearEpisode", 1, "ClearRound", 5))
		{
			string screen = game.Run("click Btn_Play", "frames 30", "dump MessageBox_SpecialPurchase(Clone)");
			Assert.Contains("Fnt_BaseGemCount: SpriteText \"20\"", screen);
			Assert.Contains("Fnt_BonusRate: SpriteText \"250%\"", screen);
			Assert.Contains("Fnt_BonusGemCount: SpriteText \"50\"", screen);
			Assert.Equal(new[] { 50, 60, 70 }, (int[])game.Static("CV", "SpecialGemPurchaseCount"));
		}
	}

	[Fact]
	public void TheMapsSaleStoreButtonOpensTheSaleStoreWhoseLimitedPackageIsLeftByItsExit()
	{
		using (GameSession.Server())
		using (GameSession game = Lobby(GiftTaken))
		{
			game.Until(() => (bool)GameSession.Field(game.Find("Mng_Server"), "OnServerStatus"));
			game.Run("click Btn_Play", "frames 30", "click Btn_SaleStore", "frames 30");
			Assert.Contains("MessageBox_SaleStore(Clone): MessageBox_SaleStore", game.Run("dump Mng_MessageBox"));
			game.Run("send MessageBox_SaleStore(Clone) ShowLimitedPackageGold", "frames 30");
			Pause();
			Assert.Contains("no active object", game.Run("click Btn_LimitedPackageExit", "frames 30", "dump MessageBox_LimitedPackage(Clone)"));
			Assert.Contains("MessageBox_SaleStore(Clone): MessageBox_SaleStore", game.Run("dump MessageBox_SaleStore(Clone)"));
		}
	}
}
