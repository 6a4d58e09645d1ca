// The game server's jobs (Mng_Server over WWW) against the stand-in (stubs/GameServer) on a free loopback port.
using System;
using System.Collections;
using System.IO;
using GameServer;
using Xunit;

public class ServerTests : IDisposable
{
	const string UserId = "100000000000001"; // Android_Facebook's local test user

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	// WWW sends the game's server names to this loopback port (a closed one: the server is down).
	static void Proxy(int port)
	{
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	static int ClosedPort()
	{
		using (GameServerHost gone = new GameServerHost(0)) return gone.Port;
	}

	// A player who has played before: the start goes through the loading screen to the lobby.
	static GameSession Returning(string prefs = null)
	{
		prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		string gift = "DailyGift\tstring\t{\"DailyGift\":\"" + DateTime.Now.ToString("yyyyMMdd") + "\"}\n";
		if (!File.Exists(prefs)) File.WriteAllText(prefs, "FirstForceGameStart\tint\t1\n" + gift);
		GameSession game = new GameSession(prefs);
		game.Run("key Space", "frames 240");
		return game;
	}

	static ICollection Queue(object mng)
	{
		return (ICollection)GameSession.Call(mng, "GetListPacket");
	}

	// Taps the lobby's Facebook button and waits until the login and the friend list it sends are done.
	static object LogIn(GameSession game)
	{
		game.Run("click Btn_Facebook");
		object mng = game.Find("Mng_Server");
		game.Until(() => (bool)GameSession.Field(mng, "OnLogin") && Queue(mng).Count == 0 && !(bool)GameSession.Field(mng, "OnReTry"));
		return mng;
	}

	// A play of stage 1-1 ends as the result popup ends it: added to the stage's record, which is stored.
	static void Played(GameSession game, int score)
	{
		object record = game.StaticCall("StageManager", "GetStageRecord", 0, 0, 0);
		GameSession.Call(record, "AddPlayResult", true, score, 0, game.StaticCall("StageManager", "GetStageInfo", 0, 0, 0));
		game.StaticCall("StageManager", "SetStageRecord", record);
	}

	// Signed in, the server goes down and a play of stage 1-1 (700) fails to go up this many times.
	static object FailedToSend(GameSession game, int failures)
	{
		object mng = LogIn(game);
		Proxy(ClosedPort());
		Played(game, 700);
		game.Until(() => (int)GameSession.Field(mng, "retryCount") == failures);
		return mng;
	}

	static int Gold(GameSession game)
	{
		return (int)GameSession.Call(GameSession.Field(game.Static("GameData", "userinfo"), "Gold"), "get");
	}

	static TimeSpan ServerClockAhead(GameSession game)
	{
		return (DateTime)game.StaticCall("GameData", "GetCurrentServerTime") - DateTime.Now;
	}

	[Fact]
	public void LoadingScreenTakesTheServerTime()
	{
		using (GameServerHost server = new GameServerHost(0))
		{
			server.Service.ClockOffset = TimeSpan.FromHours(3);
			Proxy(server.Port);
			using (GameSession game = Returning())
			{
				object mng = game.Find("Mng_Server");
				game.Until(() => (bool)GameSession.Field(mng, "OnServerStatus"));
				// cur_time less the 5 s the game takes off
				Assert.InRange(ServerClockAhead(game).TotalSeconds, 3 * 3600 - 7, 3 * 3600 - 4);
			}
		}
	}

	[Fact]
	public void WithTheServerDownTheGameGoesOnWithTheStoreClosed()
	{
		Proxy(ClosedPort());
		using (GameSession game = Returning())
		{
			object mng = game.Find("Mng_Server");
			game.Until(() => !(bool)GameSession.Field(mng, "TryingGetServerStatus"));
			Assert.False((bool)GameSession.Field(mng, "OnServerStatus"));
			Assert.InRange(ServerClockAhead(game).TotalSeconds, -1, 1);

			string screen = game.Run("send Mng_BtnFunction GoSaleStore", "dump");
			Assert.Contains("scene 2 ", screen);
			Assert.Contains("\"Cannot reach the server. Please check your network.\"", screen);
			Assert.DoesNotContain("MessageBox_SaleStore", screen);
		}
	}

	[Fact]
	public void SaveGoesUpAtLoginAndComesBackOnAFreshInstall()
	{
		using (GameServerHost server = new GameServerHost(0))
		{
			Proxy(server.Port);
			using (GameSession game = Returning())
			{
				GameSession.Call(game.Find("Mng_Wallet"), "GetGold", 1234, 0, true);
				LogIn(game);
				game.Until(() => server.Service.GetSaveData(UserId) != null);
			}
			using (GameSession game = Returning())
			{
				Assert.Equal(0, Gold(game));
				game.Run("click Btn_Facebook");
				game.Until(() => Gold(game) == 1234);
				// the loaded save takes over: the game says it restarts
				Assert.Contains("\"Your game was loaded from your account. The game will now restart.\"", game.Run("frames 10", "dump"));
			}
		}
	}

	[Fact]
	public void AClearedStagesRecordIsRankedWithTheFriendsTheServerHolds()
	{
		string data = Path.GetTempFileName();
		File.WriteAllText(data, "{\"Users\":{\"" + UserId + "\":{\"Id\":\"" + UserId + "\",\"Friends\":[\"7\",\"8\"]}," +
			"\"7\":{\"Id\":\"7\",\"Name\":\"Ann\",\"Records\":[{\"Episode\":0,\"Stage\":0,\"Score\":900}]}," +
			"\"8\":{\"Id\":\"8\",\"Name\":\"Bob\",\"Records\":[{\"Episode\":0,\"Stage\":0,\"Score\":300}]}}}");
		using (GameServerHost server = new GameServerHost(0, data))
		{
			Proxy(server.Port);
			using (GameSession game = Returning())
			{
				LogIn(game);
				Played(game, 500);
				game.Until(() => server.Service.GetBestScore(UserId, 0, 0) == 500);

				game.Run("click Btn_Play", "click Stage1-1");
				string rows = "";
				game.Until(() => (rows = game.Run("dump ScList_Rank")).Contains("\"Bob\""));
				int ann = rows.IndexOf("\"Ann\""), me = rows.IndexOf("\"Local Tester\""), bob = rows.IndexOf("\"Bob\"");
				Assert.True(ann >= 0 && ann < me && me < bob, rows);
				Assert.Contains("Fnt_Score: SpriteText \"500\"", rows);
			}
		}
		File.Delete(data);
	}

	[Fact]
	public void ARecordThatFailedWhileTheServerWasDownIsSentOnceItIsBack()
	{
		using (GameServerHost server = new GameServerHost(0))
		{
			Proxy(server.Port);
			using (GameSession game = Returning())
			{
				object mng = FailedToSend(game, 1);
				Assert.Equal(1, Queue(mng).Count);
				Assert.Null(server.Service.GetBestScore(UserId, 0, 0));

				Proxy(server.Port);
				game.Until(() => Queue(mng).Count == 0);
				Assert.Equal(700, server.Service.GetBestScore(UserId, 0, 0));
			}
		}
	}

	[Fact]
	public void AfterThreeFailuresTheQueueWaitsInPlayerPrefsForTheNextStart()
	{
		using (GameServerHost server = new GameServerHost(0))
		{
			Proxy(server.Port);
			string prefs;
			using (GameSession game = Returning())
			{
				prefs = game.PrefsPath;
				object mng = FailedToSend(game, 3);

				// back, but nothing more is sent while the game asks the server nothing
				Proxy(server.Port);
				game.Run("frames 400");
				Assert.Equal(1, Queue(mng).Count);
				Assert.Contains("ListPacket = ", game.Run("prefs"));
			}
			using (GameSession game = Returning(prefs))
			{
				LogIn(game);
				Assert.Equal(700, server.Service.GetBestScore(UserId, 0, 0));
			}
		}
	}

	[Fact]
	public void AfterThreeFailuresTheGamesNextRequestIsRefusedAndStartsTheQueueAgain()
	{
		using (GameServerHost server = new GameServerHost(0))
		{
			Proxy(server.Port);
			using (GameSession game = Returning())
			{
				object mng = FailedToSend(game, 3);

				// back: the Ready box asks for the stage's ranking, which the server gets again
				Proxy(server.Port);
				game.Run("click Btn_Play", "frames 30", "click Stage1-1", "frames 30");
				game.Until(() => Queue(mng).Count == 0);
				Assert.Equal(700, server.Service.GetBestScore(UserId, 0, 0));
			}
		}
	}

	[Fact]
	public void ARecordMadeBeforeLoginIsSentUnderThePlayersIdAfterIt()
	{
		using (GameServerHost server = new GameServerHost(0))
		{
			Proxy(server.Port);
			using (GameSession game = Returning())
			{
				Played(game, 400);
				object mng = game.Find("Mng_Server");
				Assert.Equal(1, Queue(mng).Count);

				LogIn(game);
				Assert.Equal(400, server.Service.GetBestScore(UserId, 0, 0));
			}
		}
	}

	[Fact]
	public void LoginWithTheServerDownSignsOutAgain()
	{
		Proxy(ClosedPort());
		using (GameSession game = Returning())
		{
			game.Run("click Btn_Facebook");
			object fb = game.Find("Android_Facebook");
			game.Until(() => !(bool)GameSession.Call(fb, "FB_IsLogin"));
			string screen = game.Run("frames 2", "dump", "prefs");
			Assert.Contains("\"Login failed. Please try again.\"", screen);
			Assert.Contains("LastLogInID = 0", screen);
			Assert.Contains("Token_GameServer = 123412341234123412341234123412341234", screen);
		}
	}
}
