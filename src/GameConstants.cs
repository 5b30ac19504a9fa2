/// <summary>
/// Fixed values of the game, and the few that the game modes and pickups change as it runs.
/// </summary>
public static class GameConstants {

	/// <summary>
	/// The level that unlocks each car; car x is unlocked at LockedCars[x-1].
	/// </summary>
	public static readonly int[] LockedCars = {1,5,10,15,20,25,30,35,40};
	public const float COINS_TO_BUY_A_CAR = 300;

	public const string GAME_MODE_PLAY_LEVELS = "GAME_MODE_PLAY_LEVELS";
	public const string GAME_MODE_AGAINST_CLOCK = "GAME_MODE_AGAINST_CLOCK";
	public const string GAME_MODE_KNOCK_OUT = "GAME_MODE_KNOCK_OUT";
	public const string GAME_MODE_EASY_COINS = "GAME_MODE_EASY_COINS";
	public const string GAME_MODE_SECS = "GAME_MODE_SECS";
	public const string GAME_MODE_AGINST_WALL = "GAME_MODE_AGINST_WALL";

	public static string LEADERBOARD_NAME = "leaderboard_levels";
	public static bool magnet;
	public static int Diamondspick;
}
