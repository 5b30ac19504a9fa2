using UnityEngine;

public class Pointer : MonoBehaviour {

	GameObject LevelPosition;
	// Use this for initialization
	void Start () {
	LevelPosition= Initialization.Share.Level;
	}
	
	// Update is called once per frame
	void Update () {
		// Aims each frame at the first child of the level's first child.
		transform.LookAt(LevelPosition.transform.GetChild(0).transform.GetChild(0));
	}
}
