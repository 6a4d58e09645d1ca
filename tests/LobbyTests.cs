// The lobby's flow from the start to a stage and back: cartoon, preload, loading, home screen, the
// start-up popups, the stage map, the Ready box and the back key (scenes 0, 1, 2, 4, 5).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using Xunit;

public class LobbyTests
{
	// A returning player (the opening cartoon seen, a game started before) with these saved values of
	// GameData.userinfo, e.g. "Gold", 1234; the session stands at the login scene.
	static GameSession Returning(params object[] user)
	{
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(prefs, "FirstForceGameStart\tint\t1\nShowFirstCartoon\tint\t1\n");
		GameSession game = new GameSession(prefs);
		for (int i = 0; i < user.Length; i += 2)
		{
			// "Gold" is GameData.userinfo.Gold, "items.BoomItemCount" GameData.items.BoomItemCount
			string[] name = ((string)user[i]).Split('.');
			object value = GameSession.Field(game.Static("GameData", name.Length > 1 ? name[0] : "userinfo"), name.Last());
			value.GetType().GetMethod("set").Invoke(value, new object[] { user[i + 1] });
		}
		game.StaticCall("GameData", "SaveGameData");
		return game;
	}

	// From the login scene to the lobby's home screen (scene 2).
	static string ToLobby(GameSession game)
	{
		return game.Run("key Space", "frames 60", "dump");
	}

	static int Level(GameSession game)
	{
		return (int)game.Static("UnityEngine.Application", "loadedLevel");
	}

	// A tap or key that closes a box: a box takes input once its opening is over, and the back
	// manager takes one back action each half second (of real time).
	static string Back(GameSession game, string command)
	{
		Thread.Sleep(550);
		return game.Run("frames 20", command, "frames 20");
	}

	// The lines of the screen under the active object NAME.
	static string Screen(GameSession game, string name)
	{
		return game.Run("dump " + name);
	}

	[Fact]
	public void FirstStartPlaysTheCartoonAndGoesIntoStage1_1_LaterStartsLoadIntoTheLobby()
	{
		string prefs;
		using (GameSession game = new GameSession())
		{
			prefs = game.PrefsPath;
			string screen = game.Run("key Space", "dump Mng_Cartoon");
			Assert.Contains("scene 5 ", screen);
			Assert.Contains("Ps_Cartoon: PackedSprite", screen);
			// the back key skips it: the preload, then the loading scene goes straight into the first stage
			game.Run("key Escape", "frames 20");
			Assert.Equal(3, Level(game));
			Assert.Contains("FirstForceGameStart = 1", game.Run("prefs"));
			Assert.Contains("currentStage = 0", game.Run("prefs"));
		}
		using (GameSession game = new GameSession(prefs))
		{
			// the cartoon scene goes on at once
			Assert.Contains("Loaded scene 5", game.Run("key Space"));
			Assert.NotEqual(5, Level(game));
			List<float> bar = new List<float>();
			string tip = null;
			for (int i = 0; i < 60 && Level(game) != 2; i++)
			{
				game.Run("frames 1");
				object loading = game.Find("Mng_Loading");
				if (loading == null) continue;
				object pgBar = GameSession.Field(loading, "PgBar_Loading");
				bar.Add((float)pgBar.GetType().GetProperty("Value").GetValue(pgBar));
				tip = Screen(game, "Fnt_Tip");
			}
			Assert.Equal(2, Level(game));
			Assert.True(bar.Count > 2 && bar.Last() > bar.First(), string.Join(" ", bar));
			Assert.Matches("Fnt_Tip: SpriteText \"Tip: ", tip);
			Assert.Contains("Btn_Play: UIButton", Screen(game, "_Main"));
		}
	}

