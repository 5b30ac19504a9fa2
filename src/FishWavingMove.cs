/*
 * Moves the object along Direction every frame while iTween sways it around y, and spins it half a
 * turn every TurningTime seconds.
 */
using UnityEngine;

public class FishWavingMove : MonoBehaviour {



	public float LightRotation;
	
	Quaternion 	CurrntRot;
	public	int 	TurningTime;
	public Vector3 Direction;
	// Use this for initialization
	void Start () {
		CurrntRot = this.transform.localRotation;
		iTween.RotateAdd(gameObject,iTween.Hash("y",CurrntRot.y + LightRotation,"easeType","linear","loopType","pingpong","time", 1f));
		InvokeRepeating("turn",TurningTime,TurningTime);
	}
	void turn()
	{
		iTween.RotateBy(gameObject,iTween.Hash("x",0,"y",0.5f,"z",0,"easeType","linear","loopType","once","time", 0.1f));
	}
	
	// Update is called once per frame
	void Update () {
		// Translate works in local space by default, so each half turn changes the world direction
		// of travel.
		transform.Translate(Direction * Time.deltaTime);
	}
}
