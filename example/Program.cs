// The start: does the engine's part. Registers the scenes, loads "_MasterLevel", runs frames, then
// taps the buttons named on the command line in order, as a player would, with frames run between
// taps ("wait:N" runs N more seconds, "hit:N" deals N damage to the player, "back" presses the
// phone's back key). The engine's log is echoed as it goes.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
	static int Main(string[] args)
	{
		EngineHost.EchoLog = true;
		GameScenes.Register();
		SceneManager.LoadScene("_MasterLevel");
		EngineHost.RunSeconds(3f);
		foreach (string arg in args)
		{
			if (EngineHost.QuitRequested) break;
			float seconds, damage;
			if (arg.StartsWith("wait:") && float.TryParse(arg.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				Console.WriteLine("> wait " + seconds + " s");
				EngineHost.RunSeconds(seconds);
				continue;
			}
			// "hit:N": N damage to the player, as an enemy's attack delivers it.
			if (arg.StartsWith("hit:") && float.TryParse(arg.Substring(4), NumberStyles.Float, CultureInfo.InvariantCulture, out damage))
			{
				FPSPlayer player = Object.FindObjectOfType<FPSPlayer>();
				Console.WriteLine(player == null ? "> no player to hit (skipped)" : "> hit " + damage);
				if (player != null)
				{
					try { player.ApplyDamage(damage); }
					catch (Exception e) { Debug.LogException(e); }
				}
				EngineHost.RunSeconds(2f);
				continue;
			}
			// "back": the phone's back key, pressed and released as the phone delivers it.
			if (arg == "back")
			{
				Console.WriteLine("> back");
				EngineHost.PressKey(KeyCode.Escape);
				EngineHost.RunSeconds(2f);
				continue;
			}
			Console.WriteLine(GameScenes.Press(arg) ? "> pressed " + arg : "> no active, interactable button named " + arg + " (skipped)");
			EngineHost.RunSeconds(2f);
		}
		// The run ending is the player closing the game: the engine writes PlayerPrefs out then.
		if (!EngineHost.QuitRequested) PlayerPrefs.Save();
		// What the screen holds at the end: the widgets a player could tap and the texts shown.
		Console.WriteLine("> buttons: " + string.Join(", ", Object.FindObjectsOfType<Selectable>().Where(s => (s is Button || s is Toggle) && s.IsInteractable()).Select(s => s.name)));
		Console.WriteLine("> texts: " + string.Join(" | ", Object.FindObjectsOfType<Text>().Where(t => t.text != "").Select(t => t.name + ": " + t.text)));
		int exceptions = EngineHost.Log.FindAll(l => l.StartsWith("Exception:")).Count;
		Console.WriteLine("> done: " + EngineHost.Log.Count + " log lines, " + exceptions + " exceptions"
			+ (EngineHost.QuitRequested ? ", the game quit" : ""));
		return 0;
	}
}
