using UnityEngine;

public class Destroy : MonoBehaviour 
{

	public int Time;
	
	// Use this for initialization
	void Start () 
	{
		// Removes this object Time seconds after Start; zero removes it at the end of the frame.
		Destroy(this.gameObject,Time);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
