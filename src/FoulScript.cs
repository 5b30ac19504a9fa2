using UnityEngine;
using System.Collections;

public class FoulScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) 
	{
		// Only Ball-tagged colliders trigger this. Each entry starts its own delayed lose menu.
		if(other.tag == "Ball")
		{
			Debug.Log("////////////////////////////////////GameOver............");
			StartCoroutine(MatchScene());
		}
	}
	
	IEnumerator MatchScene()
	{
		yield return new WaitForSeconds(2.0f);
	
		GameObject.Instantiate(Resources.Load("SubMenus/LoseMenu"));
	}
}
