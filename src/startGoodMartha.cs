/*
 * A finished dialog sets startMartha. Update then counts miniPause down, 1 s by default, before
 * re-enabling the player and running turnWortham. turnWortham mirrors the Wortham sprite after 0.8
 * s and starts the next dialog 1.2 s later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class startGoodMartha : TriggerDialogFinished {
	
	public bool startMartha;
	public TriggerDialog marthaDialog;
	
	public float miniPause;
	
	public tk2dSprite worthamSprite;
	public TriggerDialog nextWorthamDialog;
	
	public startGoodMartha()
	{
		miniPause = 1;
	}
	
	public override void dialogFinished() {
		
		startMartha = true;
		
	}
	
	public override void Update() {
		if (startMartha == true) {
			// miniPause is never reset, so a second finished dialog fires on the very next frame.
			miniPause -= Time.deltaTime;
			if (miniPause <= 0) {
				startMartha = false;
				
				Player.disableInputAndCollision(false);
				StartCoroutine(turnWortham());
			}
		}
	}
	
	public IEnumerator turnWortham() {
		
		yield return new WaitForSeconds(0.8f);
		
		Vector3 flippedScale = worthamSprite.scale;
		flippedScale.x = -flippedScale.x;
		worthamSprite.scale = flippedScale;
		
		yield return new WaitForSeconds(1.2f);
		
		nextWorthamDialog.activateTrigger();
	}
}
