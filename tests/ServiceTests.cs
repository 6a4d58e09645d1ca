// The service jobs with their stand-ins: store purchase, rewarded video, Facebook login, achievements, push registration.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class ServiceTests : IDisposable
{
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	// A player who has played the first stage (so the start goes to the lobby) and taken today's daily gift,
	// with more saved values if given.
	static GameSession Player(string prefs = "")
	{
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		string gift = "DailyGift\tstring\t{\"DailyGift\":\"" + DateTime.Now.ToString("yyyyMMdd") + "\"}\n";
		File.WriteAllText(path, "FirstForceGameStart\tint\t1\n" + gift + prefs);
		return new GameSession(path);
	}

	static bool Flag(GameSession game, string type, string field)
	{
		object o = game.Find(type);
		return o != null && (bool)GameSession.Field(o, field);
	}

	// The start to the lobby, with the server's status in.
	static void ToLobby(GameSession game)
	{
		game.Run("key Space");
		game.Until(() => game.Find("Mng_Main") != null && Flag(game, "Mng_Server", "OnServerStatus"));
		game.Run("frames 5");
	}

	static void Set(GameSession game, string type, string field, string enumValue)
	{
		object o = game.Find(type);
		System.Reflection.FieldInfo f = o.GetType().GetField(field);
		f.SetValue(o, Enum.Parse(f.FieldType, enumValue));
	}

	static int Cash(GameSession game)
	{
		return (int)GameSession.Call(GameSession.Field(game.Static("GameData", "userinfo"), "Cash"), "get");
	}

	// A saved game changed through the game's own GameData, as the player would have reached it by playing.
	static void Saved(GameSession game, params object[] counterValues)
	{
		object info = game.Static("GameData", "userinfo");
		for (int i = 0; i < counterValues.Length; i += 2)
			GameSession.Call(GameSession.Field(info, (string)counterValues[i]), "set", counterValues[i + 1]);
		game.Game.GetType("GameData", true).GetMethod("SaveGameData").Invoke(null, null);
	}

	// Every juice of the refrigerator full at the top bottle level (kills of each fruit), with 1-6 cleared.
	static void JuicesFull(GameSession game)
	{
		Type juice = game.Game.GetType("JuiceType", true);
		foreach (string fruit in new[] { "Apple", "Orange", "Pineapple", "Strawberry", "Watermelon", "Banana", "BigApple", "Pear" })
		{
			int full = (int)game.Game.GetType("CV", true).GetMethod("GetJuiceMaxCountForLevel").Invoke(null, new[] { Enum.Parse(juice, fruit), 6 });
			Saved(game, "BottleLevel_" + fruit, 6, "Kill" + fruit + "Count", full);
		}
		Saved(game, "ClearRound", 6);
	}

	static void NoPlayServices(GameSession game)
	{
		game.Game.GetType("UnionAssets.FLE.GooglePlayConnection", true).GetField("PlayServicesAvailable").SetValue(null, false);
	}

	static object GooglePlay(GameSession game, string list)
	{
		return GameSession.Field(game.Find("UnionAssets.FLE.GooglePlayManager"), list);
	}

	static string AchievementId(GameSession game, string name)
	{
		object id = Enum.Parse(game.Game.GetType("GameCenterProductID", true), name);
		return (string)GameSession.Call(game.Find("PluginIDManager"), "GetGameCenterProductID", id);
	}

	// A value of the achievements kept in PlayerPrefs SaveAchievement, decrypted with the game's Encryptor.
	static int SavedAchievement(GameSession game, string key)
	{
		string saved = (string)game.Game.GetType("UnityEngine.PlayerPrefs", true).GetMethod("GetString", new[] { typeof(string) }).Invoke(null, new object[] { "SaveAchievement" });
		string json = (string)game.Game.GetType("Encryptor", true).GetMethod("GetDecryptString", new[] { typeof(string), typeof(bool) }).Invoke(null, new object[] { saved, false });
		return System.Text.Json.JsonDocument.Parse(json).RootElement.GetProperty(key).GetInt32();
	}

	// The map's stage 1-2 (1-1 is cleared), from its button through Ready and Start into the stage.
	static void StartStage(GameSession game)
	{
		game.Run("click Btn_Play", "frames 30", "click Stage1-2", "frames 30", "click Btn_Next", "frames 30", "click Btn_Start", "frames 200");
	}

	// Game time runs on (the stage plays itself out) until the condition holds.
	static void FramesUntil(GameSession game, Func<bool> condition)
	{
		for (int i = 0; i < 100 && !condition(); i++) game.Run("frames 30");
		Assert.True(condition());
		game.Run("frames 30");
	}

	static int Counter(GameSession game, string type, string field)
	{
		return (int)GameSession.Call(GameSession.Field(game.Find(type), field), "get");
	}

	static void Video(GameSession game, string zone)
	{
		game.Game.GetType("ADCAdManager", true).GetMethod("SetVideoAvailable").Invoke(null, new object[] { zone, true });
	}

	// The gem page of the seed box, as the sale store's gem button opens it.
	static void GemPage(GameSession game)
	{
		game.Run("send Mng_BtnFunction GoSaleStore", "send MessageBox_SaleStore(Clone) OpenCashChargingPage", "frames 30");
	}

	// Google Play's answer to a purchase: the signed receipt (jsn) and its signature (sig).
	static string Receipt(GameSession game, string signature)
	{
		object id = Enum.Parse(game.Game.GetType("StoreItemID", true), "TestGem10");
		string product = (string)GameSession.Call(game.Find("PluginIDManager"), "GetProductId", id);
		string jsn = "{\"orderId\":\"GPA.1234\",\"purchaseToken\":\"token\",\"productId\":\"" + product + "\",\"purchaseTime\":1,"
			+ "\"developerPayload\":\"\",\"packageName\":\"game\",\"purchaseState\":0}";
		return "{\"jsn\":\"" + jsn.Replace("\"", "\\\"") + "\",\"sig\":\"" + signature + "\"}";
	}

	[Fact]
	public void GemPackPurchaseStaysUnpaidAndAForgedReceiptIsRefused()
	{
		using (GameSession.Server())
		using (GameSession game = Player())
		{
			ToLobby(game);
			GemPage(game);
			// the store answers the request at once, unpaid: the wait closes
			Assert.Contains("OnPurchaseFailed", game.Run("click Btn_Action"));
			Assert.DoesNotContain("Connecting to the server", game.Run("dump Mng_Server"));
			game.Run("frames 60");
			Assert.Equal(0, Cash(game));

			// the store's success answer, played by the test: the signature is not the game key's
			game.Run("send Manager_Android OnPurchaseSuccess " + Receipt(game, Convert.ToBase64String(new byte[256])), "frames 30");
			string screen = game.Run("dump");
			Assert.DoesNotContain("Connecting to the server", screen);
			Assert.Contains("\"The purchase could not be verified.\"", screen);
			Assert.Equal(0, Cash(game));
		}
	}

	[Fact]
	public void AFailedOrEmptyStoreAnswerEndsTheWaitAndGrantsNothing()
	{
		using (GameSession.Server())
		using (GameSession game = Player())
		{
			ToLobby(game);
			GemPage(game);
			game.Run("click Btn_Action", "send Manager_Android OnPurchaseFailed USER_CANCELED", "frames 30");
			Assert.DoesNotContain("Connecting to the server", game.Run("dump Mng_Server"));

			game.Run("click Btn_Action", "send Manager_Android OnPurchaseSuccess", "frames 30");
			string screen = game.Run("dump");
			Assert.DoesNotContain("Connecting to the server", screen);
			Assert.Contains("\"The purchase could not be verified.\"", screen);
			Assert.Equal(0, Cash(game));
		}
	}

	[Fact]
	public void FreeGemVideoPaysOnceThenWaitsItsCoolDown()
	{
		using (GameSession.Server())
		using (GameSession game = Player())
		{
			ToLobby(game);
			GemPage(game);
			Assert.Contains("\"No video is ready now. Try again later.\"", game.Run("click Btn_FreeCharge", "dump Mng_MessageBox"));
			Assert.Equal(0, Cash(game));
			game.Run("click Btn_Ok", "frames 30");

			Video(game, "FreeGem");
			Assert.Contains("\"You got 1 free gem!\"", game.Run("click Btn_FreeCharge", "dump Mng_MessageBox"));
			Assert.Equal(1, Cash(game));
			Assert.Contains("AdcolonyOpenTime = ", game.Run("prefs"));
			game.Run("click Btn_Ok", "frames 30");

			Video(game, "FreeGem");
			Assert.Contains("MessageBox_Timer", game.Run("click Btn_FreeCharge", "dump Mng_MessageBox"));
			Assert.Equal(1, Cash(game));
		}
	}

	[Fact]
	public void FreeBatteryVideoChargesOneOnceThenWaitsItsCoolDown()
	{
		using (GameSession.Server())
		using (GameSession game = Player())
		{
			Saved(game, "ClearRound", 1, "Fatigability", 0);
			ToLobby(game);
			StartStage(game);
			Assert.Contains("MessageBox_BuyBattery", game.Run("dump Mng_MessageBox"));
			Assert.Contains("\"No video is ready now. Try again later.\"", game.Run("click Btn_FreeCharge", "frames 30", "dump Mng_MessageBox"));
			game.Run("click Btn_Ok", "frames 30");

			Video(game, "FreeBattery");
			string box = game.Run("click Btn_FreeCharge", "frames 30", "dump Mng_MessageBox");
			Assert.Contains("\"You got 1 free battery!\"", box);
			Assert.Contains("Fnt_Count: SpriteText \"1/5\"", box);
			Assert.Contains("AdcolonyOpenTime1 = ", game.Run("prefs"));
			game.Run("click Btn_Ok", "frames 30");

			Video(game, "FreeBattery");
			Assert.Contains("MessageBox_Timer", game.Run("click Btn_FreeCharge", "frames 30", "dump Mng_MessageBox"));
			Assert.Contains("Fnt_Count: SpriteText \"1/5\"", game.Run("dump MessageBox_BuyBattery(Clone)"));
		}
	}

	[Fact]
	public void AchievementsCountAPlayKeepItAndReportACompletedOneToGooglePlay()
	{
		using (GameSession.Server())
		using (GameSession game = Player())
		{
			JuicesFull(game);
			ToLobby(game);
			game.Run("click Btn_Play", "frames 30", "click Btn_HomeMenu", "click Btn_Refrigerator", "frames 30");
			Assert.Contains(AchievementId(game, "Juice_Box_Hero"), (List<string>)GooglePlay(game, "UnlockedAchievements"));
			Assert.Equal(1, SavedAchievement(game, "IsAllJuice"));

			// a stage played with shots across the screen until the earth falls: the result counts it
			game.Run("send MessageBox_Refrigerator Die", "frames 30");
			StartStage(game);
			for (int i = 1; i <= 20; i++) game.Run("touch " + (i * 97 % 600 + 20) + " 700", "frames 10", "release", "frames 10");
			FramesUntil(game, () => game.Find("Popup_Result") != null);
			int kills = Counter(game, "Mng_Score", "CountKillEnemies");
			Assert.True(kills > 0);
			Assert.Equal(kills, SavedAchievement(game, "CountKillEnemies"));
			Assert.Equal(Counter(game, "Mng_Score", "BestCombo"), SavedAchievement(game, "MaxCombo"));
			IDictionary steps = (IDictionary)GooglePlay(game, "AchievementSteps");
			Assert.Equal(kills, steps[AchievementId(game, "Medal_of_Service")]);
		}
	}

	[Fact]
	public void ACompletedAchievementIsReportedOnlyWhenSignedInAndOnlyOnce()
	{
		using (GameSession.Server())
		{
			string prefs;
			using (GameSession game = Player())
			{
				NoPlayServices(game);
				JuicesFull(game);
				ToLobby(game);
				game.Run("click Btn_Play", "frames 30", "click Btn_HomeMenu", "click Btn_Refrigerator", "frames 30");
				Assert.Empty((List<string>)GooglePlay(game, "UnlockedAchievements"));
				prefs = game.PrefsPath;
			}
			for (int session = 0; session < 2; session++)
			{
				using (GameSession game = new GameSession(prefs))
				{
					ToLobby(game);
					game.Run("click Btn_Play", "frames 30", "click Btn_HomeMenu", "click Btn_Refrigerator", "frames 30");
					Assert.Equal(session == 0 ? 1 : 0, ((List<string>)GooglePlay(game, "UnlockedAchievements")).Count);
					Assert.Equal(1, SavedAchievement(game, "IsAllJuice"));
				}
			}
		}
	}

	[Fact]
	public void FacebookButtonLogsInGivesTheRewardOnceAndHides()
	{
		using (GameSession.Server())
		using (GameSession game = Player())
		{
			ToLobby(game);
			Assert.Contains("Btn_Facebook", game.Run("dump Mng_Main"));

			game.Run("click Btn_Facebook");
			game.Until(() => Flag(game, "Mng_Server", "OnLogin"));
			Assert.DoesNotContain("Btn_Facebook", game.Run("dump Mng_Main"));
			Assert.Equal(10, Cash(game));

			// the options' Facebook button logs out: the lobby's button is back; a new login pays nothing more
			game.Run("click Btn_OptionMenu", "click Btn_Option", "frames 30", "click Btn_LogOut");
			Assert.Contains("\"You are logged out.\"", game.Run("dump Mng_MessageBox"));
			Assert.Contains("Btn_Facebook", game.Run("dump Mng_Main"));
			game.Run("click Btn_Facebook");
			game.Until(() => Flag(game, "Mng_Server", "OnLogin"));
			Assert.Equal(10, Cash(game));
		}
	}

	[Fact]
	public void AndroidBuildRegistersForPushAndTheServerTakesTheId()
	{
		string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "server-" + System.Guid.NewGuid().ToString("N") + ".json");
		using (GameSession.Server(data))
		using (GameSession game = Player())
		{
			// the scene's Android build (Google's store): Manager_Android starts the push service
			game.Run("key Space");
			// the server keeps the id, and the game stores it in its prefs once the server's answer is back
			game.Until(() => System.IO.File.Exists(data) && System.IO.File.ReadAllText(data).Contains("\"RegistrationId\": \"local-PUSH_SENDER_ID\"")
				&& game.Run("prefs").Contains("registrationId = local-PUSH_SENDER_ID\n"));
		}
	}

	[Fact]
	public void PushRegistersOnlyOnTheAndroidBuildAndSendsOnlyANewId()
	{
		using (GameSession.Server())
		{
			using (GameSession game = Player())
			{
				Set(game, "Mng_Server", "osType", "Amazon");
				Assert.DoesNotContain("GoogleCloudMessageService", game.Run("key Space", "frames 300"));
			}
			using (GameSession game = Player("registrationId\tstring\tlocal-PUSH_SENDER_ID\n"))
			{
				string log = game.Run("key Space", "frames 300");
				Assert.Contains("registered local-PUSH_SENDER_ID", log);
				Assert.DoesNotContain("AddRID", log);
			}
		}
	}

	[Fact]
	public void InviteButtonAsksFacebookAndTheFriendsInvitedOpenTheRewardAndPay()
	{
		using (GameSession.Server())
		using (GameSession game = Player())
		{
			ToLobby(game);
			game.Run("click Btn_Facebook");
			game.Until(() => Flag(game, "Mng_Server", "OnLogin"));
			// the player picks three friends in Facebook's invite dialog
			game.Game.GetType("Android_Facebook", true).GetField("FriendsToInvite").SetValue(null, 3);
			game.Run("click Btn_Play", "frames 30", "click Btn_InviteFriends", "frames 30", "click Btn_Invite", "frames 30");
			Assert.Contains("Go_Reward:", game.Run("dump Mng_MessageBox"));
			Assert.Equal(3, game.User("InviteCount"));
			Assert.Equal(10 + 3, Cash(game));
		}
	}
}
