/*
 * Closes the episode-complete screen, either by loading the menu scene or by having Cancel destroy
 * the screen's root object.
 */
using UnityEngine;

public class EpisodeCompleteMenuListener : MonoBehaviour {

	void Start () {

	
	}
	
	void Update () {
	
	}
	
	
	public void mainMenuButtonCLicked(){
		// For whole-number episodes, the first two tests mean the current episode equals the
		// highest unlocked one. For example, current 2, max 2 and total 3 unlocks episode 3 and
		// charges COINS_TO_SKIP_LEVEL.
		if(ControllerScript.CURRENT_PLAYING_EPISODE <=ControllerScript.getMaximumUnlockEpisode() && ControllerScript.CURRENT_PLAYING_EPISODE + 1 > ControllerScript.getMaximumUnlockEpisode() && (ControllerScript.CURRENT_PLAYING_EPISODE < ControllerScript.TOTAL_NUMBER_OF_EPISODES) ){
			ControllerScript.setMaximumUnlockEpisode(ControllerScript.CURRENT_PLAYING_EPISODE + 1);
			ControllerScript.updateCoins(ControllerScript.getCoins () - ControllerScript.COINS_TO_SKIP_LEVEL);
		}

		Application.LoadLevel("MenuScene");
		// Time.timeScale is global and survives scene loads, so it is restored to normal speed
		// here.
		Time.timeScale = 1;
	}
	
	
	public void Cancel(){
		Destroy(transform.root.gameObject);
	}
}
