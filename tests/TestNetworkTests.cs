using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TcpServerStandIn;
using Xunit;

public class TestNetworkTests
{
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
			// Waits for mLoginSuccess to leave -1, then expects 0 for the wrong password.
			game.Until(() => !Equals(GameSession.Field(client, "mLoginSuccess"), -1));
			Assert.Equal(0, GameSession.Field(client, "mLoginSuccess"));

			GameSession.Call(client, "FG_CHECK_REQ", "tester", "secret");
			// Waiting for the field to leave 0 ends only once the second answer has arrived.
			game.Until(() => !Equals(GameSession.Field(client, "mLoginSuccess"), 0));
			Assert.Equal(1, GameSession.Field(client, "mLoginSuccess"));

			GameSession.Call(client, "FG_GAME_LOG_REQ", "{\"stage\":3,\"score\":1200}");
			Stopwatch watch = Stopwatch.StartNew();
			while (server.GetLogs().Length == 0 && watch.ElapsedMilliseconds < 5000) Thread.Sleep(20);
			ReceivedLog log = server.GetLogs().Single();
			Assert.Equal("tester", log.Id);
			Assert.Contains("\"score\":1200", log.Json);
			GameSession.Call(client, "ConnectionClose");
		}
	}

	[Fact]
	public void AnAnswerThatComesInTwoReadsIsReadWhole()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, TcpServerHost.DefaultPort);
		listener.Start();
		using (GameSession game = new GameSession())
		{
			object client = game.Find("TestNetwork");
			GameSession.Call(client, "ServerConnect", "127.0.0.1");
			using (Socket server = listener.AcceptSocket())
			{
				// FG_CHECK_ACK (2) with result 3: the size field counts the byte after the 6-byte header
				byte[] ack = { 1, 0, 2, 0, 0, 0, 3 };
				// The 300 ms gap splits the header across two reads, so the wait below ends only
				// if the client joins both parts.
				server.Send(ack, 0, 3, SocketFlags.None);
				Thread.Sleep(300);
				server.Send(ack, 3, ack.Length - 3, SocketFlags.None);
				game.Until(() => Equals(GameSession.Field(client, "mLoginSuccess"), 3));
				GameSession.Call(client, "ConnectionClose");
			}
		}
		listener.Stop();
	}
}
