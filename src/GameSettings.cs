using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Settings and per-mission data, on "_GamePrefs" beside GamePrefs. The mission rows come from
/// missionData.csv (embedded in the assembly): one row per mission index, columns by header name.
/// </summary>
public class GameSettings : MonoBehaviour {
	public Sprite[] InventorySprites;
	public Sprite[] WeaponSprites;
	public GameObject[] AllZombies;
	public Sprite MoneySprite;
	public Sprite GoldSprite;

	public static bool inGameMusic = true;
	public static bool inGameSound = true;
	public static int graphicsQ = 0;
	public static bool isAdult = false;
	public static bool debuger = false;
	public static bool slot2Unlock = false;
	public static bool slot3Unlock = false;

	public enum GameControlls { VirtualReality, simple, joystickMobile, joystickPC }
	public static GameControlls _GameControlls;

	// Per-tech-level damage factor.
	public static float techmultiplier = 1.5f;

	public static List<Dictionary<string, object>> missionValues;
	public static List<Dictionary<string, object>> data;

	void Awake () {
		// Settings saved by the menus, read back with the same keys and defaults.
		inGameMusic = PlayerPrefsX.GetBool("s_musicIsOn", true);
		inGameSound = PlayerPrefsX.GetBool("inGameSound", true);
		graphicsQ = PlayerPrefs.GetInt("graphicsQq", 0);
		isAdult = PlayerPrefsX.GetBool("isAdult", false);
		slot2Unlock = PlayerPrefs.GetInt("Slot2") > 0;
		slot3Unlock = PlayerPrefs.GetInt("Slot3") > 0;

		data = ReadCsv("missionData.csv");
		missionValues = data;
	}

	// Header row gives the column names; a value is an int where it parses as one, else a string.
	static List<Dictionary<string, object>> ReadCsv(string resource){
		List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
		using (Stream s = typeof(GameSettings).Assembly.GetManifestResourceStream(resource))
		using (StreamReader reader = new StreamReader(s)) {
			string[] header = reader.ReadLine().Trim().Split(',');
			string line;
			while ((line = reader.ReadLine()) != null) {
				if (line.Trim().Length == 0) continue;
				string[] values = line.Trim().Split(',');
				Dictionary<string, object> row = new Dictionary<string, object>();
				for (int i = 0; i < header.Length; i++) {
					int n;
					if (int.TryParse(values[i], out n)) row[header[i]] = n;
					else row[header[i]] = values[i];
				}
				rows.Add(row);
			}
		}
		return rows;
	}

	// The bought money multiplier (1 until a multiplier pack is purchased).
	public static float MoneyMultyplier(){
		return GamePrefs.moneyMultiplyer;
	}

	public static float ZombieHitpoints(float baseHitpoints, int level){
		return baseHitpoints * Mathf.Pow(techmultiplier, level);
	}

	// Base damage 100, grown by techmultiplier per tech level.
	public float c1Stepcalc(int weapon, int level){
		return 100f * Mathf.Pow(techmultiplier, level);
	}

	public string getWname(int weapon){
		return WeaponSprites[weapon].name;
	}

	// Spawner 0's count at the mission's first waypoint ("count load ... levelCount levelLoad").
	public int npcCountsPSP(int mission){
		string[] point = data[mission]["PlayerPoint1"].ToString().Split(' ');
		return int.Parse(point[0]);
	}

	// The level spawners' count at the mission's first waypoint.
	public int npclevelspawnCount(int mission){
		string[] point = data[mission]["PlayerPoint1"].ToString().Split(' ');
		return int.Parse(point[point.Length - 2]);
	}
}
