using UnityEngine;

public class Enimies : MonoBehaviour {

	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player")
		{
			Debug.Log("////////////////////////////////////Collision............");
			// Removes this enemy on its first contact with a Player-tagged collider.
			Destroy(this.gameObject);
		}
	}
}
