/*
 * Keeps a plant object and a speed defaulting to 1.01; its Start and Main bodies are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class PlantAnimation : MonoBehaviour
{
	public GameObject plant001;

	public float animation_speed;

	public PlantAnimation() => animation_speed = 1.01f;

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
