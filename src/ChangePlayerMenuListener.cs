/*
 * Runs a team picker that cycles through five team codes, with a matching table of unlock prices
 * in which a price of 0 means free. The index only grows or shrinks and is wrapped by modulo at
 * every lookup, so each method reads the same current team. Confirming selects an owned or free
 * team, or opens a purchase or get-coins dialogue with the price in a static field.
 * processUnlockItem then charges, unlocks and selects the team and returns to the main menu.
 */
using UnityEngine;

public class ChangePlayerMenuListener : MonoBehaviour {

	private string[] arrayOfTeamLogo;
	/// <summary>
	/// Same order as arrayOfTeamLogo: the price of team i is arrayOfCoins[i].
	/// </summary>
	private int[] arrayOfCoins;
	GameObject player3d;

	public UILabel coinsCounter;
	public UILabel requiredCoinsLabel;
	public UISprite teamLogoSprite;

	private int index = 0;

	void Awake(){
		
	}
	
	void Start () {
		arrayOfTeamLogo = new string[]{"BRA","COL","GER","POR","ESP"}; 
		arrayOfCoins = new int[]{0,350,350,400,500}; //Coins
		updateCoins();
		updateRequiredCoinsLabel();
	}
	
	
	public void BackButtonClicked () {
		openMainMenu();	
	}
	
	void openMainMenu(){
		Debug.Log("SELECTED TEAM ----->>> "+ControllerScript.getSelectedTeam ());
		Instantiate(Resources.Load(  "Menus/MainMenu"));
		Destroy(transform.root.gameObject);
	}
	
	
	public void UpButtonClicked () {
		index++;
		// The index is never wrapped back when it grows, so the modulo does the wrapping: index 4
		// becomes 5, and 5 % 5 = 0 gives BRA again.
		teamLogoSprite.spriteName = arrayOfTeamLogo[index % arrayOfTeamLogo.Length];
		updateRequiredCoinsLabel();
	}
	
	public void DownButtonClicked () {
		index--;
		// Only negative values need resetting, to the last entry (4), because C# modulo of a
		// negative index stays negative and would fail as an array index.
		if(index < 0){
			index = arrayOfTeamLogo.Length - 1;
		}
		teamLogoSprite.spriteName = arrayOfTeamLogo[index % arrayOfTeamLogo.Length];
		updateRequiredCoinsLabel();
	}
	
	public void ConfirmButtonClicked() {
		if(ControllerScript.isItemUnlocked(arrayOfTeamLogo[index % arrayOfTeamLogo.Length]) || arrayOfCoins[index % arrayOfTeamLogo.Length] <= 0){//Condition to check if already unlocket else check enough coins
			ControllerScript.setSelectedTeam(arrayOfTeamLogo[index % arrayOfTeamLogo.Length]);	
			openMainMenu();
		}else if(arrayOfCoins[index % arrayOfTeamLogo.Length] <= ControllerScript.getCoins()){
			ConfirmPurchaseDialogueListener.coinsRequiredToUnlock = arrayOfCoins[index % arrayOfTeamLogo.Length];
			Instantiate(Resources.Load("Dialogues/ConfirmPurchaseDialogue"));
		}else{
			GetCoinsDIalogScript.coinsRequiredToUnlock = arrayOfCoins[index % arrayOfTeamLogo.Length];
			Instantiate(Resources.Load("Dialogues/GetCoinsDialogue"));
		}
	}
	
	void updateRequiredCoinsLabel(){
		if(arrayOfCoins[index % arrayOfTeamLogo.Length] <= 0 || ControllerScript.isItemUnlocked(arrayOfTeamLogo[index % arrayOfTeamLogo.Length]) ){
			requiredCoinsLabel.text ="UNLOCKED";
		}else{
			requiredCoinsLabel.text = (arrayOfCoins[index % arrayOfTeamLogo.Length]) + " Coins";
		}
	}
	
	void updateCoins(){
		coinsCounter.text = "" + ControllerScript.getCoins();
	}
	
	public void processUnlockItem(){
		int requiredCoins = arrayOfCoins[index % arrayOfTeamLogo.Length];
		ControllerScript.updateCoins(ControllerScript.getCoins () - requiredCoins);		
		ControllerScript.unlockItem(arrayOfTeamLogo[index % arrayOfTeamLogo.Length]);
		ControllerScript.setSelectedTeam(arrayOfTeamLogo[index % arrayOfTeamLogo.Length]);	
		
		openMainMenu();
	}
	
	void OnDestroy(){
		Destroy(player3d);
	}
}
