/*
 * Runs a car picker that shows one car prefab at a time, numbered 1 to 9 and loaded from Resources
 * as "Cars/Car" plus the number. Each step destroys the object tagged "Car", spawns the next
 * prefab, and shows the lock panel unless the car's gate level is open or the car was bought.
 * SelectCar either saves the car or opens a purchase or get-coins dialogue, passing the price
 * through a static field. ConfermCar then completes the purchase.
 */
using UnityEngine;
using Assets.Plugins.SmartLevelsMap.Scripts;

public class CarSelectionListner : MonoBehaviour {

	
	public GameObject Lock;
	public UILabel LockLable;
	public UILabel CoinsLable;
	public UILabel TotalCoinsLable;
	
	
	public GameObject SelectButton;
	public GameObject CarName;
	public static CarSelectionListner Share;
	/// <summary>
	/// Current car number, counted from 1, so GameConstants.LockedCars is read at x-1. For example,
	/// car 3 reads LockedCars[2].
	/// </summary>
	public int x=1;
	
	void Start () {
		Share = this;
		x =ControllerScript.GetCarNumber();
		CarName = Instantiate(Resources.Load( "Cars/Car"+x)) as GameObject;	
		Debug.Log("Is UnLock  "+ LevelsMap.IsLevelLocked(37));
		Lock.SetActive(false);
		TotalCoinsLable.text = ControllerScript.getCoins().ToString();
	}
	
	void Update () {
		Debug.Log("CarName    " +CarName.name+" check  "+ControllerScript.isRespectiveCarItemUnlocked(CarName.name));

		
	}
	
	public void fwdBtnClick() {
		if(  x < 9 ){
			x++;
			Destroy(GameObject.FindGameObjectWithTag("Car"));	
			CarName = Instantiate(Resources.Load( "Cars/Car"+x)) as GameObject;	
			// A car is usable when its gate level is open or its name was unlocked by purchase.
			// The name is the spawned clone's name, which is the same key ConfermCar stores.
			if(!LevelsMap.IsLevelLocked(GameConstants.LockedCars[x-1]) || ControllerScript.isRespectiveCarItemUnlocked(CarName.name) ){
				Lock.SetActive(false);
			}else{
				LockLable.text = "It will be unlock in "+GameConstants.LockedCars[x-1]+ " Levels";
				CoinsLable.text = "Or Required "+GameConstants.COINS_TO_BUY_A_CAR + " Coins";
				Lock.SetActive(true);
			}
		}
	}
	public void backBtnClick() {
		if(x > 1){
			x--;
			Destroy(GameObject.FindGameObjectWithTag("Car"));	
			CarName = Instantiate(Resources.Load( "Cars/Car"+x)) as GameObject;
			if(!LevelsMap.IsLevelLocked(GameConstants.LockedCars[x-1]) || ControllerScript.isRespectiveCarItemUnlocked(CarName.name) ){
				Lock.SetActive(false);
			}else{
				LockLable.text = "It will be unlock in "+GameConstants.LockedCars[x-1]+ " Levels";
				CoinsLable.text = "Or Required "+GameConstants.COINS_TO_BUY_A_CAR + " Coins";
				Lock.SetActive(true);
			}
		}
	}
		
		public void SelectCar() {
			if(!LevelsMap.IsLevelLocked(GameConstants.LockedCars[x-1]) || ControllerScript.isRespectiveCarItemUnlocked(CarName.name)){
				ControllerScript.SaveCarNumber(x);
				Instantiate(Resources.Load("Dialogues/SelectedMsg"));

			}else{

				if(GameConstants.COINS_TO_BUY_A_CAR <= ControllerScript.getCoins()){
					ConfirmPurchaseDialogueListener.coinsRequiredToUnlock = GameConstants.COINS_TO_BUY_A_CAR;
					Instantiate(Resources.Load("Dialogues/ConfirmPurchaseDialogue"));
				}else{
					GetCoinsDIalogScript.coinsRequiredToUnlock = GameConstants.COINS_TO_BUY_A_CAR;
					Instantiate(Resources.Load("Dialogues/GetCoinsDialogue"));
				}
			}
		}

	public void BacktoMain(){ 
		Instantiate(Resources.Load("Menus/MainMenu"));
		Destroy(GameObject.FindGameObjectWithTag("Car"));	
		Destroy(transform.root.gameObject);
	}


	public void ConfermCar() { 
		Lock.SetActive(false);
		// The new balance is computed once and used for both storage and the label, so the two
		// always match.
		float tempCoins = ControllerScript.getCoins() - GameConstants.COINS_TO_BUY_A_CAR;
		ControllerScript.updateCoins(tempCoins);
		TotalCoinsLable.text = tempCoins.ToString();
		ControllerScript.SaveCarNumber(x);
		
		ControllerScript.unlockRespectedCarItem(CarName.name);
	}
}
