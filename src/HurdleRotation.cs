using UnityEngine;

public class HurdleRotation : MonoBehaviour {

    public int xAxis = 1;
    public int yAxis;
    public int zAxis;
    // Use this for initialization
    void Start () {
        // Amounts are full turns; by default it swings one turn about x and back.
        iTween.RotateBy(gameObject, iTween.Hash("x", xAxis, "y", yAxis,"z",zAxis, "easeType", "linear", "loopType", "pingpong")); 
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
