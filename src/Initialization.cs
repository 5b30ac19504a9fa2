using UnityEngine;

/// <summary>
/// The gameplay scene's start; loads the level chosen in the level menu from Resources/Levels.
/// </summary>
public class Initialization : MonoBehaviour {

	public static Initialization Share;

	public GameObject Level;

	void Awake () {
		Share = this;
		Level = Instantiate(Resources.Load("Levels/Level" + ControllerScript.CURRENT_PLAYING_LEVEL)) as GameObject;
	}
}
