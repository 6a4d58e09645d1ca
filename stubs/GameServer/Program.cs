// Stand-in for the game's HTTP server: command line (--port N, --data FILE, --version V, --coupon CODE=TYPE:VALUE, --clock HOURS,
// --event FROM:TO, --open-coupon 0|1, --cash-bonus RATE).
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		const string Usage = "usage: GameServer [--port N (default 3967, 0 = any free port)] [--data FILE] [--version V] [--coupon CODE=TYPE:VALUE ...]"
			+ " [--clock HOURS (server clock ahead of this machine's)] [--event FROM:TO (pet event window, days from the server's now; default -14:-7)]"
			+ " [--open-coupon 0|1 (default 1)] [--cash-bonus RATE (default 1)]";

		public static int Main(string[] args)
		{
			int port = 3967;
			string dataFile = null;
			string version = null;
			System.Collections.Generic.List<string> coupons = new System.Collections.Generic.List<string>();
			double clock = 0, cashBonus = 1, eventFrom = -14, eventTo = -7;
			int openCoupon = 1;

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
					case "--clock":
					case "--cash-bonus":
						double number;
						if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
						{
							Console.Error.WriteLine("bad " + arg.Substring(2) + ": " + value);
							return 2;
						}
						if (arg == "--clock")
							clock = number;
						else
							cashBonus = number;
						break;
					case "--event":
						string[] window = value.Split(':');
						if (window.Length != 2 ||
							!double.TryParse(window[0], NumberStyles.Float, CultureInfo.InvariantCulture, out eventFrom) ||
							!double.TryParse(window[1], NumberStyles.Float, CultureInfo.InvariantCulture, out eventTo))
						{
							Console.Error.WriteLine("bad event (FROM:TO days): " + value);
							return 2;
						}
						break;
					case "--open-coupon":
						if (value != "0" && value != "1")
						{
							Console.Error.WriteLine("bad open-coupon (0 or 1): " + value);
							return 2;
						}
						openCoupon = value == "1" ? 1 : 0;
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
				host.Service.ClockOffset = TimeSpan.FromHours(clock);
				host.Service.EventOpens = TimeSpan.FromDays(eventFrom);
				host.Service.EventCloses = TimeSpan.FromDays(eventTo);
				host.Service.OpenCoupon = openCoupon;
				host.Service.CashBonus = cashBonus;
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
