using UnityEngine;



/// <summary>
/// Holds a Player reference and an offset; Start and Update do nothing.
/// </summary>
public class CameraControl : MonoBehaviour 
{
	public Vector3 targetOffset = Vector3.zero;
	public GameObject Player;
 private Quaternion m_TransformTargetRot;
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
		
	}
}
