// The game's core from the start (scene 0): the save, the wallet, energy, sound settings, screen scaling.
using System;
using System.Reflection;
using Xunit;

public class CoreTests
{
	// Calls a method by name and arguments (a static one when target is a type name).
	static object Invoke(GameSession game, object target, string method, params object[] args)
	{
		// A string target is read as a type name and searched for static methods; any other target
		// is searched for instance methods on its own runtime type.
		bool isStatic = target is string;
		// Passing true makes an unknown type name throw here instead of leaving a null type for
		// the method search below.
		Type type = isStatic ? game.Game.GetType((string)target, true) : target.GetType();
		// Non-public methods are searched as well, so private game methods can be driven directly
		// by name.
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance)))
		{
			ParameterInfo[] ps = m.GetParameters();
			// Overloads are first filtered by name and arity; the argument types decide between
			// those that remain.
			if (m.Name != method || ps.Length != args.Length) continue;
			bool fits = true;
			for (int i = 0; i < ps.Length; i++)
				fits &= args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
			// The first overload that fits is called, so two overloads that both accept the same
			// arguments would leave the choice to the order GetMethods returns them in.
			if (fits) return m.Invoke(isStatic ? null : target, args);
		}
		// When no overload fits, the call fails with the type and method name and is never
		// silently skipped.
		throw new MissingMethodException(type.Name, method);
	}

	static object Get(object target, string member)
	{
		PropertyInfo p = target.GetType().GetProperty(member);
		// Members that are not public properties, such as plain fields, fall back to
		// GameSession.Field.
		return p != null ? p.GetValue(target) : GameSession.Field(target, member);
	}

	static void SetPref(GameSession game, string key, string value)
	{
		Invoke(game, "UnityEngine.PlayerPrefs", "SetString", key, value);
	}

	static object Vector3(GameSession game, float x, float y, float z)
	{
		// Three boxed floats select the game's three-float constructor.
		return Activator.CreateInstance(game.Game.GetType("UnityEngine.Vector3"), x, y, z);
	}

	// localScale of the object carrying the first live component of that type, as "x y z".
	static string Scale(GameSession game, string type)
	{
		object scale = Get(Get(game.Find(type), "transform"), "localScale");
		// Invariant culture keeps a point as the decimal mark, and up to four decimals are kept
		// with trailing zeros dropped, so 1f prints "1" and 1920/1136 = 1.690140… prints "1.6901".
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.####} {1:0.####} {2:0.####}",
			Get(scale, "x"), Get(scale, "y"), Get(scale, "z"));
	}

	static void MoveServerClock(GameSession game, double minutes)
	{
		// what Mng_Server does with the time a server status reports
		Invoke(game, "GameData", "SaveServerTime", DateTime.Now.AddMinutes(minutes));
		// The gap is recomputed only after the new server time is stored, so the two calls must
		// stay in this order.
		Invoke(game, "GameData", "RefreshTimeGapWithServer");
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		// The prefs path is kept outside the first session so the second session can reopen the
		// same store.
		string prefs;
		using (GameSession game = new GameSession())
		{
			prefs = game.PrefsPath;
			// A few frames let the managers start before they are looked up.
			game.Run("frames 3");
			object wallet = game.Find("Mng_Wallet");
			Invoke(game, wallet, "GetGold", 1500, 0, true);
			Invoke(game, wallet, "GetCash", 25, true);
			// Energy starts full at 5 for a new player, so one spend leaves 4.
			Invoke(game, game.Find("Mng_Fatigability"), "ConsumeFatigability", 1, null);
			// the result screen after the first stage is cleared
			Invoke(game, GameSession.Field(game.Static("GameData", "userinfo"), "ClearRound"), "Add", 1);
			// The save is written explicitly before the session ends, so the restarted session
			// reads these values.
			Invoke(game, "GameData", "SaveGameData");
		}
		// Reopening the same prefs file stands for a restart of the game.
		using (GameSession game = new GameSession(prefs))
		{
			Assert.Contains("started scene 0", game.StartOutput);
			Assert.True((bool)game.Static("GameData", "OnSuccessLoad"));
			Assert.Equal(1500, game.User("Gold"));
			Assert.Equal(25, game.User("Cash"));
			Assert.Equal(4, game.User("Fatigability"));
			Assert.Equal(1, game.User("ClearRound"));
		}
	}

	[Fact]
	public void UnreadableSaveStartsANewPlayer()
	{
		string prefs;
		using (GameSession game = new GameSession())
		{
			prefs = game.PrefsPath;
			Invoke(game, game.Find("Mng_Wallet"), "GetGold", 900, 0, true);
			// The save entry is overwritten after the gold gain, so the text that cannot be read
			// replaces whatever was stored.
			SetPref(game, "GameData", "#not a save#");
		}
		using (GameSession game = new GameSession(prefs))
		{
			Assert.False((bool)game.Static("GameData", "OnSuccessLoad"));
			// A failed load leaves the defaults: no gold and full energy of 5.
			Assert.Equal(0, game.User("Gold"));
			Assert.Equal(5, game.User("Fatigability"));
			// The managers still come up after a failed load.
			Assert.Contains("Mng_Wallet: Mng_Wallet", game.Run("frames 3", "dump"));
			// readable text whose values are not the save's
			SetPref(game, "GameData", (string)Invoke(game, "Encryptor", "GetEncryptString", "{\"User\":{\"Level\":7,\"Gold\":\"lots\"}}", true));
		}
		using (GameSession game = new GameSession(prefs))
		{
			Assert.False((bool)game.Static("GameData", "OnSuccessLoad"));
			// Level 7 is not taken even though it has the right type, so a save with one bad value
			// is rejected as a whole.
			Assert.Equal(0, game.User("Level"));
		}
	}

	[Fact]
	public void WalletAddsAndSpendsAndRefusesMoreThanTheBalance()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("frames 3");
			object wallet = game.Find("Mng_Wallet");
			Invoke(game, wallet, "GetGold", 1500, 0, true);		// stage reward
			Invoke(game, wallet, "GetCash", 30, true);			// daily gift
			Invoke(game, wallet, "GetGold", 1000, 1, false);	// gold bought with a gem
			// 1500 + 1000 = 2500 gold.
			Assert.Equal(2500, game.User("Gold"));
			// The gold bought with a gem took one gem: 30 − 1 = 29.
			Assert.Equal(29, game.User("Cash"));

			Invoke(game, wallet, "ConsumeGold", 700);
			Invoke(game, wallet, "ConsumeCash", 12);
			// 2500 − 700 = 1800 gold and 29 − 12 = 17 gems.
			Assert.Equal(1800, game.User("Gold"));
			Assert.Equal(17, game.User("Cash"));

			// Each spend is one more than the balance (1801 against 1800, 18 against 17), the
			// smallest refused amount; both balances stay unchanged.
			Invoke(game, wallet, "ConsumeGold", 1801);
			Invoke(game, wallet, "ConsumeCash", 18);
			Assert.Equal(1800, game.User("Gold"));
			Assert.Equal(17, game.User("Cash"));
		}
	}

	[Fact]
	public void EnergyIsSpentAndComesBackWithServerTimeUpToTheMaximum()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("frames 3");
			object energy = game.Find("Mng_Fatigability");
			// 5 − 3 = 2 units left.
			for (int i = 0; i < 3; i++) Invoke(game, energy, "ConsumeFatigability", 1, null);	// three stage starts
			Assert.Equal(2, game.User("Fatigability"));

			MoveServerClock(game, 6.5);
			// InformationRefresh is sent so the new gap is applied at once rather than waiting for
			// the manager's own update.
			game.Run("send Mng_Fatigability InformationRefresh", "frames 3");
			// After 6.5 minutes exactly one unit is back; with the second one due at 10 minutes, a
			// unit takes five minutes.
			Assert.Equal(3, game.User("Fatigability"));

			MoveServerClock(game, 9);	// the next unit is due at 10 minutes
			game.Run("frames 40");
			// Nine minutes is still short of the second unit, even after 40 frames of the
			// manager's own updates.
			Assert.Equal(3, game.User("Fatigability"));

			MoveServerClock(game, 60);
			game.Run("frames 40");
			// Sixty minutes would cover twelve units, but the count stops at the maximum of 5.
			Assert.Equal(5, game.User("Fatigability"));
		}
	}

	[Fact]
	public void EnergySpentFromFullCountsFromTheSpendNotFromAnOldStamp()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("frames 3");
			// The new player is full, so the hour passes with nothing to recover.
			MoveServerClock(game, 60);	// an hour after the new player's stamp
			object energy = game.Find("Mng_Fatigability");
			Invoke(game, energy, "ConsumeFatigability", 1, null);
			game.Run("send Mng_Fatigability InformationRefresh", "frames 40");
			// Only the spend is seen: the full hour before it is not paid back.
			Assert.Equal(4, game.User("Fatigability"));

			for (int i = 0; i < 4; i++) Invoke(game, energy, "ConsumeFatigability", 1, null);
			Assert.Equal(0, game.User("Fatigability"));
			// 66 minutes is six minutes after the spend at the 60-minute mark, enough for one
			// unit; counting from the new player's stamp would have filled all 5.
			MoveServerClock(game, 66);
			game.Run("frames 40");
			Assert.Equal(1, game.User("Fatigability"));
		}
	}

	[Fact]
	public void SoundSettingsAreKeptAndMusicFollowsThem()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("frames 3");
			object sound = game.Find("Mng_Sound");
			// Init with a clip path starts that music on the sound manager's BGM source.
			Invoke(game, sound, "Init", "Sounds/UI/BGM/BGM_main");	// the lobby's music
			object bgm = Invoke(game, sound, "GetBGM");
			Assert.True((bool)Get(bgm, "isPlaying"));
			Assert.False((bool)Get(bgm, "mute"));

			// the options box and its toggles (BGMOnOff, SoundOnOff)
			Invoke(game, game.Find("Mng_MessageBox"), "GetPooledObject", "MessageBox_Option", Vector3(game, 0, 0, -50));
			// Both toggles are sent once from their defaults; a stored 1 goes with a muted source,
			// so 1 marks a setting as off.
			string prefs = game.Run("frames 2", "send MessageBox_Option(Clone) BGMOnOff", "send MessageBox_Option(Clone) SoundOnOff", "prefs");
			Assert.Contains("IsBGM = 1", prefs);
			Assert.Contains("IsSound = 1", prefs);
			Assert.True((bool)Get(bgm, "mute"));
			// Changing tracks while music is off keeps the source muted.
			Invoke(game, sound, "Init", "Sounds/UI/BGM/BGM_home");	// the home scene's music
			Assert.True((bool)Get(bgm, "mute"));
			// With sound effects off, the toggle click plays no one-shot sound.
			Assert.DoesNotContain("OneShot_Audio", game.Run("send MessageBox_Option(Clone) BGMOnOff", "dump"));

			prefs = game.Run("prefs");
			Assert.Contains("IsBGM = 0", prefs);
			// Turning music back on unmutes the same source, which kept playing while muted.
			Assert.False((bool)Get(bgm, "mute"));
			Assert.True((bool)Get(bgm, "isPlaying"));
			// Once sound is on again, the toggle's own click is heard as a one-shot.
			Assert.Contains("OneShot_Audio", game.Run("send MessageBox_Option(Clone) SoundOnOff", "dump"));
			Assert.Contains("IsSound = 0", game.Run("prefs"));
		}
	}

	[Fact]
	public void SoundSettingsComeBackAtTheNextStart()
	{
		// A fresh prefs file lets the settings be written before the game first starts.
		string prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prefs-" + System.Guid.NewGuid().ToString("N") + ".txt");
		// Each line is tab-separated key, type and value.
		System.IO.File.WriteAllText(prefs, "FirstForceGameStart\tint\t1\nIsBGM\tint\t1\nIsSound\tint\t0\n");
		using (GameSession game = new GameSession(prefs))
		{
			// The Space key and 200 frames take the game past its start to where the stored
			// settings have been read.
			game.Run("key Space", "frames 200");
			// Stored 1 for IsBGM reads back as music off and stored 0 for IsSound as sound on.
			Assert.False((bool)game.Static("Setting", "isBGM"));
			Assert.True((bool)game.Static("Setting", "isSound"));
		}
	}

	[Fact]
	public void ScreenScalingFollowsTheScreenAgainstTheBase()
	{
		using (GameSession game = new GameSession())
		{
			// At the base screen both revisions are 1, so nothing is rescaled.
			Assert.Equal(1f, (float)game.Static("ResolutionController", "widthRevision"));
			Assert.Equal(1f, (float)game.Static("ResolutionController", "heightRevision"));
			// The base is 640 wide and 1136 tall: 1136 / 640 = 1.775.
			Assert.Equal(1136f / 640f, (float)game.Static("ResolutionController", "sizeProportion"));
			Assert.Equal("1 1 1", Scale(game, "CheckLogin"));

			// a 1080x1920 device; the game's reset makes a fresh ResolutionController
			Type screen = game.Game.GetType("UnityEngine.Screen");
			// The platform's screen size is set through its static fields before the reset reads
			// it.
			screen.GetField("width").SetValue(null, 1080);
			screen.GetField("height").SetValue(null, 1920);
			Invoke(game, "ResetManager", "ForceReset");
			game.Run("frames 5");
			// 1080 / 640 = 1.6875 across and 1920 / 1136 ≈ 1.6901 down.
			Assert.Equal(1.6875f, (float)game.Static("ResolutionController", "widthRevision"));
			Assert.Equal(1920f / 1136f, (float)game.Static("ResolutionController", "heightRevision"));
			// Width and height revisions go to x and y; z stays 1.
			Assert.Equal("1.6875 1.6901 1", Scale(game, "CheckLogin"));
			// The resolution controller and the kept managers are not rescaled themselves.
			Assert.Equal("1 1 1", Scale(game, "ResolutionController"));
			Assert.Equal("1 1 1", Scale(game, "Mng_Wallet"));

			// on to the first stage: its roots are rescaled after the load, the kept managers are not
			game.Run("key Space");
			// Up to 50 rounds of 10 frames wait for the stage scene; if it never loads, the
			// following assertions fail.
			for (int i = 0; i < 50 && !game.Run("dump").StartsWith("scene 3 "); i++) game.Run("frames 10");
			Assert.Equal("1.6875 1.6901 1", Scale(game, "GameManager"));
			Assert.Equal("1 1 1", Scale(game, "ResolutionController"));
			Assert.Equal("1 1 1", Scale(game, "Mng_Server"));
		}
	}
}
