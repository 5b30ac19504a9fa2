using UnityEngine;

public class RandomePath : MonoBehaviour {



public	int time = 5;
 	
	// Use this for initialization
	void Start () {
	
		 	// Follows the iTweenPath named path1 there and back, 5 seconds per leg. Rotate180 is
		 	// the completion callback.
		 	iTween.MoveTo(gameObject,iTween.Hash("path",iTweenPath.GetPath("path1"),"time",5f,"easeType","linear","loopType","pingpong","oncomplete","Rotate180"));
	}
	
	
		void Rotate180()
	{
			iTween.RotateBy(gameObject,iTween.Hash("x",0,"y",0.5f,"z",0,"easeType","linear","loopType","once","time", 2f));
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
