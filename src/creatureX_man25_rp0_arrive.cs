/*
 * Hides the linked creature in its hole at a route point and keeps it there while a floor switch
 * is held, rattling a crate at random meanwhile. perform plays turn_out, whose completion callback
 * starts the stayInsideHole coroutine, which ends with findNextRP and turned_out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class creatureX_man25_rp0_arrive : WW_Game_Action {
	
	public float pauseHere = 3;
	
	CreatureX creatX;
	public TriggerFloorSwitch triggerFloorSwitch;
	public GameObject crateWithAnimation;
	
	public override void perform() {
		creatX = GetComponent<CreatureX_RP>().linkToCreatureParent;
		creatX.insideHole = true;
		creatX.isActive = false;
		// wentInsideHole clears this callback so that later clips do not start the coroutine
		// again.
		creatX.creatureSpriteAni.AnimationCompleted = (sprite, clip) => wentInsideHole();
		creatX.creatureSpriteAni.Play("turn_out");
	}

	public virtual void wentInsideHole () {
		creatX.creatureSpriteAni.AnimationCompleted = null;
		StartCoroutine(stayInsideHole());
	}
	
	public virtual IEnumerator stayInsideHole () {
		creatX.creatureSpriteAni.Play("hide");
		creatX.creatureX_component.playSound(creatX.creatureX_component.creatureInsideWall);
		
		yield return new WaitForSeconds(pauseHere);
		
		// The switch is checked every 0.2 s. If it is not pushed once the pause ends, the creature
		// leaves at once.
		while(triggerFloorSwitch.isBeingPushed()) {
			// The integer range excludes 25. A roll of 0-1 plays the crate clip backward from its
			// end, 2-4 plays it forward from 0, and 5-24 does nothing.
			int randomness = Random.Range(0,25);
			if (randomness < 5 && !crateWithAnimation.animation.isPlaying) {
				if (randomness < 2) {
					crateWithAnimation.animation["creatureX_crate_animation"].speed = -1;
					crateWithAnimation.animation["creatureX_crate_animation"].time = crateWithAnimation.animation["creatureX_crate_animation"].length;
				} else {
					crateWithAnimation.animation["creatureX_crate_animation"].speed = 1;
					crateWithAnimation.animation["creatureX_crate_animation"].time = 0;
				}
				crateWithAnimation.animation.Play("creatureX_crate_animation");
				crateWithAnimation.audio.Play();
			}
			yield return new WaitForSeconds(0.2f);
		}
		crateWithAnimation.animation.Stop();
		crateWithAnimation.audio.Stop();
		
		creatX.findNextRP();
		// The creature faces the next point: x scale 1 when that point is left of or level with
		// it, -1 otherwise.
		if (creatX.transformRP.position.x <= creatX.transformCreature.position.x)
		{creatX.transformCreature.localScale = new Vector3(  1, creatX.transformCreature.localScale.y, creatX.transformCreature.localScale.z);}
			else {creatX.transformCreature.localScale = new Vector3( -1, creatX.transformCreature.localScale.y, creatX.transformCreature.localScale.z);}
		
		creatX.turned_out();
	}

}
