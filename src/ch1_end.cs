/*
 * Activates the assigned dialog trigger as soon as this object starts.
 */
using UnityEngine;

public class ch1_end : MonoBehaviour {
	public TriggerDialog dialog;
	public void Start(){
		dialog.activateTrigger();
	}
	
}
