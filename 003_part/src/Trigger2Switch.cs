using UnityEngine;

/// <summary>
/// A puzzle of two levers that must both be up: once they are, both stop working and the solved
/// state goes to the object's SavedData.
/// </summary>
public class Trigger2Switch : MonoBehaviour
{
	public TriggerSwitch linkToPrimary;
	public TriggerSwitch linkToSecondary;
	bool solved;
	
	public virtual void Update() {
		if (solved || !linkToPrimary.switchState || !linkToSecondary.switchState || !linkToPrimary.isActive) return;
		solved = true;
		linkToPrimary.isActive = false;
		linkToSecondary.isActive = false;
		GetComponent<SavedData>().dispatchEvent("done");
	}
}
