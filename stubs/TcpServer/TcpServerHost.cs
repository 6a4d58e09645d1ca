// Stand-in for the raw TCP test server that src/TestNetwork.cs talks to: accounts, check and game-log answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace TcpServerStandIn
{
	/// <summary>Result byte of FG_CHECK_ACK (TestNetwork.RecvFG_CHECK_ACK keeps 0..3).</summary>
	public static class CheckResult
	{
		/// <summary>Unknown id or wrong password.</summary>
		public const byte Refused = 0;
		/// <summary>Id and password match an account: the connection is logged in.</summary>
		public const byte Success = 1;
		/// <summary>The client version is older than the server's minimum.</summary>
		public const byte OldClientVersion = 2;
		/// <summary>The id is already logged in on another open connection.</summary>
		public const byte AlreadyLoggedIn = 3;
	}

	/// <summary>Result byte of FG_GAME_LOG_ACK.</summary>
	public static class GameLogResult
	{
		/// <summary>Not stored: the connection is not logged in, or the log is not JSON.</summary>
		public const byte Refused = 0;
		/// <summary>Stored.</summary>
		public const byte Stored = 1;
	}

	/// <summary>A game log the server stored, with the id of the connection that sent it.</summary>
	public sealed class ReceivedLog
	{
		public readonly string Id;
		public readonly string Json;

		public ReceivedLog(string id, string json)
		{
			Id = id;
			Json = json;
		}
	}

	/// <summary>
	/// The TCP test server, in process: listens on 127.0.0.1 from the constructor on, answers each
	/// request packet of a connection, in order, with its answer packet:
	/// FG_CHECK_REQ (int clientVersion, string id, string password) -> FG_CHECK_ACK (byte, CheckResult);
	/// FG_GAME_LOG_REQ (string json) -> FG_GAME_LOG_ACK (byte, GameLogResult).
	/// Accounts are only those given with AddAccount; with none, every check is refused.
	/// Other packet ids get no answer. A malformed packet closes the connection.
	/// </summary>
	public sealed class TcpServerHost : IDisposable
	{
		public const int DefaultPort = 10010;
		/// <summary>The version TestNetwork sends (its ClientVersion).</summary>
		public const int DefaultMinimumClientVersion = 2014041801;

		private readonly TcpListener listener;
		private readonly CancellationTokenSource stop = new CancellationTokenSource();
		private readonly object sync = new object();
		private readonly Dictionary<string, string> accounts = new Dictionary<string, string>(StringComparer.Ordinal);
		private readonly HashSet<string> loggedIn = new HashSet<string>(StringComparer.Ordinal);
		private readonly List<ReceivedLog> logs = new List<ReceivedLog>();
		private readonly List<TcpClient> clients = new List<TcpClient>();
		private readonly Task acceptLoop;
		private readonly int minimumClientVersion;
		private bool disposed;

		/// <summary>Port 0 picks a free port (see Port).</summary>
		public TcpServerHost(int port) : this(port, DefaultMinimumClientVersion)
		{
		}

		public TcpServerHost(int port, int minimumClientVersion)
		{
			this.minimumClientVersion = minimumClientVersion;
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			acceptLoop = Task.Run(new Func<Task>(AcceptLoop));
		}

		/// <summary>The port it listens on.</summary>
		public int Port { get; private set; }

		/// <summary>Where it reports each connection and request (no passwords); null = silent.</summary>
		public TextWriter Output { get; set; }

		public void AddAccount(string id, string password)
		{
			if (string.IsNullOrEmpty(id) || password == null)
				throw new ArgumentException("an account needs an id and a password");
			lock (sync)
			{
				accounts[id] = password;
			}
		}

		/// <summary>The game logs stored so far, in the order they arrived.</summary>
		public ReceivedLog[] GetLogs()
		{
			lock (sync)
			{
				return logs.ToArray();
			}
		}

		private void Report(string line)
		{
			TextWriter w = Output;
			if (w != null)
			{
				lock (w)
				{
					w.WriteLine(line);
				}
			}
		}

		private async Task AcceptLoop()
		{
			while (!stop.IsCancellationRequested)
			{
				TcpClient client;
				try
				{
					client = await listener.AcceptTcpClientAsync(stop.Token).ConfigureAwait(false);
				}
				catch (OperationCanceledException)
				{
					return;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				catch (SocketException)
				{
					if (stop.IsCancellationRequested)
						return;
					continue;
				}

				lock (sync)
				{
					if (disposed)
					{
						client.Dispose();
						return;
					}
					clients.Add(client);
				}
				Thread t = new Thread(() => Serve(client));
				t.IsBackground = true;
				t.Start();
			}
		}

		private void Serve(TcpClient client)
		{
			string endPoint = client.Client.RemoteEndPoint == null ? "?" : client.Client.RemoteEndPoint.ToString();
			string sessionId = null;
			Report("connection from " + endPoint);
			try
			{
				NetworkStream stream = client.GetStream();
				while (true)
				{
					PacketFrame request = PacketFrame.Read(stream);
					if (request == null)
						break;

					PacketFrame answer = Answer(request, ref sessionId);
					if (answer != null)
					{
						byte[] wire = answer.ToBytes();
						// One write per answer, so the whole packet arrives in one receive.
						stream.Write(wire, 0, wire.Length);
					}
				}
			}
			catch (IOException)
			{
			}
			catch (InvalidDataException e)
			{
				Report("closing " + endPoint + ": " + e.Message);
			}
			catch (ObjectDisposedException)
			{
			}
			catch (SocketException)
			{
			}
			finally
			{
				lock (sync)
				{
					if (sessionId != null)
						loggedIn.Remove(sessionId);
					clients.Remove(client);
				}
				client.Dispose();
				Report("closed " + endPoint);
			}
		}

		private PacketFrame Answer(PacketFrame request, ref string sessionId)
		{
			switch ((Protocol)request.Protocol)
			{
				case Protocol.FG_CHECK_REQ:
				{
					int version = request.ReadInt32();
					string id = request.ReadString();
					string password = request.ReadString();
					if (request.Truncated)
						throw new InvalidDataException("FG_CHECK_REQ too short");

					byte result = Check(version, id, password, ref sessionId);
					Report("FG_CHECK_REQ id=" + id + " version=" + version + " -> FG_CHECK_ACK " + result);

					PacketFrame ack = new PacketFrame((short)Protocol.FG_CHECK_ACK);
					ack.WriteByte(result);
					return ack;
				}
				case Protocol.FG_GAME_LOG_REQ:
				{
					string json = request.ReadString();
					if (request.Truncated)
						throw new InvalidDataException("FG_GAME_LOG_REQ too short");

					byte result = StoreLog(sessionId, json);
					Report("FG_GAME_LOG_REQ id=" + (sessionId ?? "-") + " " + json + " -> FG_GAME_LOG_ACK " + result);

					PacketFrame ack = new PacketFrame((short)Protocol.FG_GAME_LOG_ACK);
					ack.WriteByte(result);
					return ack;
				}
				default:
					Report("packet id " + request.Protocol + " ignored");
					return null;
			}
		}

		private byte Check(int version, string id, string password, ref string sessionId)
		{
			if (version < minimumClientVersion)
				return CheckResult.OldClientVersion;

			lock (sync)
			{
				string known;
				if (string.IsNullOrEmpty(id) || !accounts.TryGetValue(id, out known) || !string.Equals(known, password, StringComparison.Ordinal))
					return CheckResult.Refused;

				// A connection checking its own id again stays logged in.
				if (string.Equals(sessionId, id, StringComparison.Ordinal))
					return CheckResult.Success;

				if (loggedIn.Contains(id))
					return CheckResult.AlreadyLoggedIn;

				if (sessionId != null)
					loggedIn.Remove(sessionId);
				loggedIn.Add(id);
				sessionId = id;
				return CheckResult.Success;
			}
		}

		private byte StoreLog(string sessionId, string json)
		{
			if (sessionId == null)
				return GameLogResult.Refused;

			try
			{
				using (JsonDocument.Parse(json))
				{
				}
			}
			catch (JsonException)
			{
				return GameLogResult.Refused;
			}

			lock (sync)
			{
				logs.Add(new ReceivedLog(sessionId, json));
			}
			return GameLogResult.Stored;
		}

		public void Dispose()
		{
			TcpClient[] open;
			lock (sync)
			{
				if (disposed)
					return;
				disposed = true;
				open = clients.ToArray();
				clients.Clear();
			}

			stop.Cancel();
			listener.Stop();
			foreach (TcpClient c in open)
				c.Dispose();

			try
			{
				acceptLoop.Wait(2000);
			}
			catch (AggregateException)
			{
			}
			stop.Dispose();
		}
	}
}
