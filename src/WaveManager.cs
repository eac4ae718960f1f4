/*
 * Runs a mission's wave sequence. Awake sets fog from the mission number and works out a static
 * count. Start reads the GoBackLoop setting and starts the StartWave coroutine. Each StartWave run
 * moves forward or back one wave, waits for the PointWalker and checkpoint flags to clear, sets
 * that wave's spawner counts for the current game state, then releases the spawners. The wave
 * position is kept in waveNumber and waveCount, which move together, while reverse, goback and
 * lastpoint decide between ending the mission and walking the route back.
 */
using UnityEngine;

public class WaveManager : MonoBehaviour {
	private GameObject NPCTYPES;

	/// <summary>
	/// Set again on every Awake by the mission-based loop there, so it holds the value for the
	/// current mission.
	/// </summary>
	[HideInInspector]public static int newNPCtotal = 0;
	/// <summary>
	/// Zero-based index into waves of the wave whose spawners StartWave last released.
	/// </summary>
	public static int currentway = 0;

	/// <summary>
	/// Moves in step with waveNumber; StartWave compares it with totalWaves to detect the end of
	/// the route.
	/// </summary>
	private int waveCount = 0;

	private GameSettings gamesettingscomponent;

	[Tooltip("Novi Npc na svakoj misiji")]
	public static int newNPC = 3;

	// Time before wave begins.
	[Tooltip("Time before wave begins.")]
	public float warmupTime = 30f;

	/// <summary>
	/// Overwritten with Time.time when a later wave, or one flagged lastWave, begins.
	/// </summary>
	private float startTime = -512;

	// Number of waves
	public int totalWaves = 5;
	private int loops = 1;

	// This list contains information for NPC wave
	// spawning. The array sizes and order correspond
	// with the Npc Spawners list. The Waves list can
	// be expanded to add new waves of varying combinations
	// of NPCs and parameters.
	[Tooltip("This list contains information for NPC wave spawning. The array sizes and order correspond " +
             "with the Npc Spawners list. The Waves list can be expanded to add new waves of varying combinations " +
             "of NPCs and parameters.")]
	public MultiDimensionalInt[] waves;
	public bool huntplayer = false;

	// Wave countdown
	private float countDown = 0;

	// Trackers for how many NPCs left to spawn in wave,
	// and the number of enemies killed so far
	[HideInInspector]public int NpcsToSpawn = 0;
	/// <summary>
	/// Reset to zero at the start of every StartWave run.
	/// </summary>
	[HideInInspector]public int killedNpcs = 0;
	[HideInInspector]public int waveNumber = 0;

	// Increment State
	public float incrementHealth = 10f;

	/// <summary>
	/// Read in Start; when it is 0, reaching the final wave ends the mission, and when it is 1, the
	/// route is walked back and the mission ends at wave 1.
	/// </summary>
	public  int GoBackLoop = 0;
	/// <summary>
	/// Static and read in Start to size completeStep, so it must be set before this component's
	/// Start runs.
	/// </summary>
	public static  int waySize = 0;
	private float pause = 0f;
	/// <summary>
	/// True while waves count down instead of up; it is cleared once waveNumber gets back to 0 or
	/// 1.
	/// </summary>
	private bool reverse = false;
	private bool goback = false;
	/// <summary>
	/// Set when the reverse walk reaches the first wave, so the next time waveCount equals
	/// totalWaves the mission completes instead of reversing again.
	/// </summary>
	private bool lastpoint = false;
	/// <summary>
	/// Set when waveNumber already equals totalWaves while waveCount is still below it; it is
	/// cleared the next time the start time is recorded.
	/// </summary>
	public bool lastWave = false;
	public int currentStep = 0;
	public int completeStep = 0;
	public bool introduceQueen = false;

