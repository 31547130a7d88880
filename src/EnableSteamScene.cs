/*
 * Loads the testSteam scene at Start and logs around it, whatever the playWithSteamInEditor flag
 * holds.
 */
using UnityEngine;

public class EnableSteamScene : MonoBehaviour {
	
	public bool playWithSteamInEditor = true;
	
	private bool reallyPlayWithSteam;
	public void Start() {
		// Main only ever sets reallyPlayWithSteam to false, so this logs False.
		Debug.Log(":STEAM Loading Steam? " + reallyPlayWithSteam);
		
		Debug.Log(":Loading Steam (achievement API) for mobile.");
		Application.LoadLevel("testSteam");
		Debug.Log(":STEAM Loading next scene.");
	}
	
	public void Main() {
		reallyPlayWithSteam = false;
	}
}
