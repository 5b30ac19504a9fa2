using UnityEngine;

/// <summary>
/// Dialog shown when the coins are too few; the menu that opens it sets coinsRequiredToUnlock.
/// </summary>
public class GetCoinsDIalogScript : MonoBehaviour {

	public static float coinsRequiredToUnlock;

	public UILabel coinsLabel;

	void Start () {
		coinsLabel.text = "" + coinsRequiredToUnlock;
	}

	public void OkButtonClicked () {
		Destroy(transform.root.gameObject);
	}
}
