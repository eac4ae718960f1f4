/// <summary>
/// Values of the mission being played: missionstarted is 1 from the HUD's start until the loading
/// screen has reported it; the bullet counts give the mission's precision.
/// </summary>
public class currentMissionValues {
	public static int missionstarted = 0;
	public static int bulletsFiredLastMission = 0;
	public static int bulletsHitLastMission = 0;
}
