/*
 * Handles the switch that lowers a ladder and opens two trap doors. When forced, SwitchUp places
 * the ladder at its end height and sets both trap door clips to their end. Otherwise it plays the
 * ladder animation and the sounds. Either way it then disables the switch permanently and hides
 * the wall-floor block. If the switch was possessed, it releases the player after 0.9 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mansion_1_ladderswitch : TriggerSwitchUse {
	
	public GameObject ladderGO;
	float ladderEndPosY;
	public TriggerSwitch triggerSwitch;
	
	public GameObject wallFloorBlock;
	public GameObject trapDoorL;
	public GameObject trapDoorR;
	
	public AudioSource switchThrowAudio;
	
	public mansion_1_ladderswitch()
	{
		// This is the Y position the forced path snaps the ladder to, in place of animating it.
		ladderEndPosY = 0.6679649f;
	}
	
	public override void Awake() {
		triggerSwitch = GetComponent<TriggerSwitch>();
	}
	
	public override void SwitchUp(bool forced) {
		
		if(forced)
		{
			Vector3 ladderPos = ladderGO.transform.position;
			ladderPos.y = ladderEndPosY;
			ladderGO.transform.position = ladderPos;
			trapDoorL.animation["mansion_1_trapdoor-L"].normalizedTime = 1.0f;
			trapDoorR.animation["mansion_1_trapdoor-R"].normalizedTime = 1.0f;
		}
		else
		{
			ladderGO.animation.Play();
			trapDoorL.audio.Play();
			
			if(switchThrowAudio != null)
				switchThrowAudio.Play();
		}
		
		
		trapDoorL.animation.Play();
		trapDoorR.animation.Play();
		
		triggerSwitch.deactivateTrigger();
		triggerSwitch.isActive = false;
		triggerSwitch.possessable = false;
		triggerSwitch.showOrHideGlow(triggerSwitch.isActive);
		wallFloorBlock.SetActive(false);
		
		// The wait leaves time for the trap door animations to play before the possession ends.
		if(triggerSwitch.isPossessed)
			StartCoroutine(waitThenLeave());
	}
	
	public IEnumerator waitThenLeave() {
		yield return new WaitForSeconds(0.9f);
		triggerSwitch.leavePossessedItem(false);
		Player.disableInputAndCollision(false);
	}
}
