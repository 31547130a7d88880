using UnityEngine;

/// <summary>
/// Base switch whose parameterless SwitchUp and SwitchDown forward forced as false to empty
/// overridable overloads.
/// </summary>
public class TriggerSwitchUse : MonoBehaviour {
	public virtual void Awake() {}
	public virtual void Start() {}
	
	public virtual void SwitchUp(){
		SwitchUp(false);
	}
	
	public virtual void SwitchUp(bool forced) {
	}
		
	public virtual void SwitchDown() {
		SwitchDown(false);
	}
	
	public virtual void SwitchDown(bool forced) {
	}
}
