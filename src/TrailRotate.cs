using UnityEngine;

public class TrailRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// iTween counts y in full turns, so this swings half a turn and back, forever.
	iTween.RotateBy(gameObject,iTween.Hash ( "y", 0.5, "easeType", "linear", "loopType", "pingpong" )); 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
