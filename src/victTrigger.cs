/*
 * Handles a diamond pickup. While GameConstants.magnet is set, it moves toward the player whenever
 * it is within 7 units. On contact with a Player or BallMove collider, it shows a points popup
 * under the panel, spawns a pickup effect above the player and hides itself. One second later it
 * counts the diamond and destroys itself. Start must find the tagged objects before Update or a
 * trigger uses them.
 */
using UnityEngine;

public class victTrigger : MonoBehaviour
{

    private string playerTag = "Player";
    private GameObject totalCoins;
    private GameObject animatedCoin;
    private GameObject popUpScoreHUD;
    private GameObject popUpLabel;
    private GameObject panel;
    private int[] posArray = {300,400,500};
	Transform Player;
	/// <summary>
	/// Shared by all pickups, so successive popups stack at heights 300, 400 and 500, then wrap
	/// back to 300.
	/// </summary>
	static int posIndex = 0;
	void Start () {


		totalCoins = GameObject.FindGameObjectWithTag("coinLabel");
		panel = GameObject.FindGameObjectWithTag("panel");
		Player = GameObject.FindWithTag ("Player").transform;
	}

	void Update(){
		if (GameConstants.magnet) {
			if (Vector3.Distance (transform.position, Player.position) < 7f) {
				transform.position = Vector3.MoveTowards (transform.position, Player.position, Time.deltaTime * 50);
				
			}
		}
	}


    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals(playerTag) || col.gameObject.tag.Equals("BallMove"))
        {
			 popUpScoreHUD = Instantiate(Resources.Load("Prefabs/PointsDialog")) as GameObject;
			 popUpScoreHUD.transform.parent = panel.transform;
			
			// Disabling the collider stops a second trigger during the one-second delay.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			popUpScoreHUD.transform.localPosition = new Vector3(popUpScoreHUD.transform.position.x,posArray[posIndex],popUpScoreHUD.transform.position.z);
			popUpScoreHUD.transform.localScale = Vector3.one;
			posIndex++;
			if(posIndex == posArray.Length)
			{
				posIndex = 0;
			}
			
			
			GetComponent<SpriteRenderer>().enabled = false;
			GameObject player    		= GameObject.FindGameObjectWithTag("Player");
			GameObject pickup    		= Instantiate(Resources.Load("Prefabs/PickupDiamond")) as GameObject;
			pickup.transform.position   = new Vector3(player.transform.position.x, player.transform.position.y+2f, player.transform.position.z+0.2f);
			
			Invoke("dest",1);
        }
    }
	
	public void dest(){
		
		GameConstants.Diamondspick++;
		Debug.Log("Diamond Picker"+GameConstants.Diamondspick);
		Destroy(gameObject);
	}
}