	[Fact]
	public void HomeScreenShowsTheSavedWalletOpensTheOptionMenuAndResetStartsOver()
	{
		using (GameSession game = Returning("Gold", 1234, "Cash", 56, "Fatigability", 3, "ClearRound", 7))
		{
			string screen = ToLobby(game);
			Assert.Contains("Fnt_Gold: SpriteText \"1,234\"", screen);
			Assert.Contains("Fnt_Cash: SpriteText \"56\"", screen);
			Assert.Contains("Fnt_ElecCount: SpriteText \"3/5\"", screen);
			Assert.Contains("no active object Go_OptionMenu", Screen(game, "Go_OptionMenu"));
			game.Run("click Btn_OptionMenu");
			Assert.Contains("Btn_Option: UIButton", Screen(game, "Go_OptionMenu"));
			game.Run("click Btn_OptionMenu");
			Assert.Contains("no active object Go_OptionMenu", Screen(game, "Go_OptionMenu"));

			// options, Reset: a yes/no box; yes wipes the save and starts again at the login scene
			game.Run("click Btn_OptionMenu", "click Btn_Option", "send MessageBox_Option(Clone) Reset", "frames 20");
			Assert.Contains("MessageBox_YesNo(Clone): MessageBox_YesNo", Screen(game, "Mng_MessageBox"));
			Assert.Equal(2, Level(game));
			Back(game, "click Btn_Ok");
			Assert.Equal(0, Level(game));
			string prefs = game.Run("prefs");
			Assert.Contains("GameData = \n", prefs);
			Assert.Contains("ShowFirstCartoon = 0", prefs);
			// the opening shows again, and the new start has an empty wallet
			Assert.Contains("Ps_Cartoon: PackedSprite", game.Run("key Space", "dump Mng_Cartoon"));
			screen = game.Run("click Btn_Skip", "frames 30", "dump Mng_Main");
			Assert.Contains("Fnt_Gold: SpriteText \"0\"", screen);
			Assert.Equal(0, game.User("ClearRound"));
		}
	}

	[Fact]
	public void StageMapOpensTheStagesUpToTheFirstUnclearedOneAndLocksTheRest()
	{
		using (GameSession game = Returning("ClearRound", 7))
		{
			ToLobby(game);
			string map = game.Run("click Btn_Play", "frames 30", "dump ScList_Map");
			Assert.Contains("Stage1-1: UIButton \"1\" CheckStage", map);
			Assert.Contains("Stage1-8: UIButton \"8\" CheckStage", map);
			Assert.Contains("Stage1-9: UIButton \"\" CheckStage", map);
			Assert.Contains("Ps_Locker: PackedSprite", Screen(game, "Stage1-9"));
			Assert.DoesNotContain("Ps_Locker", Screen(game, "Stage1-8"));
			Assert.Contains("Ps_Locker: PackedSprite", Screen(game, "Stage2-1"));

			// a locked stage does nothing; hard mode is locked until stage 1-30 is cleared
			game.Run("click Stage1-9", "frames 10");
			Assert.Equal("Mng_MessageBox: Mng_MessageBox", Screen(game, "Mng_MessageBox").Split('\n')[1]);
			game.Run("click Btn_HardMode", "frames 30");
			Assert.Contains("MessageBox_Yes(Clone): MessageBox_Yes", Screen(game, "Mng_MessageBox"));
			Assert.Contains("Btn_HardMode: UIButton", Screen(game, "_Stage"));
			Assert.DoesNotContain("ModeLevel = 1", game.Run("prefs"));
		}
	}

