/*
 * Toggles a closet sprite between frame 0, closed, and frame 1, open, on the use key. The starting
 * frame comes from isOpen.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerCloset : TriggerBasic {
	
	public bool isOpen ;
	public bool isOpenedByScript ;
	[HideInInspector]
	public bool ghostIsHere ;
	
	public GameObject closetSpriteObj ;
	private tk2dAnimatedSprite closetAni ;
	
	public TriggerCloset ()
	{
	}
	
	// Use this for initialization
	public override void Start ()
	{
		myButton = HandlePlayerInput.KEY_O ;
		
		// closetAni must be fetched here before any gotoFrame call, including the one just below.
		closetAni = closetSpriteObj.GetComponent<tk2dAnimatedSprite>() ;
		
		if(isOpen) {
			myButtonMsg = "Press "+myButton + " to close/open closet" ;
			gotoFrame(1);
		}
		else {
			myButtonMsg = "Press "+myButton + " to open/close close" ;
			gotoFrame(0);
		}
	}
	
	public override void activateTrigger ()
	{
		// JEZEL je ghost notet in closet
		if(isOpenedByScript && ghostIsHere || !isOpenedByScript && !ghostIsHere ) {
			if( isOpen){
				isOpen = false ;
				
				gotoFrame(0);
				
			}else{
				isOpen = true ;
				
				gotoFrame(1);
			}
		}
	}

	public virtual void gotoFrame (int frm)
	{
			closetAni.SetFrame(frm);
		}
	}
