// Stand-in for the game's HTTP server: a small HTTP/1.1 listener on 127.0.0.1 that takes plain and proxy-form requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// Listens on 127.0.0.1:<see cref="Port"/> (port 0 picks a free one) and answers the game's
	/// endpoints through <see cref="GameService"/>. Request lines may carry the path
	/// ("POST /game/login/ HTTP/1.1") or the absolute URL a client sends through an HTTP proxy
	/// ("POST http://dev.gameserver.example:3967/game/login/ HTTP/1.1"); the host part is ignored.
	/// Each response closes the connection.
	/// </summary>
	public sealed class GameServerHost : IDisposable
	{
		const int MaxHeaderBytes = 64 * 1024;
		const int MaxBodyBytes = 32 * 1024 * 1024;

		readonly TcpListener listener;
		readonly CancellationTokenSource stopping = new CancellationTokenSource();
		readonly Task acceptLoop;

		public GameServerHost(int port) : this(port, null)
		{
		}

		/// <param name="dataFile">Optional file that keeps the server's users, saves and records between runs.</param>
		public GameServerHost(int port, string dataFile)
		{
			Service = new GameService(dataFile);
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			acceptLoop = Task.Run(AcceptLoop);
		}

		/// <summary>The port actually listened on.</summary>
		public int Port { get; private set; }

		/// <summary>The endpoint logic and the server's stored data.</summary>
		public GameService Service { get; private set; }

		public void Dispose()
		{
			if (stopping.IsCancellationRequested)
				return;
			stopping.Cancel();
			listener.Stop();
			try
			{
				acceptLoop.Wait(2000);
			}
			catch (AggregateException)
			{
			}
		}

		async Task AcceptLoop()
		{
			while (!stopping.IsCancellationRequested)
			{
				TcpClient client;
				try
				{
					client = await listener.AcceptTcpClientAsync().ConfigureAwait(false);
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				catch (SocketException)
				{
					if (stopping.IsCancellationRequested)
						return;
					continue;
				}
				Task ignored = Task.Run(() => Serve(client));
			}
		}

		async Task Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.NoDelay = true;
					NetworkStream stream = client.GetStream();
					stream.ReadTimeout = 30000;
					await HandleRequest(stream).ConfigureAwait(false);
				}
				catch (IOException)
				{
				}
				catch (SocketException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		async Task HandleRequest(NetworkStream stream)
		{
			BufferedReader reader = new BufferedReader(stream);

			string requestLine = await reader.ReadLine().ConfigureAwait(false);
			if (string.IsNullOrEmpty(requestLine))
				return;

			Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			int headerBytes = requestLine.Length;
			while (true)
			{
				string line = await reader.ReadLine().ConfigureAwait(false);
				if (line == null)
					return;
				if (line.Length == 0)
					break;
				headerBytes += line.Length;
				if (headerBytes > MaxHeaderBytes)
				{
					await WriteResponse(stream, 431, "Request Header Fields Too Large", "").ConfigureAwait(false);
					return;
				}
				int colon = line.IndexOf(':');
				if (colon > 0)
					headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
			}

			string[] parts = requestLine.Split(' ');
			if (parts.Length < 3 || !parts[2].StartsWith("HTTP/", StringComparison.Ordinal))
			{
				await WriteResponse(stream, 400, "Bad Request", "").ConfigureAwait(false);
				return;
			}
			string method = parts[0];
			string path = PathOf(parts[1]);

			string expect;
			if (headers.TryGetValue("Expect", out expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
			{
				byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
				await stream.WriteAsync(cont, 0, cont.Length).ConfigureAwait(false);
			}

			byte[] body;
			string transferEncoding;
			string contentLength;
			if (headers.TryGetValue("Transfer-Encoding", out transferEncoding) &&
				transferEncoding.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				body = await ReadChunked(reader).ConfigureAwait(false);
			}
			else if (headers.TryGetValue("Content-Length", out contentLength))
			{
				int length;
				if (!int.TryParse(contentLength, NumberStyles.None, CultureInfo.InvariantCulture, out length) || length > MaxBodyBytes)
				{
					await WriteResponse(stream, 400, "Bad Request", "").ConfigureAwait(false);
					return;
				}
				body = await reader.ReadBytes(length).ConfigureAwait(false);
			}
			else
			{
				body = new byte[0];
			}
			if (body == null)
				return;

			if (method != "POST" && method != "GET")
			{
				await WriteResponse(stream, 405, "Method Not Allowed", "").ConfigureAwait(false);
				return;
			}

			GameService.Answer answer = Service.Handle(path, Encoding.UTF8.GetString(body));
			await WriteResponse(stream, answer.Status, answer.Reason, answer.Body).ConfigureAwait(false);
		}

		static async Task<byte[]> ReadChunked(BufferedReader reader)
		{
			MemoryStream result = new MemoryStream();
			while (true)
			{
				string sizeLine = await reader.ReadLine().ConfigureAwait(false);
				if (sizeLine == null)
					return null;
				int semicolon = sizeLine.IndexOf(';');
				if (semicolon >= 0)
					sizeLine = sizeLine.Substring(0, semicolon);
				int size;
				if (!int.TryParse(sizeLine.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out size) || size < 0)
					return null;
				if (size == 0)
				{
					// trailers up to the empty line
					while (true)
					{
						string trailer = await reader.ReadLine().ConfigureAwait(false);
						if (trailer == null || trailer.Length == 0)
							return result.ToArray();
					}
				}
				if (result.Length + size > MaxBodyBytes)
					return null;
				byte[] chunk = await reader.ReadBytes(size).ConfigureAwait(false);
				if (chunk == null)
					return null;
				result.Write(chunk, 0, chunk.Length);
				await reader.ReadLine().ConfigureAwait(false);
			}
		}

		/// <summary>The path of a request target, from either form; the query is dropped.</summary>
		static string PathOf(string target)
		{
			string path = target;
			int scheme = path.IndexOf("://", StringComparison.Ordinal);
			if (scheme >= 0)
			{
				int slash = path.IndexOf('/', scheme + 3);
				path = slash >= 0 ? path.Substring(slash) : "/";
			}
			int query = path.IndexOf('?');
			if (query >= 0)
				path = path.Substring(0, query);
			return path;
		}

		static async Task WriteResponse(NetworkStream stream, int status, string reason, string body)
		{
			byte[] content = Encoding.UTF8.GetBytes(body ?? "");
			string head = "HTTP/1.1 " + status.ToString(CultureInfo.InvariantCulture) + " " + reason + "\r\n" +
				"Content-Type: text/plain; charset=utf-8\r\n" +
				"Content-Length: " + content.Length.ToString(CultureInfo.InvariantCulture) + "\r\n" +
				"Connection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			await stream.WriteAsync(headBytes, 0, headBytes.Length).ConfigureAwait(false);
			await stream.WriteAsync(content, 0, content.Length).ConfigureAwait(false);
			await stream.FlushAsync().ConfigureAwait(false);
		}

		/// <summary>Reads CRLF lines and exact byte counts from a stream.</summary>
		sealed class BufferedReader
		{
			readonly Stream stream;
			readonly byte[] buffer = new byte[8192];
			int start;
			int end;

			public BufferedReader(Stream stream)
			{
				this.stream = stream;
			}

			async Task<bool> Fill()
			{
				if (start > 0 && start == end)
				{
					start = 0;
					end = 0;
				}
				int read = await stream.ReadAsync(buffer, end, buffer.Length - end).ConfigureAwait(false);
				end += read;
				return read > 0;
			}

			/// <summary>One line without its CRLF (or LF); null at end of stream or when too long.</summary>
			public async Task<string> ReadLine()
			{
				StringBuilder line = new StringBuilder();
				while (true)
				{
					for (int i = start; i < end; i++)
					{
						if (buffer[i] == (byte)'\n')
						{
							line.Append(Encoding.ASCII.GetString(buffer, start, i - start));
							start = i + 1;
							if (line.Length > 0 && line[line.Length - 1] == '\r')
								line.Length--;
							return line.ToString();
						}
					}
					line.Append(Encoding.ASCII.GetString(buffer, start, end - start));
					start = end;
					if (line.Length > MaxHeaderBytes)
						return null;
					if (!await Fill().ConfigureAwait(false))
						return null;
				}
			}

			/// <summary>Exactly count bytes; null if the stream ends first.</summary>
			public async Task<byte[]> ReadBytes(int count)
			{
				byte[] result = new byte[count];
				int done = 0;
				while (done < count)
				{
					if (start == end && !await Fill().ConfigureAwait(false))
						return null;
					int take = Math.Min(count - done, end - start);
					Buffer.BlockCopy(buffer, start, result, done, take);
					start += take;
					done += take;
				}
				return result;
			}
		}
	}
}
