/*
 * Runs the coin shop menu: each pack button stores its coin amount, and a later call to
 * insappPurcahseSuccessfull adds that stored amount to the saved balance and refreshes the label.
 */
using UnityEngine;

public class CoinsShopMenuListener : MonoBehaviour {


	public UILabel coinsCounter;
	
	/// <summary>
	/// Holds the amount of the last pack pressed. It stays 0 until a button is pressed, so a
	/// success call before any press adds nothing.
	/// </summary>
	private float coinsToPurcahse;
		
	void Start () {
		updateCoins();
	}
	
	
	public void BackButtonClicked () {
		Instantiate(Resources.Load("Menus/MainMenu"));
		Destroy(transform.root.gameObject);
	}
	
	public void Coins100ButtonClicked () {
		initiateInappPurcahse(100,"com.realfootball.coins100x");
	}
	
	public void Coins250ButtonClicked () {
		initiateInappPurcahse(250,"com.realfootball.coins250");
	}
	
	public void Coins500ButtonClicked () {
		initiateInappPurcahse(500,"com.realfootball.coins500");
	}
	
	public void Coins1000ButtonClicked () {
		initiateInappPurcahse(1000,"com.realfootball.coins1000");
	}
	
	public void Coins5000ButtonClicked () {
		initiateInappPurcahse(5000,"com.realfootball.coins5000");
	}
	
	public void Coins10000ButtonClicked () {
		initiateInappPurcahse(10000,"com.realfootball.coins10000");
	}
	
	
	void initiateInappPurcahse(float coins,string inAppKey){
		coinsToPurcahse = coins;
	}
	
	void updateCoins(){
		coinsCounter.text = "" + ControllerScript.getCoins();
	}
	
	public void insappPurcahseSuccessfull(string inappKey){
		ControllerScript.updateCoins(ControllerScript.getCoins () + coinsToPurcahse);
		updateCoins();
	}
}
