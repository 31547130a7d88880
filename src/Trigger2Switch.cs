using UnityEngine;

/// <summary>
/// A puzzle of two levers that must both be up: once they are and the ghost has left them, both
/// stop working and the solved state goes to the object's SavedData.
/// </summary>
public class Trigger2Switch : MonoBehaviour
{
	public TriggerSwitch linkToPrimary;
	public TriggerSwitch linkToSecondary;
	bool solved;
	
	public virtual void Update() {
		if (solved || !linkToPrimary.switchState || !linkToSecondary.switchState || !linkToPrimary.isActive) return;
		// An inactive lever runs no Update, so a ghost still in one could never leave it.
		if (linkToPrimary.isPossessed || linkToSecondary.isPossessed) return;
		solved = true;
		linkToPrimary.isActive = false;
		linkToSecondary.isActive = false;
		GetComponent<SavedData>().dispatchEvent("done");
	}
}
