/*
 * Opens the whisp's dialog and shifts the well's audio mix: it plays the meeting sound, lowers the
 * descent sound by 0.2 and raises the ascent sound by 0.1.
 */
using System;

[System.Serializable]
public class ch1_well_flynghawkghost_dialog : UnityEngine.MonoBehaviour
{
	public ch1_well_flynghawkghost linkToWhisp;
	public ch1_well_move wellScript;
	
	public virtual void  Start()
	{
	}
	
	
	public virtual void  Update()
	{
	}
	
	
	public virtual void  startDialog()
	{
		linkToWhisp.dialog.activateTrigger();
		wellScript.meetBonesSound.Play();
		wellScript.goingDownSound.volume = wellScript.goingDownSound.volume - 0.2f;
		wellScript.goingUpSound.volume = wellScript.goingUpSound.volume + 0.1f;
	}
}
