/// <summary>
/// State shared across the game's scripts and scenes. reset() puts the race's counters and flags back
/// to their start values and keeps soundsEnabled and PonyId.
/// </summary>
public class StaticVariables {
	public static bool soundsEnabled = true;
	public static int PonyId;
	public static int MaxLevels = 5;
	public static int CoinCounter;
	public static bool StartGame;
	public static int LapCounter;
	public static int WaypointReset;
	public static int currentWaypoint;
	// Nothing sets it otherwise, and LapDetection counts a lap only while it is set.
	public static bool WrongWay = true;
	public static bool NoTranslation;
	public static bool HurdleComes;

	public static void reset()
	{
		CoinCounter = 0;
		StartGame = false;
		LapCounter = 0;
		WaypointReset = 0;
		currentWaypoint = 0;
		WrongWay = true;
		NoTranslation = false;
		HurdleComes = false;
	}
}
