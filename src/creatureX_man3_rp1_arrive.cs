/*
 * Hides the linked creature in its hole at a route point until canLeaveHole becomes true, checking
 * every 0.2 s. It then picks the next route point, faces it and calls turned_out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class creatureX_man3_rp1_arrive : WW_Game_Action {
	
	public bool canLeaveHole = false;
	public float pauseHere = 3;
	
	public CreatureX creatX;
	
	public override void perform() {
		creatX = GetComponent<CreatureX_RP>().linkToCreatureParent;
		creatX.insideHole = true;
		creatX.isActive = false;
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
		
		// The pauseHere wait runs only if canLeaveHole is already true when hiding starts. If the
		// flag is set later, the creature leaves at the next check with no pause.
		if(canLeaveHole)
			yield return new WaitForSeconds(pauseHere);
		
		while (!canLeaveHole)
			yield return new WaitForSeconds(0.2f);
		
		creatX.findNextRP();
		
		if (creatX.transformRP.position.x <= creatX.transformCreature.position.x)
		{creatX.transformCreature.localScale = new Vector3(  1, creatX.transformCreature.localScale.y, creatX.transformCreature.localScale.z);}
			else {creatX.transformCreature.localScale = new Vector3( -1, creatX.transformCreature.localScale.y, creatX.transformCreature.localScale.z);}
		
		creatX.turned_out();
	}
	
}
