/*
 * Measures frames per second over real-time windows of about one second, also in edit mode. Update
 * counts frames, and at each window's end makes a hidden text object if needed, shows ms and FPS,
 * then resets; OnDisable destroys that object.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
[ExecuteInEditMode]
public class ShowFps : MonoBehaviour
{
	public ShowFps() => updateInterval = 1f;

	private GUIText gui;

	private float updateInterval;

	private double lastInterval;

	private int frames;

	public virtual void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	public virtual void OnDisable()
	{
		if (gui)
			DestroyImmediate(gui.gameObject);
	}

	public virtual void Update()
	{
		frames++;
		float now = Time.realtimeSinceStartup;
		if (now > lastInterval + updateInterval)
		{
			if (!gui)
			{
				GameObject displayObject = new GameObject("FPS Display", typeof(GUIText));
				// The display object is hidden and not saved with the scene, so OnDisable must
				// destroy it.
				displayObject.hideFlags = HideFlags.HideAndDontSave;
				displayObject.transform.position = Vector3.zero;
				gui = displayObject.GetComponent<GUIText>();
				gui.pixelOffset = new Vector2(5f, 50f);
			}
			// For example, 120 frames over 2.0 s gives 60 FPS and 16.7 ms.
			float fps = (float)(frames / (now - lastInterval));
			// The 1E-05 floor keeps the result finite when no frames were counted.
			float ms = 1000f / Mathf.Max(fps, 1E-05f);
			gui.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(ms.ToString("f1"), "ms "), fps.ToString("f2")), "FPS");
			frames = 0;
			lastInterval = now;
		}
	}

	public virtual void Main()
	{
	}
}
