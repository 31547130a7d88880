using UnityEngine;

/// <summary>
/// Branches on whether the game was bought from the OUYA store, as the store remembers it in the
/// game data: the demo's objects stay for a game not bought, the full game's for a bought one.
/// </summary>
public class demo_or_not_action : WW_Game_Action
{
	private const string KEY__GAME_IS_PURCHASED = "KEY__GAME_IS_PURCHASED";
	private const string FLAG__GAME_IS_PURCHASED = "FLAG__GAME_IS_PURCHASED";
	
	public GameObject demo;
	public GameObject fullGame;
	
	public override void perform() {
		bool bought = OuyaSDK.getGameData(KEY__GAME_IS_PURCHASED) == FLAG__GAME_IS_PURCHASED;
		Debug.Log(":DEMO game bought: " + bought);
		demo.SetActive(!bought);
		fullGame.SetActive(bought);
	}
}
