using UnityEngine;

public class Enimieszaxis : MonoBehaviour {



	public float ZaxisDistance;
	public int CompletionTime;
	// Use this for initialization
	void Start () {
		// Moves to world z = ZaxisDistance and back, taking CompletionTime seconds per leg. Rotate
		// is the completion callback.
		iTween.MoveTo(gameObject,iTween.Hash("z",ZaxisDistance,"easeType","linear","loopType","pingpong","time", CompletionTime,"oncomplete","Rotate"));
	}
	void Rotate()
	{
			// In RotateBy, y 0.5 is half of a full turn, so the enemy ends up facing the other
			// way.
			iTween.RotateBy(gameObject,iTween.Hash("x",0,"y",0.5f,"z",0,"easeType","linear","loopType","once","time", 0.3f));
	}
	// Update is called once per frame
	void Update () {
	
	}
}
