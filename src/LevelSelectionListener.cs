/*
 * Treats each level button's name as its level number and compares it with the highest unlocked
 * level of the current episode.
 */
using UnityEngine;

public class LevelSelectionListener : MonoBehaviour {

	void Awake(){
		
		int unlockedLevels = ControllerScript.getMaximumUnlockLevel(
			ControllerScript.CURRENT_PLAYING_EPISODE);
			// Keeps child 0 for reachable levels and child 1 for the rest. For example, with 4
			// levels unlocked, button 5 loses child 0. A non-numeric name makes int.Parse throw.
			if(int.Parse(gameObject.name) <= unlockedLevels){
				Destroy(gameObject.transform.GetChild(1).gameObject);
			}else{
				Destroy(gameObject.transform.GetChild(0).gameObject);
			}
	}
	
	void OnClick() {
		int unlockedLevels = ControllerScript.getMaximumUnlockLevel(
			ControllerScript.CURRENT_PLAYING_EPISODE);
		
		if(int.Parse(gameObject.name) <= unlockedLevels){			
			ControllerScript.CURRENT_PLAYING_LEVEL = int.Parse(gameObject.name);
			Debug.Log(ControllerScript.CURRENT_PLAYING_EPISODE + " level " + ControllerScript.CURRENT_PLAYING_LEVEL);
			// The ad state is switched before gameplay loads. If no object is tagged "UI", the
			// GetComponent call throws.
			AdConstants.currentState = AdConstants.States.OnPlaying;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdManager>().ChangeState();
			ControllerScript.LoadGamePlayScene();
		}else{
			Debug.Log("LOCKED");
		}
	}
}
