// The home scene (6: furniture, farming, cats) and the helpers (pets: inventory, upgrade, sell, fusion, pickup).
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using Xunit;

public class HomeTests : IDisposable
{
	public void Dispose()
	{
		// The proxy variable is process-wide, so it is cleared after each test and the next Lobby
		// call sets up its own.
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	// A returning player past stage 1-14 (the home and its furniture are open, the cat and TV lessons
	// done), on the lobby's stage map. The special offer was bought before, so it does not open.
	static GameSession Lobby(string prefs = null, int gold = 0, int cash = 0, bool server = false)
	{
		// without a server of the test's own, the game's server names go to a closed port (the server is down)
		if (Environment.GetEnvironmentVariable("http_proxy") == null)
		{
			// Port 0 gets a free port; the host is disposed at once, so the proxy points at a port
			// nothing listens on.
			using (GameServerHost gone = new GameServerHost(0)) Proxy(gone.Port);
		}
		// Each call without a path gets its own temporary prefs file.
		prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		// An existing file is left as it is, so a second session on the same path keeps what the
		// first one saved.
		if (!File.Exists(prefs)) File.WriteAllText(prefs, "FirstForceGameStart\tint\t1\nSpecialPurchaseLevel\tint\t-1\n");
		GameSession game = new GameSession(prefs);
		game.Run("key Space", "frames 200");
		// with the server the day's gift opens first (its opening holds the input a moment)
		if (server) ServerStatus(game);
		game.Run("frames 30");
		// The progress and balances are set after the load, so they replace whatever the save
		// held.
		Set(game, "ClearRound", 14);
		Set(game, "Gold", gold);
		Set(game, "Cash", cash);
		object tutorial = game.Static("GameData", "tutorial");
		// Setting these lesson fields to 1 marks them done so no lesson interrupts the tests.
		foreach (string lesson in new[] { "GetCat", "GetTV", "GetRefrigerator", "MiniSATIPickup", "MiniSATIUpgrade" })
			tutorial.GetType().GetField(lesson).SetValue(tutorial, 1);
		// The returned session is on the stage map with the lobby's buttons in reach.
		game.Run("click Btn_Play", "frames 30");
		return game;
	}

	static string GoHome(GameSession game)
	{
		// The frame log is returned so callers can check the order in which scenes loaded.
		return game.Run("click Btn_HomeMenu", "click Btn_GoHome", "frames 120");
	}

	static int Get(GameSession game, string field)
	{
		// User values are wrapped objects, read with their get method and written with set.
		return (int)GameSession.Call(GameSession.Field(game.Static("GameData", "userinfo"), field), "get");
	}

	static void Set(GameSession game, string field, int value)
	{
		GameSession.Call(GameSession.Field(game.Static("GameData", "userinfo"), field), "set", value);
	}

	static IList Pets(GameSession game)
	{
		return (IList)game.Static("GameData", "pets");
	}

	static void AddPet(GameSession game, int type, int level)
	{
		// The pet is made with its type and given its level, then added straight to the owned list
		// without going through the game's screens.
		object pet = Activator.CreateInstance(game.Game.GetType("Pet"), type);
		GameSession.Call(GameSession.Field(pet, "Level"), "set", level);
		Pets(game).Add(pet);
	}

	static int PetValue(object pet, string field)
	{
		return (int)GameSession.Call(GameSession.Field(pet, field), "get");
	}

	// The frame a sprite (an active object of that name) shows.
	static int Frame(GameSession game, string name)
	{
		object go = game.StaticCall("UnityEngine.GameObject", "Find", name);
		// The GetComponent(Type) overload is picked by its parameter types, since a name-only
		// lookup would be ambiguous.
		object sprite = go.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(go, new object[] { game.Game.GetType("PackedSprite") });
		return (int)GameSession.Field(sprite, "curAnim");
	}

	// A tap on the N-th slot of the inventory (the slots all carry a button named Btn_Action).
	static void TapPet(GameSession game, int n)
	{
		// "#n" picks the n-th of the same-named buttons, counted from 0.
		game.Run("click Btn_Action#" + n, "frames 30");
	}

	static void Proxy(int port)
	{
		// The game's HTTP requests go through this proxy, so the port decides which server
		// answers.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	// Frames until the server status is in (the server answers in real time, frames run in game time).
	static void ServerStatus(GameSession game)
	{
		object mng = game.Find("Mng_Server");
		// Frames run until the server manager reports a status.
		game.Until(() => (bool)GameSession.Field(mng, "OnServerStatus"));
	}

	[Fact]
	public void TheHomeButtonGoesHomeThroughTheLoadingSceneAndBackWithThePlacedFurniture()
	{
		using (GameSession game = Lobby())
		{
			// a TV bought earlier and placed; the refrigerator's choice is a colour not owned
			((IList)game.Static("GameData", "furniture")).Add(Activator.CreateInstance(game.Game.GetType("FURNITURE"), 8, 2, 0));
			// TV's choice is the owned colour 2, while REFRIGERATOR names colour 3, which is not
			// owned.
			game.StaticCall("UnityEngine.PlayerPrefs", "SetInt", "TV", 2);
			game.StaticCall("UnityEngine.PlayerPrefs", "SetInt", "REFRIGERATOR", 3);

			string log = GoHome(game);
			// The loading scene 4 comes before the home scene 6.
			Assert.True(log.IndexOf("Loaded scene 4") < log.IndexOf("Loaded scene 6"), log);
			string screen = game.Run("dump House", "prefs");
			Assert.Contains("scene 6 ", screen);
			Assert.Contains("TV: UIFurnitureState", screen);
			// The TV shows the owned colour's frame.
			Assert.Equal(2, Frame(game, "Ps_TV"));
			// The refrigerator falls back to colour 0, and its stored choice is reset to 0 as
			// well.
			Assert.Equal(0, Frame(game, "Ps_REFRIGERATOR"));
			Assert.Contains("REFRIGERATOR = 0", screen);

			log = game.Run("click Btn_HomeFromStage", "frames 120");
			// The way back passes through the loading scene 4 again into the map, scene 2.
			Assert.True(log.IndexOf("Loaded scene 4") < log.IndexOf("Loaded scene 2"), log);
			screen = game.Run("dump Mng_Main");
			Assert.Contains("scene 2 ", screen);
			Assert.Contains("_Stage:", screen);
		}
	}

	[Fact]
	public void AFurniturePieceIsBoughtWithGemsPlacedAndKeptInTheSave()
	{
		string prefs;
		using (GameSession game = Lobby(cash: 20))
		{
			prefs = game.PrefsPath;
			GoHome(game);
			Assert.Contains("Btn_ChangeTV", game.Run("click Btn_Furniture", "frames 30", "dump Go_IconBtns"));
			// "click 1" chooses colour 1 of the TV.
			string box = game.Run("click Btn_ChangeTV", "frames 30", "click 1", "dump MessageBox_Furniture");
			Assert.Contains("Fnt_FurnitureName: SpriteText \"Small TV\"", box);
			Assert.Contains("Btn_Buy_Cash: UIButton \"15\"", box);

			box = game.Run("click Btn_Buy_Cash", "dump MessageBox_Furniture", "prefs");
			Assert.Contains("Btn_Buy_Cash: UIButton \"Selected\"", box);
			Assert.Contains("TV = 1", box);
			// 20 − 15 = 5 gems.
			Assert.Equal(5, Get(game, "Cash"));
			Assert.Equal(1, Frame(game, "Ps_TV"));
		}
		// The test never saves explicitly, so the purchase itself wrote the save read here.
		using (GameSession game = new GameSession(prefs))
		{
			Assert.Contains(((IList)game.Static("GameData", "furniture")).Cast<object>(),
				f => (int)GameSession.Field(f, "Number") == 8 && (int)GameSession.Field(f, "Index") == 1);
			Assert.Equal(5, Get(game, "Cash"));
		}
	}

	[Fact]
	public void PlacedFurnitureYieldsGoldOverServerTimeCollectedOncePerPeriod()
	{
		using (GameServerHost server = new GameServerHost(0))
		{
			// From here the game's requests reach this test's server instead of the closed port.
			Proxy(server.Port);
			string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
			using (GameSession game = Lobby(prefs, server: true))
			{
				GoHome(game);
				// never collected: the TV is full (100 gold)
				Assert.Contains("Farm_TV:", game.Run("dump Go_FarmIcons"));
				game.Run("click Farm_TV");
				Assert.Equal(100, Get(game, "Gold"));
				// After collecting, the icon is gone and a second click adds nothing.
				Assert.DoesNotContain("Farm_TV:", game.Run("frames 90", "click Farm_TV", "dump Go_FarmIcons"));
				Assert.Equal(100, Get(game, "Gold"));
				// The save keeps the moment of collection for the next session.
				game.StaticCall("GameData", "SaveGameData");
			}

			// an hour later on the server's clock: 60 minutes at 0.5 gold a minute
			server.Service.ClockOffset = TimeSpan.FromHours(1);
			using (GameSession game = new GameSession(prefs))
			{
				game.Run("key Space", "frames 200");
				ServerStatus(game);
				game.Run("click Btn_Play", "frames 30");
				GoHome(game);
				Assert.Contains("Farm_TV:", game.Run("dump Go_FarmIcons"));
				game.Run("click Farm_TV");
				// 100 + 30: the earlier collection and the hour's yield.
				Assert.Equal(130, Get(game, "Gold"));
			}
		}
	}

	[Fact]
	public void TheCatGoesOutAndComesBackAfterItsTimeWithAReward()
	{
		using (GameServerHost server = new GameServerHost(0))
		{
			Proxy(server.Port);
			string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
			using (GameSession game = Lobby(prefs, server: true))
			{
				// the cat lesson placed the first cat and sent it out
				((IList)game.Static("GameData", "furniture")).Add(Activator.CreateInstance(game.Game.GetType("FURNITURE"), 2, 0, 0));
				// Setting the return time with 0 starts the trip.
				game.StaticCall("GameData", "SetCatRuturnTime", 0);

				string box = game.Run("click Btn_HomeMenu", "click Btn_Cat", "frames 60", "dump MessageBox_CatReward(Clone)");
				Assert.Contains("Fnt_Title: SpriteText \"Your cat is out\"", box);
				// The timer starts just under four hours.
				Assert.Contains("Fnt_Timer: SpriteText \"3:59:", box);
				// Nothing is paid while the cat is away.
				Assert.Equal(0, Get(game, "Gold") + Get(game, "Cash"));
			}

			// five hours later on the server's clock the cat is back: the home menu's cat gives its reward
			server.Service.ClockOffset = TimeSpan.FromHours(5);
			using (GameSession game = new GameSession(prefs))
			{
				game.Run("key Space", "frames 200");
				ServerStatus(game);
				string box = game.Run("click Btn_Play", "frames 60", "click Btn_HomeMenu", "click Btn_Cat", "frames 10", "dump MessageBox_CatReward(Clone)");
				Assert.Contains("Fnt_Title: SpriteText \"Your cat is back!\"", box);
				// The shown reward is cut from the text between the label's opening quote and the
				// next quote.
				int shown = int.Parse(box.Split(new[] { "Fnt_Count: SpriteText \"" }, StringSplitOptions.None)[1].Split('"')[0]);
				Assert.True(shown > 0);
				// The reward can come as gold, gems or both, so their sum must equal the shown
				// number.
				Assert.Equal(shown, Get(game, "Gold") + Get(game, "Cash"));
				// and goes out again for four hours
				Assert.InRange((int)game.StaticCall("GameData", "GetRaminTimeOfCat"), -4 * 3600, -4 * 3600 + 60);
			}
		}
	}

	[Fact]
	public void TheOwnedPetsShowInTheirSlotsOneJoinsTheTeamAndARowIsBoughtWithGems()
	{
		using (GameSession game = Lobby(cash: 6))
		{
			AddPet(game, 3, 0);
			AddPet(game, 15, 2);
			AddPet(game, 25, 4);
			// Three pets in an inventory of 12 slots.
			Assert.Contains("Fnt_InventoryCount: SpriteText \"3/12\"", game.Run("click Btn_MiniSATI", "frames 30", "dump View_MiniSATI"));

			// the first team slot: the inventory shows the three pets and the row to buy
			string box = game.Run("click Btn_PetChange0", "frames 30", "dump MessageBox_Inventory(Clone)");
			// Each owned pet shows one "Lv." label, so the number of split pieces minus one counts
			// the pets.
			Assert.Equal(3, box.Split(new[] { "Fnt_Level: SpriteText \"Lv." }, StringSplitOptions.None).Length - 1);
			Assert.Contains("Fnt_Level: SpriteText \"Buy Slot\"", box);
			// Slot 1 holds the second pet added, the type 15 at level 2.
			TapPet(game, 1);
			// The team slot stores the pet's index in the owned list.
			Assert.Contains("Selected_Pet0 = 1", game.Run("prefs"));
			Assert.Contains("Fnt_Name: SpriteText \"Fire Lynx\"", game.Run("dump Info0"));

			// one more row of four for 4 gems
			box = game.Run("click Btn_Inventory", "frames 30", "send MessageBox_Inventory(Clone) BuySlot", "frames 30", "dump MessageBox_MinisatiState(Clone)");
			Assert.Contains("Btn_Shot: UIButton \"4\"", box);
			// One row adds four slots: 12 → 16.
			Assert.Contains("Fnt_InventoryCount: SpriteText \"3/16\"", game.Run("click Btn_Shot", "frames 30", "dump MessageBox_Inventory(Clone)"));
			// 6 − 4 = 2 gems.
			Assert.Equal(2, Get(game, "Cash"));
			Assert.Equal(1, Get(game, "MiniSATIInventoryLevel"));
		}
	}

	[Fact]
	public void APetIsUpgradedForGoldToItsMaximumAndSoldForItsPrice()
	{
		using (GameSession game = Lobby(gold: 5000))
		{
			AddPet(game, 3, 0);
			game.Run("click Btn_MiniSATI", "frames 30", "click Btn_Inventory", "frames 30");
			TapPet(game, 0);
			// The first upgrade from level 0 costs 300 gold.
			Assert.Contains("Fnt_UpgradePrice: SpriteText \"300\"", game.Run("dump MessageBox_MiniSATIInfo(Clone)"));

			// 300 + 600 + 1200 + 2400 gold to level 4, the top
			string box = game.Run("click Btn_Upgrade", "click Btn_Upgrade", "click Btn_Upgrade", "click Btn_Upgrade", "dump MessageBox_MiniSATIInfo(Clone)");
			// 300 + 600 + 1200 + 2400 = 4500, leaving 5000 − 4500 = 500 gold.
			Assert.Contains("Btn_Upgrade: UIButton \"Max Level\"", box);
			Assert.Equal(4, PetValue(Pets(game)[0], "Level"));
			Assert.Equal(500, Get(game, "Gold"));
			// A fifth upgrade is refused, and the gold stays at 500.
			Assert.Contains("\"It is already at the highest level.\"", game.Run("click Btn_Upgrade", "frames 30", "dump"));
			Assert.Equal(500, Get(game, "Gold"));

			// sold for 200 a class a level: 1,000
			box = game.Run("click Btn_Sell", "frames 30", "dump MessageBox_MinisatiState(Clone)");
			Assert.Contains("Fnt_Price: SpriteText \"1,000\"", box);
			game.Run("click Btn_Shot", "frames 30");
			// The sold pet is removed from the list.
			Assert.Equal(0, Pets(game).Count);
			// 500 + 1000 = 1500 gold.
			Assert.Equal(1500, Get(game, "Gold"));
		}
	}

	[Fact]
	public void FusingThreePetsOfAClassGivesOneOfTheNextClass()
	{
		using (GameSession game = Lobby(gold: 1500))
		{
			AddPet(game, 0, 4);
			AddPet(game, 1, 4);
			AddPet(game, 2, 4);
			// Pet type 30 stays out of the fusion and keeps its place at the head of the list.
			AddPet(game, 30, 0);
			game.Run("click Btn_MiniSATI", "frames 30", "click Btn_Fusion", "frames 30");
			for (int i = 0; i < 3; i++)
			{
				// Each material slot is opened first, then the inventory tap fills it with pet i.
				game.Run("click Btn_Stuff0" + i, "frames 30");
				TapPet(game, i);
			}
			Assert.Contains("Fnt_Price: SpriteText \"1,000\"", game.Run("dump MessageBox_FusionLab(Clone)"));
			Assert.Contains("Btn_Shot: UIButton \"1000\"", game.Run("click Btn_Fusion", "frames 30", "dump MessageBox_MinisatiState(Clone)"));
			game.Run("click Btn_Shot", "frames 30");

			// 1500 − 1000 = 500 gold.
			Assert.Equal(500, Get(game, "Gold"));
			// Four pets, three used and one made: 2 left.
			Assert.Equal(2, Pets(game).Count);
			// The new pet comes after the untouched one.
			int type = PetValue(Pets(game)[1], "Type");
			Assert.Equal(1, (int)game.StaticCall("GameData", "GetClassForType", type));

			// the reveal, then a tap shows the new pet
			string name = (string)game.StaticCall("GameData", "SetMiniSATIName", type);
			// The reveal shows the name with an exclamation mark, and only after its animation
			// frames.
			Assert.Contains("Fnt_Name: SpriteText \"" + name + "!\"", game.Run("frames 200", "dump Effect_Fusion(Clone)"));
			Assert.Contains("Fnt_Name: SpriteText \"" + name + "\"", game.Run("click Btn_Tap", "frames 30", "dump MessageBox_MiniSATIInfo(Clone)"));
		}
	}

	// Only the rarity Class_D (pets 22..32) has odds: every draw brings one of those.
	static void OnlyClassD(GameSession game)
	{
		IList table = (IList)game.Static("GameData", "GachaProb");
		for (int rarity = 0; rarity < 5; rarity++)
			table.Add(Activator.CreateInstance(game.Game.GetType("GachaProbInfo"), rarity, rarity == 2 ? 100 : 0));
	}

	[Fact]
	public void ANormalOrRareDrawTakesItsPriceAndAddsAPetFromTheGachaTable()
	{
		using (GameSession game = Lobby(gold: 2500, cash: 30))
		{
			OnlyClassD(game);
			string box = game.Run("click Btn_MiniSATI", "frames 30", "click Btn_CapsuleMachine", "frames 30", "dump MessageBox_MiniSATIPickUp(Clone)");
			// A normal draw costs 2,000 gold and a rare one 25 gems.
			Assert.Contains("Fnt_NormalPrice: SpriteText \"2,000\"", box);
			Assert.Contains("Fnt_RarePrice: SpriteText \"25\"", box);

			game.Run("click Btn_PickupNormal", "frames 60");
			// 2500 − 2000 = 500 gold.
			Assert.Equal(500, Get(game, "Gold"));
			Assert.Equal(1, Pets(game).Count);
			int type = PetValue(Pets(game)[0], "Type");
			Assert.InRange(type, 22, 32);
			// The info box opens on the drawn pet.
			Assert.Contains("Fnt_Name: SpriteText \"" + game.StaticCall("GameData", "SetMiniSATIName", type) + "\"", game.Run("dump MessageBox_MiniSATIInfo(Clone)"));

			game.Run("click Btn_PickupRare", "frames 60");
			// 30 − 25 = 5 gems.
			Assert.Equal(5, Get(game, "Cash"));
			Assert.Equal(2, Pets(game).Count);
			Assert.InRange(PetValue(Pets(game)[1], "Type"), 22, 32);
		}
	}

	[Fact]
	public void DrawsNeedRoomForAllTheirPetsAndUseTicketsFirst()
	{
		using (GameSession game = Lobby(gold: 20000))
		{
			// Seven pets in 12 slots leave 5 free.
			for (int i = 0; i < 7; i++) AddPet(game, i, 0);
			// One normal coupon is owned.
			GameSession.Call(GameSession.Field(game.Static("GameData", "items"), "NormalCapsuleCupon"), "set", 1);
			string box = game.Run("click Btn_MiniSATI", "frames 30", "click Btn_CapsuleMachine", "frames 30", "dump MessageBox_MiniSATIPickUp(Clone)");
			// With a coupon the normal price reads as its use.
			Assert.Contains("Fnt_NormalPrice: SpriteText \"Use\"", box);

			// six pets do not fit in the five free slots
			Assert.Contains("\"Your pet box is full.\"", game.Run("click Btn_PickupContinueNormal", "frames 5", "dump"));
			// The draw of six is refused as a whole: no pet is added and no gold is spent.
			Assert.Equal(7, Pets(game).Count);
			Assert.Equal(20000, Get(game, "Gold"));

			// the ticket pays for one draw, the next ones are paid in gold
			game.Run("click Btn_PickupNormal", "frames 60");
			Assert.Equal(20000, Get(game, "Gold"));
			Assert.Equal(0, PetValue(game.Static("GameData", "items"), "NormalCapsuleCupon"));
			for (int i = 0; i < 4; i++) game.Run("click Btn_PickupNormal", "frames 60");
			Assert.Equal(12, Pets(game).Count);
			// Four paid draws of 2,000 each: 20000 − 8000 = 12000 gold, and 7 + 1 + 4 = 12 pets.
			Assert.Equal(12000, Get(game, "Gold"));

			// full: refused
			game.Run("click Btn_PickupNormal", "frames 60");
			// At 12 of 12 slots a single draw is refused too, and nothing is charged.
			Assert.Equal(12, Pets(game).Count);
			Assert.Equal(12000, Get(game, "Gold"));
		}
	}

	[Fact]
	public void FurnitureIsRefusedWhenShortOrNotYetOpen()
	{
		using (GameSession game = Lobby(gold: 1000, cash: 10))
		{
			GoHome(game);
			game.Run("click Btn_Furniture", "frames 30", "click Btn_ChangeTV", "frames 30");

			// the next colour needs the one before: nothing to buy yet
			string box = game.Run("click 2", "dump MessageBox_Furniture");
			Assert.Contains("Fnt_FurnitureNote: SpriteText \"Buy the one before it first:\"", box);
			// A colour that cannot be bought yet shows no price.
			Assert.Contains("Btn_Buy_Cash: UIButton \"\"", box);

			// gold waits for level 10 (one level ahead is allowed); gems short
			box = game.Run("click 1", "dump MessageBox_Furniture");
			Assert.Contains("Btn_Buy_Gold: UIButton \"Lv.10\"", box);
			// 10 gems is short of the 15 the TV costs.
			Assert.Contains("\"Not enough gems. Buy more?\"", game.Run("click Btn_Buy_Cash", "frames 30", "dump"));

			// at level 9 the gold button takes 1,500 gold: short
			Set(game, "Level", 9);
			Assert.Contains("Btn_Buy_Gold: UIButton \"1500\"", game.Run("click 1", "dump MessageBox_Furniture"));
			// 1000 gold is short of 1500.
			Assert.Contains("\"Not enough gold. Buy more?\"", game.Run("click Btn_Buy_Gold", "frames 30", "dump"));
			Assert.Equal(1000, Get(game, "Gold"));
			Assert.Equal(10, Get(game, "Cash"));
			// Neither refusal bought the TV.
			Assert.DoesNotContain("TV = 1", game.Run("prefs"));
		}
	}

	[Fact]
	public void UpgradeIsRefusedWhenShortOfGoldAndATeamPetIsNotSold()
	{
		using (GameSession game = Lobby(gold: 299))
		{
			AddPet(game, 3, 0);
			// Pet 0 is placed in the first team slot.
			game.StaticCall("UnityEngine.PlayerPrefs", "SetInt", "Selected_Pet0", 0);
			game.Run("click Btn_MiniSATI", "frames 30", "click Btn_Inventory", "frames 30");
			TapPet(game, 0);
			// 299 gold is one short of the 300 upgrade.
			Assert.Contains("\"Not enough gold. Buy more?\"", game.Run("click Btn_Upgrade", "frames 30", "dump"));
			Assert.Contains("\"This pet is on your team.\"", game.Run("click Btn_Sell", "frames 30", "dump"));
			// Both refusals leave the pet, its level and the gold as they were.
			Assert.Equal(0, PetValue(Pets(game)[0], "Level"));
			Assert.Equal(1, Pets(game).Count);
			Assert.Equal(299, Get(game, "Gold"));
		}
	}

	[Fact]
	public void FusionTakesOnlyTopLevelPetsOfOneClassBelowTheHighestAndItsPrice()
	{
		using (GameSession game = Lobby(gold: 999))
		{
			// The list is, by tap index: 0 type 0 at level 3, 1 type 40, 2 type 11, 3 type 1, 4
			// type 2, 5 type 5, the last five at level 4.
			AddPet(game, 0, 3);		// not at the top level
			AddPet(game, 40, 4);	// the highest class
			AddPet(game, 11, 4);	// class 1
			AddPet(game, 1, 4);
			AddPet(game, 2, 4);
			AddPet(game, 5, 4);
			game.Run("click Btn_MiniSATI", "frames 30", "click Btn_Fusion", "frames 30", "click Btn_Stuff00", "frames 30");
			// A refused pet leaves slot 0 open for the next tap.
			TapPet(game, 0);
			Assert.Contains("\"This pet cannot be fused.\"", game.Run("dump"));
			TapPet(game, 1);
			Assert.Contains("\"This pet is already at the top class.\"", game.Run("dump"));

			// Pet 3 takes slot 0.
			TapPet(game, 3);
			game.Run("click Btn_Stuff01", "frames 30");
			// Pet 2, the class 1 pet, is refused for slot 1.
			TapPet(game, 2);
			Assert.Contains("\"The pets must be at their top level.\"", game.Run("dump"));
			TapPet(game, 4);
			game.Run("click Btn_Stuff02", "frames 30");
			// Pets 4 and 5 fill slots 1 and 2.
			TapPet(game, 5);

			// 1,000 gold for class 0: short
			game.Run("click Btn_Fusion", "frames 30", "click Btn_Shot", "frames 30");
			Assert.Contains("\"Not enough gold. Buy more?\"", game.Run("dump"));
			// The refused fusion removes no pet and takes no gold.
			Assert.Equal(6, Pets(game).Count);
			Assert.Equal(999, Get(game, "Gold"));
		}
	}

	[Fact]
	public void WithTheServerDownNoFurnitureFarms()
	{
		using (GameSession game = Lobby())
		{
			GoHome(game);
			// With no server status, the farm icons are never shown and nothing is paid.
			Assert.Contains("no active object Go_FarmIcons", game.Run("frames 60", "dump Go_FarmIcons"));
			Assert.Equal(0, Get(game, "Gold"));
		}
	}

	[Fact]
	public void TheLobbyCatPaysItsRewardOnceThenGoesOutAgain()
	{
		using (GameSession game = Lobby())
		{
			// the first cat, back from its trip an hour ago
			((IList)game.Static("GameData", "furniture")).Add(Activator.CreateInstance(game.Game.GetType("FURNITURE"), 2, 0, 0));
			object user = game.Static("GameData", "userinfo");
			// The return time is set directly to an hour ago, so no server is needed for the cat
			// to be back.
			user.GetType().GetField("CatReturnTime").SetValue(user, DateTime.Now.AddHours(-1));
			game.Run("frames 60", "click Btn_HomeMenu", "click Btn_Cat", "frames 30");
			int paid = Get(game, "Gold") + Get(game, "Cash");
			Assert.True(paid > 0);
			// The waits are in real time around the OK click, since frames alone do not advance
			// the wall clock.
			Thread.Sleep(550);
			game.Run("click Btn_Ok", "frames 30");
			Thread.Sleep(550);
			// After paying once the cat is out again.
			Assert.Contains("\"Your cat is out\"", game.Run("click Btn_HomeMenu", "click Btn_Cat", "frames 30", "dump MessageBox_CatReward(Clone)"));
			// A second visit to the cat pays nothing more.
			Assert.Equal(paid, Get(game, "Gold") + Get(game, "Cash"));
		}
	}

	[Fact]
	public void EachFurnitureKindHasItsEditButtonAndTheRefrigeratorItsButton()
	{
		using (GameSession game = Lobby())
		{
			GoHome(game);
			string box = game.Run("click Btn_Furniture", "frames 30", "click Btn_ChangeCarpet", "frames 30", "dump MessageBox_Furniture");
			// The carpet's edit box holds its own setting object.
			Assert.Contains("Furniture_Carpet_01: MB_Furniture_Setting", box);
			Assert.Contains("Fnt_FurnitureName: SpriteText \"Straw Mat\"", box);
			// Real-time pauses around the exit let the box close before the refrigerator button is
			// tapped.
			Thread.Sleep(550);
			game.Run("click Btn_Exit", "frames 30");
			Thread.Sleep(550);
			game.Run("frames 30");
			Assert.Contains("MessageBox_Refrigerator: MessageBox_Refrigerator", game.Run("click Btn_Refrigerator", "frames 30", "dump Mng_MessageBox"));
		}
	}

	[Fact]
	public void TheRefrigeratorLessonLeadsFromTheMapIntoTheHomeAndEndsThere()
	{
		using (GameSession game = Lobby())
		{
			// stage 1-6 just cleared, the lesson not taken: back home and to the map again
			Set(game, "ClearRound", 6);
			object tutorial = game.Static("GameData", "tutorial");
			tutorial.GetType().GetField("GetRefrigerator").SetValue(tutorial, 0);
			// Going home and back to the map gives the lesson its chance to start.
			game.Run("click Btn_Home", "frames 60", "click Btn_Play", "frames 60");
			// each page and pointer goes on with a tap, on into the home, where it opens the refrigerator
			bool opened = false;
			// At most 40 steps are tried, stopping as soon as the lesson is marked done.
			for (int i = 0; i < 40 && (int)tutorial.GetType().GetField("GetRefrigerator").GetValue(tutorial) != 1; i++)
			{
				string screen = game.Run("dump Mng_CreateTutorialItem");
				// Talk pages go on with the balloon, pointers with the click target.
				game.Run(screen.Contains("Btn_TalkBalloon:") ? "click Btn_TalkBalloon" : "click Btn_Click", "frames 60");
				// The refrigerator box only has to appear at some step of the lesson, so the check
				// is kept across the loop.
				opened |= game.Run("dump Mng_MessageBox").Contains("MessageBox_Refrigerator: MessageBox_Refrigerator");
			}
			Assert.Equal(1, (int)tutorial.GetType().GetField("GetRefrigerator").GetValue(tutorial));
			// The lesson ends in the home scene, 6.
			Assert.Equal(6, (int)game.Static("UnityEngine.Application", "loadedLevel"));
			Assert.True(opened);
		}
	}
}
