using UnityEngine;

public class TriggerDialogFinished : MonoBehaviour {
	/// <summary>
	/// Passing false is meant to give input and collision back when the dialog closes.
	/// </summary>
	public virtual void dialogFinished() {
		Player.disableInputAndCollision(false); 
	}
}
