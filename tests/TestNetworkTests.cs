using System.Diagnostics;
using System.Linq;
using System.Threading;
using TcpServerStandIn;
using Xunit;

public class TestNetworkTests
{
	static object WaitFor(GameSession game, object client, string field, object unset)
	{
		Stopwatch watch = Stopwatch.StartNew();
		object value = GameSession.Field(client, field);
		while (Equals(value, unset) && watch.ElapsedMilliseconds < 5000)
		{
			Thread.Sleep(20);
			game.Run("frames 1");
			value = GameSession.Field(client, field);
		}
		return value;
	}

	[Fact]
	public void ClientLogsInAndSendsAGameLogToTheStandIn()
	{
		using (TcpServerHost server = new TcpServerHost(TcpServerHost.DefaultPort))
		using (GameSession game = new GameSession())
		{
			server.AddAccount("tester", "secret");
			object client = game.Find("TestNetwork");
			GameSession.Call(client, "ServerConnect", "127.0.0.1");

			GameSession.Call(client, "FG_CHECK_REQ", "tester", "wrong");
			Assert.Equal(0, WaitFor(game, client, "mLoginSuccess", -1));

			GameSession.Call(client, "FG_CHECK_REQ", "tester", "secret");
			Assert.Equal(1, WaitFor(game, client, "mLoginSuccess", 0));

			GameSession.Call(client, "FG_GAME_LOG_REQ", "{\"stage\":3,\"score\":1200}");
			Stopwatch watch = Stopwatch.StartNew();
			while (server.GetLogs().Length == 0 && watch.ElapsedMilliseconds < 5000) Thread.Sleep(20);
			ReceivedLog log = server.GetLogs().Single();
			Assert.Equal("tester", log.Id);
			Assert.Contains("\"score\":1200", log.Json);
			GameSession.Call(client, "ConnectionClose");
		}
	}
}
