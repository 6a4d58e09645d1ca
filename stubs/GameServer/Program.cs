// Stand-in for the game's HTTP server: command line (--port N, --data FILE, --version V, --coupon CODE=TYPE:VALUE).
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		const string Usage = "usage: GameServer [--port N (default 3967, 0 = any free port)] [--data FILE] [--version V] [--coupon CODE=TYPE:VALUE ...]";

		public static int Main(string[] args)
		{
			int port = 3967;
			string dataFile = null;
			string version = null;
			System.Collections.Generic.List<string> coupons = new System.Collections.Generic.List<string>();

			for (int i = 0; i < args.Length; i++)
			{
				string arg = args[i];
				string value = i + 1 < args.Length ? args[i + 1] : null;
				if (arg == "--help" || arg == "-h")
				{
					Console.WriteLine(Usage);
					return 0;
				}
				if (value == null)
				{
					Console.Error.WriteLine(Usage);
					return 2;
				}
				switch (arg)
				{
					case "--port":
						if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out port) || port > 65535)
						{
							Console.Error.WriteLine("bad port: " + value);
							return 2;
						}
						break;
					case "--data":
						dataFile = value;
						break;
					case "--version":
						version = value;
						break;
					case "--coupon":
						coupons.Add(value);
						break;
					default:
						Console.Error.WriteLine(Usage);
						return 2;
				}
				i++;
			}

			ManualResetEvent stop = new ManualResetEvent(false);
			using (GameServerHost host = new GameServerHost(port, dataFile))
			{
				if (version != null)
					host.Service.ClientVersion = version;
				foreach (string coupon in coupons)
				{
					// CODE=TYPE:VALUE, e.g. WELCOME=1:50 (item type 1 = gem seeds, 50 of them)
					int eq = coupon.LastIndexOf('=');
					string[] reward = eq > 0 ? coupon.Substring(eq + 1).Split(':') : new string[0];
					int type, amount;
					if (reward.Length != 2 ||
						!int.TryParse(reward[0], NumberStyles.None, CultureInfo.InvariantCulture, out type) ||
						!int.TryParse(reward[1], NumberStyles.None, CultureInfo.InvariantCulture, out amount))
					{
						Console.Error.WriteLine("bad coupon (CODE=TYPE:VALUE): " + coupon);
						return 2;
					}
					host.Service.AddCoupon(coupon.Substring(0, eq), type, amount);
				}

				Console.CancelKeyPress += (sender, e) =>
				{
					e.Cancel = true;
					stop.Set();
				};
				AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();

				Console.WriteLine("listening on " + host.Port.ToString(CultureInfo.InvariantCulture));
				Console.Out.Flush();
				stop.WaitOne();
			}
			return 0;
		}
	}
}
