/*
 * Binds native iOS functions linked into the app through DllImport of "__Internal" and exposes
 * them as static wrappers that any script can call without an instance. Start authenticates the
 * local player when the component starts.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class GameCenterManagerScript : MonoBehaviour {

	//  CALL  IOS  FRAMEWORK  METHODS

	[DllImport ("__Internal")]
	private static extern void _authenticateLocalPlayer();
	
	[DllImport ("__Internal")]
	private static extern void _submitScoreToLeaderBoard(string leaderboard_id, int score);
	
	[DllImport ("__Internal")]
	private static extern void _unlockAchievement(string achievement_id);
	
	[DllImport ("__Internal")]
	private static extern void _displayAchievements();
	
	[DllImport ("__Internal")]
	private static extern void _displayLeaderBoard(string leaderBoard_id);

	void Awake(){

	}
	/// <summary>
	/// Runs once when the component starts; the static wrappers do not authenticate by themselves.
	/// </summary>
	void Start () {
		_authenticateLocalPlayer();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void SubmitScoreToLeaderBoard(string leaderboard_id, int score){
		_submitScoreToLeaderBoard(leaderboard_id, score);
	}
	public static void UnlockAchievement(string achievement_id){
		_unlockAchievement(achievement_id);
	}
	public static void DisplayLeaderBoard(string id){
		_displayLeaderBoard(id);
	}
	public static void DisplayAchievements(){
		_displayAchievements();
	}
}
