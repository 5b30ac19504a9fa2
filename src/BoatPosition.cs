using UnityEngine;

public class BoatPosition : MonoBehaviour {

	GameObject LevelPos;
	// Use this for initialization
	void Start () {
		LevelPos = GameObject.FindGameObjectWithTag("PlayerPosition");
		// Without a PlayerPosition-tagged object, the boat keeps its scene position.
		if(LevelPos != null)
		this.transform.position = LevelPos.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
