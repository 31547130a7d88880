/*
 * Base door component with empty Update and useDoor hooks to override.
 */
using UnityEngine;

public class TriggerDoorUse : MonoBehaviour {
	public virtual void Update() {}
	
	public virtual void useDoor() {
	}
}
