using UnityEngine;

/// <summary>
/// The game's saved state: coins, team, cars, items, episodes and levels, sound and ads, all kept in
/// PlayerPrefs, and the choices of the current play.
/// </summary>
public static class ControllerScript {

	public const int TOTAL_NUMBER_OF_EPISODES = 3;
	public const float COINS_TO_SKIP_LEVEL = 200;
	public const float COINS_TO_UNLOCK_EPISODE_2 = 500;
	public const float COINS_TO_UNLOCK_EPISODE_3 = 1000;

	public static int CURRENT_PLAYING_EPISODE = 1;
	public static int CURRENT_PLAYING_LEVEL = 1;
	public static string GAME_MODE = GameConstants.GAME_MODE_PLAY_LEVELS;
	public static int currentLevelScreen = 1;

	public static float getCoins(){
		return PlayerPrefs.GetFloat("Coins");
	}

	public static void updateCoins(float coins){
		PlayerPrefs.SetFloat("Coins", coins);
	}

	public static string getSelectedTeam(){
		return PlayerPrefs.GetString("SelectedTeam", "BRA");
	}

	public static void setSelectedTeam(string team){
		PlayerPrefs.SetString("SelectedTeam", team);
	}

	public static bool isItemUnlocked(string key){
		return PlayerPrefs.GetInt("Item_" + key) == 1;
	}

	public static void unlockItem(string key){
		PlayerPrefs.SetInt("Item_" + key, 1);
	}

	public static int GetCarNumber(){
		return PlayerPrefs.GetInt("CarNumber", 1);
	}

	public static void SaveCarNumber(int number){
		PlayerPrefs.SetInt("CarNumber", number);
	}

	public static bool isRespectiveCarItemUnlocked(string carName){
		return PlayerPrefs.GetInt("Car_" + carName) == 1;
	}

	public static void unlockRespectedCarItem(string carName){
		PlayerPrefs.SetInt("Car_" + carName, 1);
	}

	public static int getMaximumUnlockEpisode(){
		return PlayerPrefs.GetInt("MaximumUnlockEpisode", 1);
	}

	public static void setMaximumUnlockEpisode(int episode){
		PlayerPrefs.SetInt("MaximumUnlockEpisode", episode);
	}

	public static int getMaximumUnlockLevel(int episode){
		return PlayerPrefs.GetInt("MaximumUnlockLevel" + episode, 1);
	}

	/// <summary>
	/// Saves the level for CURRENT_PLAYING_EPISODE.
	/// </summary>
	public static void setMaximumUnlockLevel(int level){
		PlayerPrefs.SetInt("MaximumUnlockLevel" + CURRENT_PLAYING_EPISODE, level);
	}

	public static bool isSoundOn(){
		return PlayerPrefs.GetInt("SoundOn", 1) == 1;
	}

	public static bool shouldDisplayAds(){
		return PlayerPrefs.GetInt("AdsOn", 1) == 1;
	}

	public static void LoadGamePlayScene(){
		Application.LoadLevel("GamePlayScene");
	}
}
