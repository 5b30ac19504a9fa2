using UnityEngine;

public class ToAndFro : MonoBehaviour {
    public int xAxis=4;
    public int yAxis;
    public int zAxis;
	// Use this for initialization
	void Start ()
    {
       // Moves by the axis amounts, 4 along x by default, then back, repeating.
       iTween.MoveBy(gameObject, iTween.Hash("x", xAxis, "y", yAxis, "z", zAxis, "easeType", "linear", "loopType", "pingpong","Time",1)); 
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
