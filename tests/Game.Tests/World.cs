// Test fixture: each test starts from a fresh world (engine, statics the game changes, data folder) and drives the game
// the way the player does: scenes of scenes/, the server stand-in, the frame loop, clicks, keys and taps.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public abstract class World : IDisposable
{
	static readonly StaticServer Server = StartServer(Path.Combine(AppContext.BaseDirectory, "server"));
	StaticServer served;
	protected readonly string DataDir = Directory.CreateTempSubdirectory("climber-test-").FullName;

	protected World()
	{
		foreach (Type t in new[] { typeof(ConstentRes), typeof(EnhanceLocalization), typeof(ShareManager) })
			t.TypeInitializer?.Invoke(null, null);
		GameScenes.Register();
		EngineHost.Reset();
		EngineHost.SystemLanguage = SystemLanguage.English;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		EngineHost.DataPath = DataDir;
		EngineHost.ServerUrl = Server.Url;
	}

	/// <summary>A test fails when a script threw, as Unity would log it.</summary>
	public void Dispose()
	{
		var errors = EngineHost.Errors.ToList();
		EngineHost.Reset();
		served?.Dispose();
		Directory.Delete(DataDir, true);
		Assert.Empty(errors);
	}

	/// <summary>A copy of the server files (under the data folder, so it goes with it), edited, serving the game from now on.</summary>
	protected StaticServer Serve(Action<string> edit = null)
	{
		string root = Path.Combine(DataDir, "server-copy");
		string from = Path.Combine(AppContext.BaseDirectory, "server");
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(root, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		edit?.Invoke(root);
		served = StartServer(root);
		EngineHost.ServerUrl = served.Url;
		return served;
	}

	static StaticServer StartServer(string root)
	{
		var server = new StaticServer(root);
		server.Start();
		return server;
	}

	protected static string SettingsFile(string root) => Path.Combine(root, "config.example/game/config/prod/setting_102_g.json");

	protected static void Edit(string file, string from, string to)
	{
		string text = File.ReadAllText(file);
		Assert.Contains(from, text);
		File.WriteAllText(file, text.Replace(from, to));
	}

	protected static Game Game => Game._instance;

	/// <summary>Starts from the Loading scene, with a save file when given, and runs until the title shows.</summary>
	protected static void Boot(SaveData save = null)
	{
		if (save != null) SaveDataManager.SaveEncryptData(save);
		SceneManager.LoadScene("Loading");
		RunUntil(() => Game != null && Game.myGameStatus == ConstentRes.UI_STATUS_TITLE, 10);
		Wait(1);
	}

	/// <summary>Boots with the tutorial played (or the given save) and starts a run; returns when play takes input.</summary>
	protected static void StartRun(SaveData save = null)
	{
		Boot(save ?? new SaveData { myTutorial = true });
		Click("BtnGameStart");
		RunUntil(() => Game.myGameStatus == ConstentRes.UI_STATUS_GAME && !UIManager.getInstance().isBGON(), 3);
	}

	protected static void RunUntil(Func<bool> done, float maxSeconds)
	{
		for (int i = 0; i < maxSeconds / EngineHost.FrameStep && !done(); i++) EngineHost.Step();
		Assert.True(done(), "timed out");
	}

	protected static void Wait(float seconds) => EngineHost.RunSeconds(seconds);

	/// <summary>NGUI's click: OnClick to the active object found by name or "Parent/Child", then a frame.</summary>
	protected static void Click(string name)
	{
		GameObject target = GameObject.Find(name);
		Assert.True(target != null, name + " not found");
		target.SendMessage("OnClick");
		EngineHost.Step();
	}

	protected static void Key(KeyCode key)
	{
		EngineHost.PressKey(key);
		EngineHost.Step();
	}

	protected static bool Printed(string line) => EngineHost.Records.Any(r => r.StartsWith(line));
}
