/*
 * On a trigger hit by the Player, spawns a ground explosion at the Player's position and hides and
 * disables this object. It also clears the object's children, plays the death sound and hides the
 * Player's first child. One second later it instantiates the lose menu.
 */
using UnityEngine;
using System.Collections;

public class DangerSkull : MonoBehaviour {
	GameObject Player;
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
			Player = GameObject.FindGameObjectWithTag("Player");
			
			GameObject Exp = Instantiate(Resources.Load("Effects/GroundExplosion"))as GameObject;
			Exp.transform.position = Player.transform.position;
			  // The object is hidden rather than destroyed, so the MatchScene coroutine running on
			  // it can still finish.
			  this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
      NGUITools.DestroyChildren(this.gameObject.transform);
			
			SoundEffectManager.instance.PlayDeathSound();
			Debug.Log("////////////////////////////////////GameOver............");
			Player.transform.GetChild(0).gameObject.SetActive(false);
			
			StartCoroutine(MatchScene());
		}
	}
	
	IEnumerator MatchScene()
	{
		yield return new WaitForSeconds(1.0f);
	
		GameObject.Instantiate(Resources.Load("SubMenus/LoseMenu"));
	}
}
