/*
 * Moves the object back and forth along one axis with iTween. Starting the move begins
 * LightRotate's looping sway, and completion calls Rotate, whose half turn restarts the sway.
 */
using UnityEngine;

public class FishMove : MonoBehaviour {



	public float XaxisDistance;
	public float LightRotation;
	public int CompletionTime;
 
 /// <summary>
 /// Passed as the iTween hash key, so it must be an axis name such as "x", "y" or "z".
 /// </summary>
 public string AxisDirection;
 
	Vector3 	CurrntPos;
	Quaternion 	CurrntRot;
	// Use this for initialization
	void Start () {
		CurrntRot = this.transform.localRotation;
		
		iTween.MoveTo(gameObject,iTween.Hash(AxisDirection,XaxisDistance,"easeType","linear","loopType","pingpong","time", CompletionTime,"oncomplete","Rotate","onstart","LightRotate"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Rotate()
	{
		iTween.RotateBy(gameObject,iTween.Hash("x",0,"y",0.5f,"z",0,"easeType","linear","loopType","once","time", 0.3f,"oncomplete","LightRotate"));
		
	}
	void LightRotate()
	{
			iTween.RotateAdd(gameObject,iTween.Hash("y",CurrntRot.y + LightRotation,"easeType","linear","loopType","pingpong","time", 1f));
		
	}
}
