// Stand-in for the raw TCP test server that src/TestNetwork.cs talks to: the console start.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

namespace TcpServerStandIn
{
	/// <summary>
	/// dotnet run --project stubs/TcpServer [-- --port N] [--account ID:PASSWORD ...] [--min-version N]
	/// Listens on 127.0.0.1 (port 10010 by default), prints "listening on PORT" when ready, and
	/// runs until Ctrl+C or SIGTERM.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = TcpServerHost.DefaultPort;
			int minVersion = TcpServerHost.DefaultMinimumClientVersion;
			var accounts = new System.Collections.Generic.List<string[]>();

			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				string value = i + 1 < args.Length ? args[i + 1] : null;
				if (a == "--port" && value != null && int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out port) && port <= 65535)
				{
					i++;
				}
				else if (a == "--min-version" && value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out minVersion))
				{
					i++;
				}
				else if (a == "--account" && value != null && value.IndexOf(':') > 0)
				{
					int colon = value.IndexOf(':');
					accounts.Add(new string[] { value.Substring(0, colon), value.Substring(colon + 1) });
					i++;
				}
				else
				{
					Console.Error.WriteLine("usage: TcpServer [--port N] [--account ID:PASSWORD]... [--min-version N]");
					return 2;
				}
			}

			ManualResetEventSlim done = new ManualResetEventSlim(false);
			using (TcpServerHost host = new TcpServerHost(port, minVersion))
			{
				foreach (string[] account in accounts)
					host.AddAccount(account[0], account[1]);
				host.Output = Console.Out;

				Console.CancelKeyPress += (sender, e) =>
				{
					e.Cancel = true;
					done.Set();
				};
				PosixSignalRegistration sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
				{
					context.Cancel = true;
					done.Set();
				});

				Console.WriteLine("listening on " + host.Port);
				done.Wait();
				sigterm.Dispose();
			}
			return 0;
		}
	}
}