	[Fact]
	public void HardModeSwitchesTheMapAndAStageTooHardOffersThePlayersOwnStages()
	{
		using (GameSession game = Returning("ClearEpisode", 1, "ClearRound", 5))
		{
			ToLobby(game);
			// the start-up offer goes away with the back key
			game.Run("click Btn_Play", "frames 30");
			Back(game, "key Escape");
			Assert.DoesNotContain("MessageBox_SpecialPurchase(Clone)", Screen(game, "Mng_MessageBox"));
			string map = game.Run("click Btn_HardMode", "frames 30", "dump _Stage");
			Assert.Contains("Btn_NormalMode: UIButton", map);
			Assert.DoesNotContain("Btn_HardMode", map);
			Assert.Contains("ModeLevel = 1", game.Run("prefs"));
			// hard: only the first stage is open, and it is too hard for this hero
			Assert.Contains("Stage1-1: UIButton \"1\" CheckStage", map);
			Assert.Contains("Stage1-2: UIButton \"\" CheckStage", map);
			string box = game.Run("click Stage1-1", "frames 20", "dump MessageBox_IsHardLevel(Clone)");
			Assert.Contains("Fnt_Difficulty: SpriteText \"Too Hard\"", box);
			Assert.DoesNotContain("MessageBox_Ready", Screen(game, "Mng_MessageBox"));

			// the player's own stages instead: normal 2-6 switches the map back and opens its Ready box
			box = Back(game, "click Btn_SelectLevel") + Screen(game, "MessageBox_SelfSelectLevel(Clone)");
			Assert.Contains("Fnt_Normal: SpriteText \"2-6\"", box);
			Assert.Contains("Fnt_Hard: SpriteText \"1-1\"", box);
			Back(game, "click Btn_Normal");
			game.Run("frames 20");
			Assert.Contains("MessageBox_Ready: MessageBox_Ready", Screen(game, "Mng_MessageBox"));
			Assert.DoesNotContain("MessageBox_IsHardLevel", Screen(game, "Mng_MessageBox"));
			Assert.Contains("Btn_HardMode: UIButton", Screen(game, "_Stage"));
			Assert.Contains("ModeLevel = 0", game.Run("prefs"));
		}
	}

	[Fact]
	public void Stage2_1PlayedAnywayShowsTheEpisodeCartoonBeforeTheStage()
	{
		using (GameSession game = Returning("ClearEpisode", 1, "ClearRound", 5))
		{
			ToLobby(game);
			game.Run("click Btn_Play", "frames 30");
			Back(game, "click Btn_Pass");
			game.Run("click Stage2-1", "frames 20");
			// too hard: play it anyway, the Ready box of 2-1
			Back(game, "click Btn_GoStage");
			Assert.Contains("MessageBox_Ready: MessageBox_Ready", Screen(game, "Mng_MessageBox"));
			game.Run("click Btn_Next", "frames 10", "click Btn_Start", "frames 40");
			Assert.Contains("Ps_Cartoon: PackedSprite", Screen(game, "Mng_Cartoon"));
			Assert.Contains("Cartoon = 4", game.Run("prefs"));
			Back(game, "key Escape");
			Assert.Equal(3, Level(game));
			Assert.Contains("currentEpisode = 1", game.Run("prefs"));
		}
	}

	[Fact]
	public void ReadyBoxShowsTheRecordSetsTeamAndItemsAndStartSpendsEnergyOnTheWayToTheStage()
	{
		using (GameSession game = Returning("ClearRound", 7, "Cash", 10, "items.BoomItemCount", 1))
		{
			object record = game.StaticCall("StageManager", "GetStageRecord", 0, 0, 1);
			GameSession.Call(record, "AddPlayResult", true, 1234, 0, game.StaticCall("StageManager", "GetStageInfo", 0, 0, 1));
			game.StaticCall("StageManager", "SetStageRecord", record);
			int stars = (int)GameSession.Field(record, "ScoreLevel");
			Assert.True(stars > 0);
			ToLobby(game);
			game.Run("click Btn_Play", "frames 30", "click Stage1-2", "frames 20");

			string ready = Screen(game, "_Ready");
			Assert.Contains("fnt_Score: SpriteText \"1,234\"", ready);
			Assert.Equal(stars, Enumerable.Range(0, 3).Count(i => ready.Contains("    " + i + ": PackedSprite")));

			// the start view: team 2, a bomb bought for 3 gems
			game.Run("click Btn_Next", "frames 10", "click RBtn_Team02", "click Go_BoomItem", "click Btn_Buy");
			Assert.Equal(1, (int)game.StaticCall("GameData", "GetCurrentSelectedTeam"));
			Assert.Equal(7, game.User("Cash"));
			Assert.Equal(2, (int)GameSession.Call(GameSession.Field(game.Static("GameData", "items"), "BoomItemCount"), "get"));

			// start: one energy, the loading scene, the stage scene with stage 1-2
			game.Run("click Btn_Start", "frames 40");
			Assert.Equal(4, game.User("Fatigability"));
			Assert.Equal(3, Level(game));
			Assert.Contains("currentStage = 1", game.Run("prefs"));
		}
	}

