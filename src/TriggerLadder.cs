/*
 * Lowers the parent object by 0.85 units over one second with an ease-in sine tween. It disables
 * player input and calls actionComplete when the tween ends. Right after starting the tween the
 * trigger turns itself off, so it fires only once.
 */
using UnityEngine;

[System.Serializable]
public class TriggerLadder : TriggerBasic
{
	public override void Start ()
	{
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_LADDER_LOWER",myButton);
	}
	
	public override void activateTrigger ()
	{
		Transform ladderPos = this.transform.parent.gameObject.transform;
		Player.disableInputAndCollision(true);
		Holoville.HOTween.TweenParms myTX = new Holoville.HOTween.TweenParms().Prop("position", new Vector3(ladderPos.position.x , ladderPos.position.y - 0.85f , ladderPos.position.z) ).Ease(Holoville.HOTween.EaseType.EaseInSine).OnComplete(actionComplete) ;	
		Holoville.HOTween.HOTween.To(this.transform.parent.gameObject.transform ,1,myTX)  ;	
		this.isActive = false;
		deactivateTrigger();
	}
}