	/// <summary>
	/// The waypoint root must exist under the name WayPoints, or the Find result is null and
	/// AddComponent fails.
	/// </summary>
	void Awake(){
		GameObject wayobj = GameObject.Find("WayPoints");
		wayobj.AddComponent<WaypointGroup>();

		// Fog is switched on, and the SkyDOM object destroyed, once the mission index reaches
		// twice the number of levels; for example, with 10 levels that is mission 20 and up.
		int ww = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>().SviLeveli.Length; 
		if(GamePrefs.currentMission >= ww*2){
			RenderSettings.fog = true;
			Destroy(GameObject.Find("SkyDOM"));
		}else{
			RenderSettings.fog = false;
		}

		newNPCtotal = 0;
		int a = 0;
		int newmis = 0;

		newNPCtotal = 1;

		int xx = 3;
		int Loops = 0;

		// Starts at 1 and goes up after the third mission, then after every four more:
		// currentMission 3 gives 2, 7 gives 3 and 11 gives 4.
		for(a = 0; a < GamePrefs.currentMission; a++){
			xx--;

			if(xx <= 0)
			{
				newNPCtotal++;
				xx = 4;
			}
		}

	}

	void Start () {	
		// The key is looked up in entry 0, but the value is read from the current mission's entry
		// and parsed as an int.
		if (GameSettings.data[0].ContainsKey("GoBackLoop")){
			string data = GameSettings.data[GamePrefs.currentMission]["GoBackLoop"].ToString();
			GoBackLoop = int.Parse(data);
		}else{
			GoBackLoop = 0;
		}

		currentStep = 0;
		// For example, waySize 4 gives completeStep 10.
		completeStep = (waySize*3)-2;
		goback = false;
		StartCoroutine(StartWave());
	}

	/// <summary>
	/// Multiplies the per-spawner count from GameSettings by the number of spawners across all
	/// waves and doubles it; with 2 waves of 3 spawners and a count of 4, it returns "48".
	/// </summary>
	public string CalcNpcs(){
		gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
		 

		int bs = gamesettingscomponent.npcCountsPSP(GamePrefs.currentMission);
		int bss = gamesettingscomponent.npclevelspawnCount(GamePrefs.currentMission);

		int totalcoutnpc = 0;
		for(int a=0; a<waves.Length; a++){
			for(int i=0; i<waves[a].NpcSpawners.Count; i++){
				totalcoutnpc += bs;
			}
		}

		Debug.Log("TestCount"+totalcoutnpc);

		return (2*totalcoutnpc).ToString();
	}

	/// <summary>
	/// Sums the per-spawner counts set in the inspector and only logs the total.
	/// </summary>
	public void CalcTotalNpcs(){
		int totalcoutnpc = 0;
		for(int a=0; a<waves.Length; a++){
			for(int i=0; i<waves[a].NpcSpawners.Count; i++){
				totalcoutnpc += waves[a].NpcCounts[i];
			}
		}
		Debug.Log("TestCount"+totalcoutnpc);
	}


