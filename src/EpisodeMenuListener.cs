/*
 * Runs an episode picker that hides lock overlays for unlocked episodes and opens the level menu
 * for playable ones. For a locked episode it stores the price in the static requredCoins and opens
 * a purchase or get-coins dialogue. processUnlockItem later reads that price and the episode
 * already written to CURRENT_PLAYING_EPISODE, so both must be set before it runs.
 */
using UnityEngine;

public class EpisodeMenuListener : MonoBehaviour {
	
	public GameObject episodeTwoLock;
	public GameObject episodeThreeLock;
	
	public static float requredCoins;

	public UILabel coinsLabel;
	
	void Start () {
		updateCoins();
		// With episode 3 unlocked, both overlays are removed. Any value other than 2 or 3 keeps
		// both overlays.
		switch(ControllerScript.getMaximumUnlockEpisode()){
		case 3:Destroy(episodeThreeLock);
			Destroy(episodeTwoLock);			
			break;
		case 2: Destroy(episodeTwoLock);
			break;
		default :
			//Nothing to do
			break;
		}
	}
	
	
	public void BackButtonClicked () {
		Instantiate(Resources.Load(  "Menus/MainMenu"));
		Destroy(transform.root.gameObject);
	}
	
	public void EpisodeOnceButtonClicked () {
		ControllerScript.CURRENT_PLAYING_EPISODE = 1;
		openLevelMenu();
	}
	
	public void EpisodeTwoButtonClicked () {
		// Set before the lock check so that a later purchase knows which episode to unlock.
		ControllerScript.CURRENT_PLAYING_EPISODE = 2;
		if(ControllerScript.CURRENT_PLAYING_EPISODE <= ControllerScript.getMaximumUnlockEpisode()){
			openLevelMenu();
		}else{
			requredCoins = ControllerScript.COINS_TO_UNLOCK_EPISODE_2; 
			displayLockedDoalog(ControllerScript.COINS_TO_UNLOCK_EPISODE_2 - ControllerScript.getCoins());
		}
	}
	
	public void EpisodeThreeButtonClicked () {
		ControllerScript.CURRENT_PLAYING_EPISODE = 3;
		if(ControllerScript.CURRENT_PLAYING_EPISODE <= ControllerScript.getMaximumUnlockEpisode()){
			openLevelMenu();
		}else{
			requredCoins = ControllerScript.COINS_TO_UNLOCK_EPISODE_3; 
			displayLockedDoalog(ControllerScript.COINS_TO_UNLOCK_EPISODE_3 - ControllerScript.getCoins());
		}
	}
	
	/// <summary>
	/// Affordability is judged on the full price in requredCoins. The parameter holds the shortfall
	/// (a price of 500 with a balance of 200 gives 300) and only feeds the get-coins dialogue.
	/// </summary>
	void displayLockedDoalog(float coinsRequiredToUnlock){
		if(requredCoins <= ControllerScript.getCoins()){
			ConfirmPurchaseDialogueListener.coinsRequiredToUnlock = requredCoins;
			Instantiate(Resources.Load("Dialogues/ConfirmPurchaseDialogue"));
		}else{
			GetCoinsDIalogScript.coinsRequiredToUnlock = coinsRequiredToUnlock;
			Instantiate(Resources.Load("Dialogues/GetCoinsDialogue"));
		}
	}
		
	public void processUnlockItem(){
		ControllerScript.updateCoins(ControllerScript.getCoins () - requredCoins);
		ControllerScript.setMaximumUnlockEpisode(ControllerScript.CURRENT_PLAYING_EPISODE);
		// A newly bought episode starts with only its first level open.
		ControllerScript.setMaximumUnlockLevel(1);
		openLevelMenu();
	}
	
	
	void openLevelMenu(){
		Instantiate(Resources.Load(  "Menus/LevelSelectionMenu"));
		ControllerScript.GAME_MODE = GameConstants.GAME_MODE_PLAY_LEVELS;
		Destroy(gameObject.transform.root.gameObject);
	}
	
	void updateCoins(){
		coinsLabel.text = "" + ControllerScript.getCoins();
	}
}
