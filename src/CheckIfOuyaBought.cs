using UnityEngine;

public class CheckIfOuyaBought : MonoBehaviour {

	public demo_or_not_action demoAction;
	
	/// <summary>
	/// These fields are declared but not read anywhere in this class.
	/// </summary>
	private bool _hasReceipts;
	private string KEY__GAME_IS_PURCHASED = "KEY__GAME_IS_PURCHASED";
	private string FLAG__GAME_IS_PURCHASED = "FLAG__GAME_IS_PURCHASED";
	
	/// <summary>
	/// The scene starts on the store's answer: the held action keeps the demo or the full game.
	/// </summary>
	public virtual void Start() {
		demoAction.perform();
	}
}