	// Manage rounds/waves
	public System.Collections.IEnumerator StartWave () {
		yield return new WaitForSeconds (0.5f);
		// The checkpoint flag is raised only for mobile joystick controls in a standard mission;
		// further down, the coroutine waits until it is cleared.
		if (GameSettings._GameControlls == GameSettings.GameControlls.joystickMobile & GamePrefs._gameState == GamePrefs.GameState.StandardMission) {
			checkpoint.check = true;
		} else {
			checkpoint.check = false;
		}
		yield return new WaitForSeconds (0.5f);

		if (pause == 0) {
			pause = 1f;
		}

		// Set wave countdown to time between waves
		totalWaves = PointWalker.waySize;

		countDown = 0.5f;

		// Reset number of enemies killed
		killedNpcs = 0;
		NpcsToSpawn = 0;

		if (waveCount < totalWaves && waveNumber == totalWaves) {
			lastWave = true;
		}

		// On the final wave, the mission ends unless GoBackLoop asks for a return walk that has
		// not yet reached the start. In that case the counters step back one, PointWalker is told
		// to move, and this run stops, so a later StartWave call handles the way back.
		if (waveCount == totalWaves) {
			if(lastpoint || GoBackLoop == 0){
				HUDControl.missionComplete = true;
				HUDControl.UPDT = true;
				yield return new WaitForSeconds(5.5f);
				yield break;
			}else{
				if(!goback){
				    HUDControl.missionComplete = true;
				    HUDControl.UPDT = true;
					reverse = true;
					waveCount--;
					waveNumber--;
					PointWalker.startMoving = true;
				    yield return new WaitForSeconds(1f);
					yield break;
				}else{
					reverse = true;
				}
			}
		}

		// On the way back, arriving at wave 1 with GoBackLoop 1 completes the mission.
		if(waveNumber==1 & reverse && GoBackLoop == 1){
			HUDControl.missionComplete = true;
			HUDControl.UPDT = true;
			yield return new WaitForSeconds(5.5f);
			yield break;
		}

		// Every wave after the first gets an extra 2.5 second delay before the danger HUD flag is
		// raised.
		if (waveCount > 0) {
			Debug.Log ("//start again from first wave if last wave was completed");
			yield return new WaitForSeconds(2.5f);
			HUDControl.danger = true;
			HUDControl.UPDT = true;
		}

		if (waveNumber > 1 || lastWave) {
			startTime = Time.time; //displayed
			if (lastWave) {
				lastWave = false;
			}
		}

		// Getting back to wave 0 or 1 while reversing marks the start point as reached and turns
		// the direction forward again.
		if(waveNumber == 0){
			if(reverse){
				lastpoint = true;
			}
			reverse = false;
			PointWalker.balance = true;
		}

		if(waveNumber == 1){
			if(reverse){
				lastpoint = true;
			}
			reverse = false;
		}else if(waveNumber > totalWaves){
			reverse = true;
		}


		// For example, with totalWaves 3 and GoBackLoop 1, the waves run 1, 2, 3; the end branch
		// then steps back to 2, and later runs count down to 1, where the check above completes
		// the mission.
		if(!reverse){
			waveCount++;
			waveNumber++;
		}else{
			waveCount--;
			waveNumber--;
		}

		if (pause == 0){
			pause = 2f;
		}

		currentStep ++;

		if(GamePrefs._gameState != GamePrefs.GameState.TestWeapon){
			// Spawning waits while the player is still travelling to the point, polling every 0.1
			// seconds; TestWeapon skips the wait and clears the flag.
			while (PointWalker.startMoving) {
				yield return new WaitForSeconds(0.1f);
			}
		}else{
			PointWalker.startMoving = false;
		}

		
		int realMission = 0;
		// Held here, polling once a second, for as long as the checkpoint flag set above stays
		// raised.
		while (checkpoint.check) {
			yield return new WaitForSeconds(1f);
		}
		switch (GamePrefs._gameState) {
		case GamePrefs.GameState.StandardMission:
			realMission = GamePrefs.currentMission;
			Debug.LogWarning("OVO JEDNOM");


			// Only waves 1 to 4 have a PlayerPoint entry. The string holds a count and load pair
			// for each spawner, in order, followed by one final pair for level spawners.
			string TempPoint = "";
			if(waveNumber == 1){TempPoint = GameSettings.data[realMission]["PlayerPoint1"].ToString();}
			if(waveNumber == 2){TempPoint = GameSettings.data[realMission]["PlayerPoint2"].ToString();}
			if(waveNumber == 3){TempPoint = GameSettings.data[realMission]["PlayerPoint3"].ToString();}
			if(waveNumber == 4){TempPoint = GameSettings.data[realMission]["PlayerPoint4"].ToString();}

		
			string[] exspawners = TempPoint.Split(' ');
		 
			int npcLoadsPSP = 0;
			int npcCountsPSP = 0;

			int npcLevelSpawner = 0;
			int npcLevelSpawnerLoads = 0;

			// Example: "3 2 4 2 6 3" with two spawners, where only the second has a nonzero
			// SpawnerLevel. Spawner 0 gets 3 to spawn with 2 active at most; spawner 1 takes the
			// last pair and gets 6 with 3 active.
			for (int i = 0; i < waves[waveNumber-1].NpcSpawners.Count; i++) {

				if(i == 0){
					npcCountsPSP = int.Parse(exspawners[0]);
					npcLoadsPSP = int.Parse(exspawners[1]);
				}
				if(i == 1){
					npcCountsPSP = int.Parse(exspawners[2]);
					npcLoadsPSP = int.Parse(exspawners[3]);
				}
				if(i == 2){
					npcCountsPSP = int.Parse(exspawners[4]);
					npcLoadsPSP = int.Parse(exspawners[5]);
				}
				if(i == 3){
					npcCountsPSP = int.Parse(exspawners[6]);
					npcLoadsPSP = int.Parse(exspawners[7]);
				}

				npcLevelSpawner = int.Parse(exspawners[exspawners.Length-2]);
				npcLevelSpawnerLoads = int.Parse(exspawners[exspawners.Length-1]);

				waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = npcCountsPSP;
				waves[waveNumber-1].NpcLoads[i] = npcLoadsPSP;

				if(waves[waveNumber-1].SpawnerLevel.Length > 0 && waves[waveNumber-1].SpawnerLevel[i] != 0){
					waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = npcLevelSpawner;
					waves[waveNumber-1].NpcLoads[i] = npcLevelSpawnerLoads;
				}
				waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = waves[waveNumber-1].NpcLoads[i];
				// Spawners are staggered by 0.25 seconds each and left paused; the loop after the
				// switch unpauses them.
				waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0.25f*i;	
				NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;




				waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
				waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
				waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = false;

			}

			break;
		
		case GamePrefs.GameState.SniperMission:
			
			
			for (int i = 0; i < waves[waveNumber-1].NpcSpawners.Count; i++) {
				// With a droneMissionControl and some kills, the kill count is split evenly across
				// spawners and the remainder goes to the last one. With 7 kills and 3 spawners,
				// the spawners get 2, 2 and 3. Once the running total reaches the kill count, any
				// later spawners get zero.
				if(GetComponent<droneMissionControl>() != null){
					if(GetComponent<droneMissionControl>().killedZombies>0){

						int newint =  GetComponent<droneMissionControl>().killedZombies/waves[waveNumber-1].NpcSpawners.Count;
						int ostatak = GetComponent<droneMissionControl>().killedZombies - (newint*waves[waveNumber-1].NpcSpawners.Count);
						if(ostatak < 0){ostatak = 0;}
						
						
						
						if(NpcsToSpawn < GetComponent<droneMissionControl>().killedZombies){
							if(i+1 == waves[waveNumber-1].NpcSpawners.Count){
								newint += ostatak;
							}


							waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = newint;
							waves[waveNumber-1].NpcLoads[i] = newint;

							waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = GetComponent<droneMissionControl>().killedZombies;
							waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0.25f*i;
							
							
							NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;
							
							
							
							waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
							waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
							waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = false;
						}else{
							Debug.LogError("NOT");
							waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = 0 ;
							waves[waveNumber-1].NpcLoads[i] = 0;
							waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = 0;
							waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0.25f*i;
							
							
							NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;
							
							
							
							waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
							waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
							waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = false;
						}
					}else{
						// With no kills yet, each spawner gets currentMission + 1.
						int zomperspawnpoint = GamePrefs.currentMission+1;
						
						waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = zomperspawnpoint;
						waves[waveNumber-1].NpcLoads[i] = zomperspawnpoint;
						waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = waves[waveNumber-1].NpcLoads[i];
						waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0.25f*i;
						NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;
						
						waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
						waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
						waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = false;
					}	

				} else {

					// Without a droneMissionControl, each spawner gets a fixed 5.
					waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = 5;
					waves[waveNumber-1].NpcLoads[i] = 5;
					waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = waves[waveNumber-1].NpcLoads[i];
					waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0.25f*i;
					NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;
					
					
					
					waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
					waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
					waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = false;
				}
			}


			break;

		case GamePrefs.GameState.world4:
			realMission = GamePrefs.currentMission+1;
			
			for (int i = 0; i < waves[waveNumber-1].NpcSpawners.Count; i++) {
				if(GetComponent<droneMissionControl>() != null){
					// Same split as in the sniper case, but only after more than one kill.
					// Otherwise each spawner gets 5; without the component it gets currentMission
					// + 2 with 5 active at most.
					if(GetComponent<droneMissionControl>().killedZombies>1){
						int newint =  GetComponent<droneMissionControl>().killedZombies/waves[waveNumber-1].NpcSpawners.Count;
						int ostatak = GetComponent<droneMissionControl>().killedZombies - (newint*waves[waveNumber-1].NpcSpawners.Count);
						if(ostatak < 0){ostatak = 0;}
						
						
						
						if(NpcsToSpawn < GetComponent<droneMissionControl>().killedZombies){
							if(i+1 == waves[waveNumber-1].NpcSpawners.Count){
								newint += ostatak;
							}
							
							
							waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = newint;
							waves[waveNumber-1].NpcLoads[i] = newint;
							
							waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = GetComponent<droneMissionControl>().killedZombies;
							waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0.25f*i;
							
							
							NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;
							
							
							
							waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
							waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
							waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = false;
						}else{
							Debug.LogError("NOT");
							waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = 0 ;
							waves[waveNumber-1].NpcLoads[i] = 0;
							waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = 0;
							waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0.25f*i;
							
							
							NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;
							
							
							
							waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
							waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
							waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = false;
						}
					}else{
						int zomperspawnpoint = GamePrefs.currentMission+2;
						
						waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = 5;
						waves[waveNumber-1].NpcLoads[i] = 5;
						waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = waves[waveNumber-1].NpcLoads[i];
						waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0.25f*i;
						NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;
						
						waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
						waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
						waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = false;
					}	
				}else{
					
					int zomperspawnpoint = GamePrefs.currentMission+2;
						
						waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = zomperspawnpoint;
						waves[waveNumber-1].NpcLoads[i] = zomperspawnpoint;
						waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = 5;
						waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0.25f*i;
						NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;
						
						waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
						waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
						waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = false;
				}
			}
			break;

		case GamePrefs.GameState.TestWeapon:
			realMission = GamePrefs.currentMission;
			
			for (int i = 0; i < waves[waveNumber-1].NpcSpawners.Count; i++) {

				// Weapon testing gives each spawner 25 with 5 active at most, no stagger and
				// unlimited spawning.
				waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn = 25;
				waves[waveNumber-1].NpcLoads[i] = 5;
				waves[waveNumber-1].NpcSpawners[i].maxActiveNpcs = waves[waveNumber-1].NpcLoads[i];
				waves[waveNumber-1].NpcSpawners[i].spawnDelay = 0f;
				NpcsToSpawn += waves[waveNumber-1].NpcSpawners[i].NpcsToSpawn;
							
				waves[waveNumber-1].NpcSpawners[i].pauseSpawning = true;
				waves[waveNumber-1].NpcSpawners[i].spawnedNpcAmt = 0;
				waves[waveNumber-1].NpcSpawners[i].unlimitedSpawning = true;

			}
			break;
		}
		currentway = waveNumber-1;
		// The waits add up: spawner 0 starts at once, and spawners 1, 2 and 3 start 0.25, 0.75 and
		// 1.5 seconds later.
		for (int i = 0; i < waves[waveNumber-1].NpcSpawners.Count; i++) {
			yield return new WaitForSeconds(0.25f*i);
			waves[waveNumber-1].NpcSpawners[i].pauseSpawning = false;
		}
		HUDControl.startInstantiate = false;
		// Saves the wave just started under lastspawnpoint in PlayerPrefs.
		PlayerPrefs.SetInt("lastspawnpoint",waveNumber);
	}

}