	[Fact]
	public void StartWithoutEnergyOpensTheBuyEnergyBoxInstead()
	{
		using (GameSession game = Returning("ClearRound", 7, "Fatigability", 0))
		{
			ToLobby(game);
			game.Run("click Btn_Play", "frames 30", "click Stage1-2", "frames 20", "click Btn_Next", "frames 10", "click Btn_Start", "frames 40");
			Assert.Equal(2, Level(game));
			Assert.Contains("MessageBox_BuyBattery(Clone): MessageBox_BuyBattery", Screen(game, "Mng_MessageBox"));
			Assert.Equal(0, game.User("Fatigability"));
			Assert.DoesNotContain("currentStage = 1", game.Run("prefs"));
		}
	}

	[Fact]
	public void BackKeyClosesTheTopBoxLeavesTheMapForHomeAndKeepsTheHomeScreen()
	{
		using (GameSession game = Returning("ClearRound", 7))
		{
			ToLobby(game);
			// home: the back key asks the device to exit (its own dialog); the home screen stays
			Assert.Contains("Java Click_BtnBackButton", Back(game, "key Escape"));
			Assert.Equal(2, Level(game));
			Assert.Contains("Btn_Play: UIButton", Screen(game, "_Main"));

			game.Run("click Btn_Play", "frames 30", "click Stage1-2", "frames 20", "click Btn_Next", "frames 10");
			Assert.Contains("no active object _Ready", Screen(game, "_Ready"));
			// the start view goes back to the ready view, then the box closes
			Back(game, "key Escape");
			Assert.Contains("Btn_Next: UIButton", Screen(game, "_Ready"));
			Back(game, "key Escape");
			Assert.Contains("no active object MessageBox_Ready", Screen(game, "MessageBox_Ready"));
			Assert.Contains("Stage1-2: UIButton", Screen(game, "_Stage"));
			// the map goes home
			Back(game, "key Escape");
			Assert.Contains("no active object _Stage", Screen(game, "_Stage"));
			Assert.Contains("mainCamera: Camera", Screen(game, "Mng_Main"));
		}
	}

