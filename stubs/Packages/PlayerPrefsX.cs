// Stand-in for the PlayerPrefsX package: bools and int/bool arrays kept in PlayerPrefs (arrays as comma-separated ints).
using System;
using UnityEngine;

public static class PlayerPrefsX {
	public static void SetBool (string name, bool value) {
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static bool GetBool (string name) {
		return PlayerPrefs.GetInt(name, 0) == 1;
	}

	public static bool GetBool (string name, bool defaultValue) {
		return PlayerPrefs.HasKey(name) ? GetBool(name) : defaultValue;
	}

	public static void SetIntArray (string key, int[] intArray) {
		PlayerPrefs.SetString(key, string.Join(",", intArray));
	}

	// A missing key reads as an empty array.
	public static int[] GetIntArray (string key) {
		string stored = PlayerPrefs.GetString(key, "");
		return stored == "" ? new int[0] : Array.ConvertAll(stored.Split(','), int.Parse);
	}

	public static void SetBoolArray (string key, bool[] boolArray) {
		SetIntArray(key, Array.ConvertAll(boolArray, b => b ? 1 : 0));
	}

	public static bool[] GetBoolArray (string key) {
		return Array.ConvertAll(GetIntArray(key), i => i == 1);
	}
}
