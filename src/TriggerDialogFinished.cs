/*
 * Base dialog hook whose dialogFinished passes false to Player.disableInputAndCollision.
 */
using UnityEngine;

public class TriggerDialogFinished : MonoBehaviour {
	public virtual void Awake() {}
	public virtual void Start() {}
	public virtual void Update() {}
	
	public virtual void dialogFinished() {
		Player.disableInputAndCollision(false); 
	}
}