	[Fact]
	public void StartUpPopupsOpenOneAfterAnotherAsEachIsClosed()
	{
		using (GameServerHost server = new GameServerHost(0))
		{
			try
			{
				using (GameSession game = Returning("ClearEpisode", 1, "ClearRound", 5, "Level", 5))
				{
					// the server's status comes once the home screen shows (as a slow answer to the loading
					// screen's request would)
					Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
					ToLobby(game);
					Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
					GameSession.Call(game.Find("Mng_Server"), "GetServerStatus");
					// a mission of the day done, its reward not taken
					object daily = game.Find("Mng_DailyMission");
					object mission = ((System.Collections.IList)GameSession.Call(daily, "GetMission"))[0];
					GameSession.Call(daily, "AddValue", GameSession.Field(mission, "mKind"), GameSession.Call(GameSession.Field(mission, "GoalCount"), "get"));
					// the server's status (its day) has come: it answers in real time, the frames run in game time
					game.Until(() => (bool)GameSession.Field(game.Find("Mng_Server"), "OnServerStatus"));

					// each box and the way the player closes it: the missions, the level alert, the gift
					// (taken, then its note closed), the offer (passed)
					string[,] boxes = { { "MessageBox_DailyMission", "key Escape" }, { "MessageBox_Yes", "click Btn_Ok" },
						{ "MessageBox_DailyGift", "click Btn_Action|click Btn_Ok" }, { "MessageBox_SpecialPurchase", "click Btn_Pass" } };
					game.Run("click Btn_Play", "frames 30");
					for (int i = 0; i < boxes.GetLength(0); i++)
					{
						string open = Screen(game, "Mng_MessageBox");
						Assert.Contains(boxes[i, 0] + "(Clone): " + boxes[i, 0], open);
						Assert.True(open.Split('\n').Count(l => l.StartsWith("  M")) == 1, open);
						foreach (string command in boxes[i, 1].Split('|')) Back(game, command);
					}
					Assert.DoesNotContain("(Clone)", Screen(game, "Mng_MessageBox"));
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("http_proxy", null);
			}
		}
	}

	[Fact]
	public void ClearingStage1_30OpensStage2_1AndShowsTheHardModeAlert()
	{
		using (GameSession game = Returning("ClearEpisode", 1, "ClearRound", 0))
		{
			// as the result of stage 1-30 leaves it: that stage played, the map to open with the new stage
			game.StaticCall("UnityEngine.PlayerPrefs", "SetInt", "currentStage", 29);
			game.Game.GetType("Setting").GetField("MainSceneState").SetValue(null, 3);
			game.Run("key Space", "frames 60");
			Assert.Contains("Stage2-1: UIButton \"1\" CheckStage", Screen(game, "Map_3"));
			// the end of episode 1: a word from the tutorial and its reward, then the new stage opens
			game.Run("click Btn_TalkBalloon", "frames 30");
			Back(game, "key Escape");
			game.Run("frames 200");
			Assert.Contains("Fnt_Message: SpriteText \"Hard mode is open! Try the stages again with tougher fruits.\"", Screen(game, "MessageBox_Yes(Clone)"));
			Assert.Contains("Go_StageIndicate: SkeletonAnimation", Screen(game, "Stage2-1"));
		}
	}

	[Fact]
	public void ALockedMenuOfTheMapNamesTheStageThatOpensIt()
	{
		using (GameSession game = Returning("ClearRound", 3))
		{
			ToLobby(game);
			game.Run("click Btn_Play", "frames 30", "click Btn_HomeMenu", "frames 30");
			Assert.Contains("Fnt_Message: SpriteText \"Clear stage 1-6 to open this.\"", Screen(game, "MessageBox_Yes(Clone)"));
		}
	}

	[Fact]
	public void StartUpPopupsRunOneAfterAnotherFromHomeAndOnTheMapOpenedAfterAStage()
	{
		foreach (bool afterStage in new[] { false, true })
			using (GameSession game = Returning("ClearEpisode", 1, "ClearRound", 5, "Level", 5))
			{
				// after a stage the lobby opens on the map; from home (the gift checked there, offline) play
				// opens it, with a mission of the day done
				if (afterStage) game.Game.GetType("Setting").GetField("MainSceneState").SetValue(null, 1);
				ToLobby(game);
				string[] boxes = afterStage ? new[] { "MessageBox_Yes", "MessageBox_SpecialPurchase", "click Btn_Ok" }
					: new[] { "MessageBox_DailyMission", "MessageBox_Yes", "key Escape" };
				if (!afterStage)
				{
					object daily = game.Find("Mng_DailyMission");
					object mission = ((System.Collections.IList)GameSession.Call(daily, "GetMission"))[0];
					GameSession.Call(daily, "AddValue", GameSession.Field(mission, "mKind"), GameSession.Call(GameSession.Field(mission, "GoalCount"), "get"));
					game.Run("click Btn_Play", "frames 30");
				}
				// the first box alone, the next once it is closed
				string open = Screen(game, "Mng_MessageBox");
				Assert.Contains(boxes[0] + "(Clone)", open);
				Assert.DoesNotContain(boxes[1] + "(Clone)", open);
				Back(game, boxes[2]);
				Assert.Contains(boxes[1] + "(Clone)", Screen(game, "Mng_MessageBox"));
			}
	}

	[Fact]
	public void TheEpisode3ActClearRewardIsTakenAndHardModeOpensAfter()
	{
		using (GameSession game = Returning("ClearEpisode", 3, "ClearRound", 0))
		{
			ToLobby(game);
			// two words from the tutorial, then the reward: 20 gems and gold, no blueprint
			game.Run("click Btn_Play", "frames 60", "click Btn_TalkBalloon", "frames 30", "click Btn_TalkBalloon", "frames 60");
			Assert.DoesNotContain("Go_Blueprit", Screen(game, "MiniBox_ClearReward(Clone)"));
			game.Run("click Btn_GetReward", "frames 60");
			Assert.Equal(20, game.User("Cash"));
			Assert.DoesNotContain("MiniBox_ClearReward(Clone)", Screen(game, "Mng_MessageBox"));
			Back(game, "click Btn_Pass");
			game.Run("click Btn_HardMode", "frames 60");
			Assert.Contains("ModeLevel = 1", game.Run("prefs"));
		}
	}

	[Fact]
	public void TheReadyBoxOpenedAgainAfterAStageShowsTheTeam()
	{
		using (GameSession game = Returning("ClearRound", 7))
		{
			ToLobby(game);
			game.Run("click Btn_Play", "frames 30", "click Stage1-2", "frames 20", "click Btn_Next", "frames 10", "click Btn_Start", "frames 300");
			Assert.Equal(3, Level(game));
			game.Run("click Btn_Pause", "frames 5", "click Btn_GoToMain", "frames 5", "click Btn_Yes", "frames 200");
			string team = game.Run("click Btn_Play", "frames 30", "click Stage1-2", "frames 20", "click Btn_Next", "frames 20", "dump Go_SATI_Pet");
			Assert.Contains("SATI0(Clone)", team);
		}
	}

	[Fact]
	public void TheFacebookButtonCarriesItsRewardBadgeUntilSignIn()
	{
		using (GameSession game = Returning())
		{
			ToLobby(game);
			Assert.Contains("Fnt_Reward: SpriteText \"+10\"", Screen(game, "Btn_Facebook"));
			game.Run("click Btn_Facebook", "frames 30");
			Assert.Contains("no active object", Screen(game, "Go_FacebookReward"));
		}
	}

	[Fact]
	public void ThePetMenuAndTheRefrigeratorStayLockedForANewPlayer()
	{
		using (GameSession game = Returning())
		{
			ToLobby(game);
			string screen = game.Run("click Btn_Play", "frames 30", "click Btn_MiniSATI", "click Btn_Refrigerator", "frames 30", "dump Mng_MessageBox");
			Assert.Contains("Fnt_Message: SpriteText \"Clear stage 1-8 to open this.\"", screen);
			Assert.DoesNotContain("MessageBox_SATI_MINISATI(Clone)", screen);
			Assert.DoesNotContain("MessageBox_Refrigerator(Clone)", screen);
		}
	}

	[Fact]
	public void TheFacebookAndShareGemsShowOnTheLobbyLabelAndCountAsEarned()
	{
		using (GameSession game = Returning())
		{
			ToLobby(game);
			game.Run("click Btn_Facebook", "frames 60");
			Assert.Contains("Fnt_Cash: SpriteText \"10\"", Screen(game, "Fnt_Cash"));
			game.StaticCall("GameData", "GetShareReward", new object[] { null });
			game.Run("frames 60");
			Assert.Contains("Fnt_Cash: SpriteText \"15\"", Screen(game, "Fnt_Cash"));
			Assert.Equal(15u, (uint)GameSession.Field(game.StaticCall("RecordManager", "GetRecord"), "CountGetCash"));
		}
	}
}
