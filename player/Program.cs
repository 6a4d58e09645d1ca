// The start: runs the game in the console host, reading one command a line from standard input.
using System;
using System.Globalization;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-player", "PlayerPrefs.txt");
		// Stops one short of the end so args[i + 1] always exists; a flag given last is ignored,
		// and a repeated flag keeps its later value.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
			if (args[i] == "--screen")
			{
				// A value such as 1280x720 sets width 1280 and height 720; a value with no x
				// leaves size[1] out of range and throws.
				string[] size = args[i + 1].Split('x');
				UnityEngine.Screen.width = int.Parse(size[0], CultureInfo.InvariantCulture);
				UnityEngine.Screen.height = int.Parse(size[1], CultureInfo.InvariantCulture);
			}
		}
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
		Host host = new Host(prefs);
		Console.Write(host.Start());
		string line;
		// Ends when the host or the engine asks to quit, or when input runs out and ReadLine gives
		// null.
		while (!host.Quit && !UnityEngine.EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.Write(host.Execute(line));
		}
		return 0;
	}
}
