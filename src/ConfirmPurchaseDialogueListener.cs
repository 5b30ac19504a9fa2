using UnityEngine;

/// <summary>
/// Confirm purchase dialog; the menu that opens it sets coinsRequiredToUnlock.
/// </summary>
public class ConfirmPurchaseDialogueListener : MonoBehaviour {

	public static float coinsRequiredToUnlock;

	public UILabel coinsLabel;

	void Start () {
		coinsLabel.text = "" + coinsRequiredToUnlock;
	}

	/// <summary>
	/// Hands the purchase to the menu still open under the dialog: the car menu through its Share,
	/// any other menu through its root, tagged "Menu". Then the dialog closes.
	/// </summary>
	public void ConfirmButtonClicked () {
		if(CarSelectionListner.Share){
			CarSelectionListner.Share.ConfermCar();
		}else{
			GameObject.FindGameObjectWithTag("Menu").BroadcastMessage("processUnlockItem");
		}
		Destroy(transform.root.gameObject);
	}

	public void CancelButtonClicked () {
		Destroy(transform.root.gameObject);
	}
}
