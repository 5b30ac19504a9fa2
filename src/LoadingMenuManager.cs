using UnityEngine;

public class LoadingMenuManager : MonoBehaviour {

	public GameObject clipart, clipart2;

	/// <summary>
	/// The second tween starts at 1.2s, after the 0.2s delay plus 1s slide along x, so the two
	/// moves run one after the other.
	/// </summary>
	void Start () {
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", 200f, "delay", 0.2f, "Time", 1f, "islocal", true));
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", -170f, "delay", 1.2f, "Time", 1f, "islocal", true,"oncomplete","goDown"));
	}
	/// <summary>
	/// Called by the oncomplete of the second tween; pingpong makes the object bob between -170 and
	/// 10 on y until it is destroyed.
	/// </summary>
	void goDown(){
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", 10f, "Time", 1f, "islocal", true, "looptype", "pingpong"));
	}

	void Update () {
	
	}
}
