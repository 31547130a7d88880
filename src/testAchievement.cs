/*
 * A debug helper. On Awake it stops the linked SteamManager from switching scenes, then draws
 * buttons that call UnlockAchievement for the selected achievement.
 */
using UnityEngine;

public class testAchievement : MonoBehaviour {
	public SteamStatsAndAchievements.Achievement_ID ach = SteamStatsAndAchievements.Achievement_ID.ACH_KILL_1_ENEMY;

	public SteamManager steamManLink;
	
	public new void Awake() {
		Debug.Log("Debugging achievements. Not progressing to next stage.");
		steamManLink.switchScene = false;
	}
	
	public new void OnGUI () {
		// Each label shows SteamManager.Initialized. The UNSET button passes false as the second
		// argument.
		if (GUILayout.Button("SET ACH-"+SteamManager.Initialized))
			SteamManager.UnlockAchievement(ach.ToString());
		if (GUILayout.Button("UNSET ACH-"+SteamManager.Initialized))
			SteamManager.UnlockAchievement(ach.ToString(), false);
	}
	
	public void Main() {
	}
}
