using UnityEngine;

/// <summary>
/// Counts a UILabel up from 0 to endingValue by one per frame, then plays an optional bounce and
/// sound once.
/// </summary>
public class NGUICountingLabelScript : MonoBehaviour {
	
	
	[HideInInspector]
	public int endingValue; //Specify this variable after Instantiation
	public bool endingAnimation;
	public bool endingSound;
	public AudioClip soundClip;
	
	int index = 0;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<UILabel>().text = "" + 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(index < endingValue){
			index++;
			gameObject.GetComponent<UILabel>().text = "" + index;
		}else if(index == endingValue){
			// Sentinel that drops the next frames into the empty branch, so the ending effects
			// fire only once.
			index = 99999999;
			if(endingAnimation)
			{
				iTween.ScaleFrom(gameObject, iTween.Hash("x",2,"y",2,"z",2, "Time",1,"EaseType","easeOutBounce"));
			}
			
			if(endingSound && ControllerScript.isSoundOn()){
				GetComponent<AudioSource>().PlayOneShot(soundClip);
			}
		}else{
			//Nothing to do
		}
	}
}
