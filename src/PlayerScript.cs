using UnityEngine;

public class PlayerScript : MonoBehaviour {

	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	void OnTriggerEnter(Collider other) 
	{
		// Only logs contact with an EnemyCar; no game state changes.
		if(other.tag == "EnemyCar")
		{
			Debug.Log("////////////////////////////////////Collision............");
		}
	}
}
