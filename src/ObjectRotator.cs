/*
 * Turns its object every frame by the Euler-angle step in mySpeed, in degrees.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectRotator : MonoBehaviour
{
	public Vector3 mySpeed;

	public ObjectRotator() => mySpeed = Vector3.zero;

	public virtual void Update()
	{
		transform.Rotate(mySpeed);
	}

	public virtual void Main()
	{
	}
}
