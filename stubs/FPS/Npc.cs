// Stand-in for the first-person character package's enemy side: CharacterDamage, AI, IKcontrol, NPCSpawner and the wave row MultiDimensionalInt.
using System.Collections.Generic;
using UnityEngine;

public class CharacterDamage : MonoBehaviour {
	public float hitPoints = 100f;
	public Sprite anfas;
	[HideInInspector] public NPCSpawner spawner;
	bool headHit;
	bool dead;

	// A hit 1.5 or more above the feet is a head hit; the killing hit decides the headshot.
	public void ApplyDamage (float damage, Vector3 hitPoint, Vector3 attackerPos, Transform attacker, bool isPlayer = false, bool isExplosion = false) {
		if (dead) return;
		hitPoints -= damage;
		headHit = hitPoint.y - transform.position.y >= 1.5f;
		if (hitPoints <= 0) Die();
	}

	// Counts the kill, tells the wave that lists its spawner (the wave's last kill starts the next
	// StartWave; a spawner with unlimitedSpawning never runs out, so its kills end no wave) and
	// removes the body.
	public void Die () {
		if (dead) return;
		dead = true;
		HUDControl.zombieCount++;
		GamePrefs.enemieskilled++;
		GamePrefs.EnemiesKilledLastMission++;
		if (headHit) HUDControl.headShoot = true;
		HUDControl.UPDT = true;
		WaveManager manager = spawner ? Wave() : null;
		if (manager && !spawner.unlimitedSpawning && ++manager.killedNpcs == manager.NpcsToSpawn) manager.StartCoroutine(manager.StartWave());
		Destroy(gameObject);
	}

	WaveManager Wave () {
		foreach (WaveManager manager in FindObjectsOfType<WaveManager>())
			foreach (MultiDimensionalInt wave in manager.waves)
				if (wave.NpcSpawners.Contains(spawner)) return manager;
		return null;
	}

	// Removes the body without counting a kill.
	public void SendDieDestroy () {
		dead = true;
		Destroy(gameObject);
	}
}

public class AI : MonoBehaviour {
	public GameObject holdSomething;

	// The hit reaction is an animation only: nothing to do without rendering.
	public void getHit () {
	}
}

// Hand targets for the enemy's arm IK (posing is render-only).
public class IKcontrol : MonoBehaviour {
	public Transform leftHandObj;
	public Transform rightHandObj;
	public bool ikActive;
}

public class NPCSpawner : MonoBehaviour {
	public GameObject NPCPrefab;
	public int NpcsToSpawn = 5;
	public int maxActiveNpcs = 5;
	public int spawnedNpcAmt;
	public float spawnDelay = 1f;
	public bool pauseSpawning;
	public bool unlimitedSpawning;
	List<GameObject> alive = new List<GameObject>();
	float nextSpawn;

	// While not paused: one NPC every spawnDelay seconds, up to maxActiveNpcs alive and NpcsToSpawn
	// in all (no total limit when unlimitedSpawning).
	void Update () {
		alive.RemoveAll(npc => npc == null);
		if (pauseSpawning || alive.Count >= maxActiveNpcs || (!unlimitedSpawning && spawnedNpcAmt >= NpcsToSpawn) || Time.time < nextSpawn) return;
		nextSpawn = Time.time + spawnDelay;
		GameObject npc = Instantiate(NPCPrefab, transform.position, transform.rotation);
		npc.GetComponent<CharacterDamage>().spawner = this;
		alive.Add(npc);
		spawnedNpcAmt++;
	}
}

// One wave: its spawners with, per spawner, the NPC count, the load (alive at once) and a level flag.
[System.Serializable]
public class MultiDimensionalInt {
	public List<NPCSpawner> NpcSpawners = new List<NPCSpawner>();
	public int[] NpcCounts = new int[0];
	public int[] NpcLoads = new int[0];
	public int[] SpawnerLevel = new int[0];
}
