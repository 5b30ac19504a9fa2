/*
 * Pages a level panel across three screens by tweening its local x position, and tracks the page
 * in the shared static ControllerScript.currentLevelScreen. The arrow buttons call SlideLeft or
 * SlideRight, which step one page at a time and stop at pages 1 and 3.
 */
using UnityEngine;

public class LevelSelectionDragScript : MonoBehaviour {

	public UILabel coinsCounter;
	
	public GameObject panel;
	
	// Use this for initialization
	void Start () {
		updateCoinsLabel();
		// The counter is reset without moving the panel, so the panel must start at page 1's
		// offset.
		ControllerScript.currentLevelScreen = 1;
		if(ControllerScript.currentLevelScreen == 1){
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SlideRight(){		
		if(ControllerScript.currentLevelScreen == 1){	
			Debug.Log (" panel value is "+ panel);		
			moveToPage(2);			
		}else if(ControllerScript.currentLevelScreen == 2){
			moveToPage(3);			
		}
	}
	
	public void SlideLeft(){	
		if(ControllerScript.currentLevelScreen == 3){	
			moveToPage(2);
		}else if(ControllerScript.currentLevelScreen == 2){
			moveToPage(1);	
		}
	}
	
	/// <summary>
	/// The page counter updates at once, not when the one-second tween ends, so a tap during the
	/// tween steps from the new page. Page numbers other than 1 to 3 are ignored.
	/// </summary>
	void moveToPage(int pageNumber){
		if(pageNumber == 1){
			iTween.MoveTo(panel,iTween.Hash("position",new Vector3(-385f,0f,0f),"islocal",true,"time",1));
			ControllerScript.currentLevelScreen = 1;
		}else if(pageNumber == 2){
			iTween.MoveTo(panel,iTween.Hash("position",new Vector3(-1957.4f,0f,0f),"islocal",true,"time",1));
			ControllerScript.currentLevelScreen = 2;
		}else if(pageNumber == 3){
			iTween.MoveTo(panel,iTween.Hash("position",new Vector3(-3416.8f,0f,0f),"islocal",true,"time",1));
			ControllerScript.currentLevelScreen = 3;
		}
	}
	
	
	public void backButtonClicked () {
		Instantiate(Resources.Load(  "Menus/EpisodeSelectionMenu"));
		Destroy(transform.root.gameObject);
	}
	
	public void leftArrowButtonClicked () {
		SlideLeft();
	}
	
	public void rightArrowButtonClicked () {
		SlideRight();
	}
	
	void updateCoinsLabel(){
		coinsCounter.text = "" + ControllerScript.getCoins();
	}
}
