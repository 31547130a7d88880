/*
 * Keeps a floor switch down while the player or a movable object rests on it, with one flag per
 * actor, so the switch rises only when both have left. Player entry and exit arrive through
 * triggerEnter and triggerExit, and other callers pass any other actor string to pushSwitch and
 * unpushSwitch. Those two methods run the linked game actions on every call, but they change the
 * graphics only on the first press and the last release.
 */
using UnityEngine;

[System.Serializable]
public class TriggerFloorSwitch : TriggerBasic
{
	public GameObject graphics;
	[HideInInspector]
	public GameObject reactArea;
	public bool flooredbByPlayer;
	public bool flooredByMovable;
	public bool hideGraphics;
	[System.NonSerialized]
	public static string PLAYER = "PLAYER";
	[System.NonSerialized]
	public static string MOVABLE = "MOVABLE";
	public WW_Game_Action pushedAction;
	public WW_Game_Action unPushedAction;
	private float startTime;
	// for showing message
	public bool showMessage;

	public override void Awake()
	{
		base.Awake();
		reactArea = gameObject;
		myButtonMsg = string.Empty;
		// startTime records the Awake time so that pushSwitch can skip the sound and message for
		// one second: with startTime 0, a push at 0.5 s is silent and a push at 1.2 s plays them.
		startTime = Time.time;
		if (this.sensitivityArea == sensitivityAreaOpts.circle)
		{
			Debug.LogError("Sorry, TriggerMovable supports only 'rectangle' as it 'sensitivity area'. In object: "+this.transform.root.gameObject.name, this.gameObject);
		}

	}

	public override bool  triggerEnter()
	{
		if (base.triggerEnter())
		{
			pushSwitch(PLAYER);
			return true;
		}
		return false;
	}

	public override bool  triggerExit()
	{
		// Leaving while in ghost form keeps the player flag set, so the switch stays down.
		if (Player.activeForm == Player.FORM_GHOST)
		{
			return false;
		}

		if (base.triggerExit())
		{
			unpushSwitch(PLAYER);
			return true;
		}

		return false;
	}

	public virtual void  pushSwitch(string actor)
	{
		Debug.Log("PUSH!" + actor);
		if (pushedAction)
			pushedAction.perform();
		
		bool wasPushed = isBeingPushed();
		// Any actor string other than PLAYER is recorded as the movable.
		if (actor == PLAYER)
		{
			flooredbByPlayer = true;			
		}
		else 
		{
			flooredByMovable = true;	
		}
		// Once either actor holds the switch down, a second push only records that actor and fires
		// pushedAction again; the graphics stay as they are.
		if (wasPushed)
			return;
		graphics.SetActive(false);
		if (showMessage && (!(startTime + 1 >= Time.time))  )
		{
			audio.Play();
			ScreenMessages.showShortMessage("TRIGGER_FLOORSWITCH");
		}
		Debug.Log(":TRIGGERS Floor switch DOWN [" + flooredbByPlayer + "][" + flooredByMovable + "]");
			
	}

	public virtual void  unpushSwitch(string actor)
	{
		Debug.Log("UNPUSH!" + actor);
		if (unPushedAction)
			unPushedAction.perform();
		
		if (actor == PLAYER)
		{
			// A release by an actor that was not holding the switch still runs unPushedAction, but
			// it changes nothing else.
			if (!flooredbByPlayer)
				return;
			flooredbByPlayer = false;
		}
		else
		{
			if (!flooredByMovable)
				return;
			flooredByMovable = false;
		}
		if (isBeingPushed())
			return;
		// The graphics come back only when neither flag is set, and hideGraphics keeps them hidden
		// after the release.
		if (!hideGraphics)
			graphics.SetActive(true);
		Debug.Log(":TRIGGERS Floor switch UP [" + flooredbByPlayer + "][" + flooredByMovable + "]");
	}

	public virtual bool  isBeingPushed()
	{
		return (flooredbByPlayer || flooredByMovable);
	}
}
