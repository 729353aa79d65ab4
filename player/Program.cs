// The console player: does the Unity player's part. Starts the server stand-in, loads the first scene,
// runs frames of EngineHost.FrameStep and turns typed commands (one a line on stdin) into input for the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program {
	const string Usage = "commands: wait SECONDS | key KEYCODE | tap X Y | click OBJECT | slide OBJECT VALUE | select OBJECT ITEM"
		+ " | app pause|resume | link URL | status | quit";

	static int Main(string[] args) {
		// Invariant culture makes number parsing and printing the same on every machine, so "wait
		// 0.5" and the status line's "0.0" never turn into "0,5".
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		int seed = 0;
		bool verbose = false;
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "climber");
		string server = Path.Combine(AppContext.BaseDirectory, "server");
		for (int i = 0; i < args.Length; i++) {
			// A flag given last has no value; the guarded cases below then fall through to the
			// usage error.
			string value = i + 1 < args.Length ? args[i + 1] : null;
			switch (args[i]) {
				// A seed that does not parse gives the usage error rather than running with a
				// default seed.
				case "--seed" when value != null && int.TryParse(value, out seed): i++; break;
				case "--data" when value != null: data = value; i++; break;
				case "--server" when value != null: server = value; i++; break;
				case "--verbose": verbose = true; break;
				default:
					Console.Error.WriteLine("usage: dotnet run --project player -- [--seed N] [--data DIR] [--server DIR] [--verbose]");
					return 2;
			}
		}
		if (!Directory.Exists(server)) {
			Console.Error.WriteLine("server folder not found: " + server);
			return 2;
		}
		Directory.CreateDirectory(data);

		// Disposed when Main returns, on every path below.
		using var staticServer = new StaticServer(server);
		staticServer.Start();
		GameScenes.Register();
		EngineHost.Reset(seed);
		EngineHost.ServerUrl = staticServer.Url;
		EngineHost.DataPath = Path.GetFullPath(data);
		EngineHost.Output = Console.WriteLine;
		EngineHost.DebugOutput = verbose ? Console.WriteLine : null;
		Console.WriteLine($"[player] server {staticServer.Url} serving {Path.GetFullPath(server)}; data {EngineHost.DataPath}; seed {seed}");

		// Must be set before the first Report, which empties the server's request queue.
		contentServer = staticServer;
		SceneManager.LoadScene("Loading");
		Report(Run(() => EngineHost.Step()), verbose);

		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// Echoing piped commands keeps each command next to its output in a transcript.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			// Only records added by this command are searched for "[quit]", so one from an earlier
			// command never ends the loop twice.
			int recordsBefore = EngineHost.Records.Count;
			// At most two parts, so the arguments stay whole: "select List Item Two" gives
			// "select" and "List Item Two". The line is non-empty here, so parts[0] exists.
			string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string command = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
			if (command == "quit" || command == "exit") break;
			string problem = Execute(command, rest);
			// Bad input prints the usage text without a status line, since no frame ran.
			if (problem == Usage) { Console.WriteLine(Usage); continue; }
			Report(problem, verbose);
			if (EngineHost.Records.Skip(recordsBefore).Contains("[quit]")) {
				Console.WriteLine("[player] the game quit");
				break;
			}
		}
		return 0;
	}

	// Runs one command; returns null, a problem to report, or Usage for an unknown command or bad arguments.
	static string Execute(string command, string rest) {
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (command) {
			case "wait":
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0) return Usage;
				return Run(() => EngineHost.RunSeconds(seconds));
			case "key":
				// Enum.TryParse also accepts any number, even one that is no defined KeyCode, so
				// numeric input is refused.
				if (!Enum.TryParse(rest, true, out KeyCode key) || int.TryParse(rest, out _)) return "unknown key code: " + rest;
				return Run(() => { EngineHost.PressKey(key); EngineHost.Step(); });
			case "tap":
				if (words.Length != 2 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
					|| !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) return Usage;
				return Run(() => { EngineHost.Tap(new Vector3(x, y, 0)); EngineHost.Step(); });
			case "click": {
				if (words.Length == 0) return Usage;
				string problem = Find(rest, out GameObject go);
				if (problem != null) return problem;
				Collider collider = go.GetComponent<Collider>();
				Collider2D collider2D = go.GetComponent<Collider2D>();
				// Only an existing but disabled collider blocks the click; an object without a
				// collider is still clicked.
				if ((collider != null && !collider.enabled) || (collider2D != null && !collider2D.enabled))
					return PathOf(go) + " is disabled (its collider is off)";
				return Run(() => { go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); EngineHost.Step(); });
			}
			case "slide": {
				// The value follows the last space, so object names may hold spaces: "slide Volume
				// Bar 0.5" gives "Volume Bar" and 0.5.
				int cut = rest.LastIndexOf(' ');
				if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) return Usage;
				string problem = Find(rest.Substring(0, cut).Trim(), out GameObject go);
				if (problem != null) return problem;
				UISlider slider = go.GetComponent<UISlider>();
				if (slider == null) return PathOf(go) + " has no UISlider";
				return Run(() => { slider.value = value; EngineHost.Step(); });
			}
			case "select": {
				if (words.Length < 2) return Usage;
				// Here the object name is the first word and cannot hold spaces; the item is
				// everything after it. rest is trimmed, so it starts with words[0].
				string problem = Find(words[0], out GameObject go);
				if (problem != null) return problem;
				UIPopupList list = go.GetComponent<UIPopupList>();
				if (list == null) return PathOf(go) + " has no UIPopupList";
				string item = rest.Substring(words[0].Length).Trim();
				return Run(() => { list.Set(item, true); EngineHost.Step(); });
			}
			case "app":
				if (rest != "pause" && rest != "resume") return Usage;
				return Run(() => { EngineHost.SendApplicationPause(rest == "pause"); EngineHost.Step(); });
			case "link":
				if (words.Length != 1) return Usage;
				return Run(() => { Firebase.DynamicLinks.DynamicLinks.Receive(rest); EngineHost.Step(); });
			case "status":
				return null;
			default:
				return Usage;
		}
	}

	static int errorsShown;
	static StaticServer contentServer;

	// Prints the command's problem, the script exceptions the engine caught meanwhile (Unity's console would show them;
	// the game turns Debug logging off), then the status line.
	static void Report(string problem, bool verbose) {
		if (problem != null) Console.WriteLine("[player] " + problem);
		while (contentServer.Requests.TryDequeue(out string request)) Console.WriteLine("[server] " + request);
		// errorsShown lasts across reports, so each caught exception is printed once.
		for (; errorsShown < EngineHost.Errors.Count; errorsShown++) {
			Exception e = EngineHost.Errors[errorsShown];
			string[] lines = e.ToString().Split('\n');
			// Without --verbose, only the first two lines are printed: the message and the top
			// stack line.
			Console.WriteLine("[error] " + (verbose ? e.ToString() : lines[0].Trim() + (lines.Length > 1 ? " " + lines[1].Trim() : "")));
		}
		Console.WriteLine(Status());
	}

	// A script exception that escapes the engine is reported, and the player goes on.
	static string Run(Action action) {
		try {
			action();
			return null;
		} catch (Exception e) {
			return "error: " + e;
		}
	}

	// The one active GameObject named `name`, or whose path ends with `name` ("Parent/Child").
	static string Find(string name, out GameObject found) {
		found = null;
		List<GameObject> matches = ActiveObjects()
			.Where(go => go.name == name || (name.Contains('/') && ("/" + PathOf(go)).EndsWith("/" + name, StringComparison.Ordinal)))
			.ToList();
		if (matches.Count == 0) return "not found (no active object): " + name;
		if (matches.Count > 1) return $"ambiguous: {matches.Count} active objects match {name}: " + string.Join(", ", matches.Select(PathOf));
		found = matches[0];
		return null;
	}

	// Every live active GameObject, in creation order.
	static IEnumerable<GameObject> ActiveObjects() {
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject);
	}

	static string PathOf(GameObject go) {
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	static string Status() {
		Game game = Game._instance;
		bool hasGame = game != null;
		Chararacter chararacter = Chararacter.getInstance();
		string side = "-", level = "-";
		if (chararacter != null) {
			level = chararacter.getMyLevel().ToString();
			side = chararacter.getMyDir() < 0 ? "L" : chararacter.getMyDir() > 0 ? "R" : "-";
		}
		string status = !hasGame ? "-"
			: game.myGameStatus == ConstentRes.UI_STATUS_TITLE ? "TITLE"
			: game.myGameStatus == ConstentRes.UI_STATUS_GAMEOVER ? "GAMEOVER"
			: game.myGameStatus == ConstentRes.UI_STATUS_OPTION ? "OPTION"
			: game.myGameStatus == ConstentRes.UI_STATUS_GAME ? "GAME" : game.myGameStatus.ToString();
		string scene = SceneManager.GetActiveScene().path;
		return $"[status] scene={(string.IsNullOrEmpty(scene) ? "-" : scene)} status={status} level={level} side={side}"
			+ $" highest={(hasGame ? game.myHighestLevel.ToString() : "-")} coins={(hasGame ? game.myCoin.ToString() : "-")}"
			+ $" countdown={(hasGame ? Math.Max(0f, game.myGameStartCount).ToString("0.0") : "-")} pause={(hasGame ? (game.myIsPause ? "yes" : "no") : "-")}"
			+ $" tutorial={(hasGame ? (game.myIsTutorialMode ? game.myTutorialStep.ToString() : "off") : "-")}"
			+ $" next={Next(chararacter)} popups={OpenPopups()}";
	}

	// What stands on each side of the level above the character: ok, stone, flower or - (no platform).
	static string Next(Chararacter chararacter) {
		StageManager stage = StageManager.getInstance();
		// The top level has nothing above it.
		if (chararacter == null || stage == null || chararacter.getMyLevel() + 1 > stage.getNumLevel()) return "-";
		string Side(int dir) {
			int s = stage.getBlockStatus(chararacter.getMyLevel() + 1, dir);
			return s == ConstentRes.STATUS_SAFE ? "ok" : s == ConstentRes.STATUS_RETURN ? "stone" : s == ConstentRes.STATUS_DIE ? "flower" : "-";
		}
		return Side(-1) + "|" + Side(1);
	}

	static string OpenPopups() {
		var names = new List<string>();
		names.AddRange(Showing<UIPopUp>(p => p.myIsShowing));
		names.AddRange(Showing<UIPopUpExit>(p => p.myIsShowing));
		names.AddRange(Showing<UISettingPopUp>(p => p.myIsShowing));
		names.AddRange(Showing<UIUpgradePopUp>(p => p.myIsShowing));
		// These two have no showing flag, so any instance found counts as open.
		names.AddRange(Showing<UIGameOver>(p => true));
		names.AddRange(Showing<InGameWebView>(p => true));
		// Distinct, since several open popups can share a GameObject name.
		return names.Count == 0 ? "-" : string.Join(",", names.Distinct());
	}

	static IEnumerable<string> Showing<T>(Func<T, bool> isShowing) where T : Component {
		return UnityEngine.Object.FindObjectsOfType<T>().Where(isShowing).Select(c => c.gameObject.name);
	}
}
