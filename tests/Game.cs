using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in and the game keep their state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the game as a new process would: engine cleared, the game's statics at their
/// initial values, the start's scenes registered, _MasterLevel loaded.</summary>
static class Game
{
	public static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".txt");
	static readonly List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();

	static Game()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS_PATH", PrefsPath);
		foreach (Type t in typeof(GamePrefs).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsLiteral)
						initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
	}

	/// <summary>A new launch; wipeSave starts from an empty save (a first launch).</summary>
	public static void Launch(bool wipeSave = false, string scene = "_MasterLevel")
	{
		if (wipeSave) File.Delete(PrefsPath);
		foreach (var p in initial)
			p.Key.SetValue(null, p.Value is Array a ? a.Clone() : p.Value);
		Time.timeScale = 1;
		EngineHost.Reset();
		GameScenes.Register();
		SceneManager.LoadScene(scene);
		EngineHost.RunFrames(10);
	}

	/// <summary>Fails with the first "Exception:" line of the engine's log, if there is one.</summary>
	public static void NoExceptions()
	{
		Assert.Null(EngineHost.Log.Find(l => l.StartsWith("Exception:")));
	}
}
