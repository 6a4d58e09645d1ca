// A fresh player for one test: the game and the host loaded anew (fresh statics), commands run as the start runs them.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameSession : IDisposable
{
	readonly AssemblyLoadContext context;
	readonly object host;
	readonly MethodInfo execute;
	public readonly string PrefsPath;
	public readonly Assembly Game;

	sealed class FreshContext : AssemblyLoadContext
	{
		readonly string dir;

		public FreshContext(string dir) : base(true) { this.dir = dir; }

		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(dir, name.Name + ".dll");
			if ((name.Name == "Game" || name.Name == "Player") && File.Exists(path)) return LoadFromAssemblyPath(path);
			return null;
		}
	}

	// Starts the player at scene 0 with the PlayerPrefs file given (a new empty one by default).
	public GameSession(string prefsPath = null)
	{
		PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		string dir = AppContext.BaseDirectory;
		context = new FreshContext(dir);
		Assembly player = context.LoadFromAssemblyName(new AssemblyName("Player"));
		Game = context.LoadFromAssemblyName(new AssemblyName("Game"));
		// the same random numbers in every run, so a test does not hang on luck
		Game.GetType("UnityEngine.Random", true).GetProperty("seed").SetValue(null, 12345);
		Type hostType = player.GetType("Host");
		TextWriter old = Console.Out;
		StringWriter start = new StringWriter();
		Console.SetOut(start);
		try
		{
			host = Activator.CreateInstance(hostType, PrefsPath);
			execute = hostType.GetMethod("Execute");
			StartOutput = (string)hostType.GetMethod("Start").Invoke(host, null) + start;
		}
		finally
		{
			Console.SetOut(old);
		}
	}

	public readonly string StartOutput;

	// Runs the commands (as the start reads them) and returns all they printed, the game's log included.
	public string Run(params string[] commands)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string c in commands) output.Write((string)execute.Invoke(host, new object[] { c }));
		}
		finally
		{
			Console.SetOut(old);
		}
		return output.ToString();
	}

	// Reads a static field or property of a type of this session's game (e.g. "Setting", "isCartoonFirst").
	public object Static(string type, string member)
	{
		Type t = Game.GetType(type, true);
		FieldInfo f = t.GetField(member, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (f != null) return f.GetValue(null);
		return t.GetProperty(member, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
	}

	// The first live component of the type named (Object.FindObjectOfType), in this session's game.
	public object Find(string type)
	{
		Type engineObject = Game.GetType("UnityEngine.Object", true);
		return engineObject.GetMethod("FindObjectOfType", new[] { typeof(Type) }).Invoke(null, new object[] { Game.GetType(type, true) });
	}

	// Calls a method of a game object by name, whatever its visibility.
	public static object Call(object target, string method, params object[] args)
	{
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
	}

	public static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	// The game server stand-in on a free loopback port (keeping its data in the file given), the game's server
	// names pointed at it.
	public static GameServer.GameServerHost Server(string dataFile = null)
	{
		GameServer.GameServerHost server = new GameServer.GameServerHost(0, dataFile);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		return server;
	}

	// Runs frames until the condition holds: a server answers in real time, the frames run in game time.
	public void Until(Func<bool> condition)
	{
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		while (!condition() && watch.ElapsedMilliseconds < 5000)
		{
			System.Threading.Thread.Sleep(5);
			Run("frames 1");
		}
		Assert.True(condition());
	}

	// GameData.userinfo.<field>.get()
	public int User(string field)
	{
		return (int)Call(Field(Static("GameData", "userinfo"), field), "get");
	}

	// Calls a static method of a type of this session's game.
	public object StaticCall(string type, string method, params object[] args)
	{
		foreach (MethodInfo m in Game.GetType(type, true).GetMethods())
			if (m.Name == method && m.GetParameters().Length == args.Length) return m.Invoke(null, args);
		throw new MissingMethodException(type, method);
	}

	public void Dispose()
	{
		context.Unload();
	}
}
