/*
 * Snaps this object's position onto the target after each frame's updates.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour 
{
	public Transform target;
	
	void LateUpdate () 
	{
		transform.position = target.position;	
	}
	
}
