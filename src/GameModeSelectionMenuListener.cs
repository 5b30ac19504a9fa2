/*
 * Runs the game-mode menu: each mode button writes the global GAME_MODE and leaderboard name, then
 * opens the level or stadium menu. Easy Coins alone costs coins and goes through
 * performUnlockCheckOnGameModes, which opens a confirm or get-coins dialogue. processUnlockItem
 * then charges coinsRequired and unlocks the mode, using GAME_MODE as the item key. Start destroys
 * the lock overlays for modes already owned.
 */
using UnityEngine;

public class GameModeSelectionMenuListener : MonoBehaviour {

	public UILabel coinsCounter;

	/// <summary>
	/// Set only by EasyCoinsButtonClicked, to 6000. Until that button is pressed it stays 0.
	/// </summary>
	private float coinsRequired;
	
	public GameObject easyCoinsModeLock;
	public GameObject agaisntWallModeLock;
	void Start () {
		if(ControllerScript.shouldDisplayAds()){
			GameObject uiObj = GameObject.FindGameObjectWithTag("UI");
			if(uiObj != null){
			}
		}
		
		if(ControllerScript.isItemUnlocked(GameConstants.GAME_MODE_AGINST_WALL)){
			Destroy(agaisntWallModeLock);
		}
		
		if(ControllerScript.isItemUnlocked(GameConstants.GAME_MODE_EASY_COINS)){
			Destroy(easyCoinsModeLock);
		}
		
		updateCoinsLabel();
	}

	void Update () {

	}
	
	
	public void BackButtonClicked () {
		Instantiate(Resources.Load(  "Menus/MainMenu"));
		Destroy(transform.root.gameObject);
	}
	
	public void FreeKicksButtonClicked () {
		ControllerScript.GAME_MODE =GameConstants.GAME_MODE_PLAY_LEVELS;
		GameConstants.LEADERBOARD_NAME = "leaderboard_levels";
		Instantiate(Resources.Load("Menus/LevelSelectionMenu"));
		Destroy(transform.root.gameObject);
	}
	
	public void AgainstClockButtonClicked () {
		ControllerScript.GAME_MODE =GameConstants.GAME_MODE_AGAINST_CLOCK;
		GameConstants.LEADERBOARD_NAME = "leaderboard_time";
		openStadiumSelectionMenu();
	}
	
	public void KnockOutButtonClicked () {
		ControllerScript.GAME_MODE =GameConstants.GAME_MODE_KNOCK_OUT;
		GameConstants.LEADERBOARD_NAME = "leaderboard_ko";
		openStadiumSelectionMenu();
	}
	
	public void EasyCoinsButtonClicked () {
		coinsRequired  = 6000;		
		ControllerScript.GAME_MODE =GameConstants.GAME_MODE_EASY_COINS;
		GameConstants.LEADERBOARD_NAME = "leaderboard_coins";
		performUnlockCheckOnGameModes();
	}
	
	public void secButtonClicked () {
		ControllerScript.GAME_MODE =GameConstants.GAME_MODE_SECS;
		GameConstants.LEADERBOARD_NAME = "leaderboard_secs";
		openStadiumSelectionMenu();

	}
	
	public void AgainstWallButtonClicked(){
	}
	
	void openStadiumSelectionMenu(){
		Instantiate(Resources.Load("Menus/StadiumSelectionMenu"));
		Destroy(transform.root.gameObject);
	}
	
	public void processUnlockItem(){
		ControllerScript.updateCoins(ControllerScript.getCoins () - coinsRequired);
		// The mode value doubles as the unlock key that Start and performUnlockCheckOnGameModes
		// check.
		ControllerScript.unlockItem(ControllerScript.GAME_MODE);
		// Only Easy Coins moves on to the stadium menu after purchase; other modes stay on this
		// menu.
		if(ControllerScript.GAME_MODE == GameConstants.GAME_MODE_EASY_COINS){
			openStadiumSelectionMenu();
		}
	}
	
	void updateCoinsLabel(){
		coinsCounter.text = "" + ControllerScript.getCoins();
	}
	
	void performUnlockCheckOnGameModes(){
		if(!ControllerScript.isItemUnlocked(ControllerScript.GAME_MODE)){
			// Uses >=, so a balance exactly equal to the price (6000) is enough.
			if(ControllerScript.getCoins() >= coinsRequired){
				ConfirmPurchaseDialogueListener.coinsRequiredToUnlock = coinsRequired;
				Instantiate (Resources.Load("Dialogues/ConfirmPurchaseDialogue"));
			}else{
				GetCoinsDIalogScript.coinsRequiredToUnlock = coinsRequired;
				Instantiate(Resources.Load("Dialogues/GetCoinsDialogue"));
			}
		}else{
			openStadiumSelectionMenu();
		}
	}
}
