// Stand-in for the NGUI user interface plugin: the label, the sprite and NGUITools.DestroyChildren.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public static class NGUITools
{
	public static void DestroyChildren(Transform t)
	{
		foreach (Transform child in t)
			Object.Destroy(child.gameObject);
	}
}
