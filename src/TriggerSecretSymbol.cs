using System;
using UnityEngine;

/// <summary>
/// Symbol that glows and can be read only while the ring item is held.
/// </summary>
[Serializable]
public class TriggerSecretSymbol : TriggerMessage  //glow, script check in update, doesn't check any sensitiveness (collisions etc)
{
	public tk2dSprite glowSprite;
	
	public bool hasRing=false;
	
	public WW_Game_Action onReadAction;
	//------------------
	// INIT
	//------------------ 
	public override void Start() {
		
		base.Start();		

		// Ring ownership is checked only at start, so gaining the ring later has no effect until
		// checkIfGotRing runs again.
		checkIfGotRing();//lame nonefficient way to determine everytime
	}
	
	//------------------ 
	// check after every of my interactions - if have ring, i can see
	//------------------ 	
	public virtual void checkIfGotRing(){
				
		if(Inventory.getInvItem(ItemPickup.itemType.WORTHAMRING+"",true)){
			hasRing=true;
			isActive=true;
		}
		else 
		{
			hasRing=false;
			isActive=false;
		}

	}


	//------------------ 
	//-- check if enabled
	//------------------ 	
	public override void Update() {
		
		//will be always hidden, when human, or when turning to human, including - i need the ring
		if(!Player.ghostFormObject || !hasRing) 
		{
			// Hidden without a ghost or the ring; isActive is not checked here.
			glowSprite.color = new Color(glowSprite.color.r,glowSprite.color.g,glowSprite.color.b,0);	//human eyes don't see glop
		}
		else {
			float dist = Vector2.Distance(Player.ghostFormObject.transform.position,this.transform.position);
			if(dist<0) dist=0;
				
			// Alpha 1.2 at the symbol and 0 at 2.4 units; beyond that it goes negative, and it is
			// not clamped.
			float alpha = 1.2f - (dist/2);//***parse time var
		
			glowSprite.color = new Color(glowSprite.color.r,glowSprite.color.g,glowSprite.color.b,alpha);//increase color singal strength
		}
	}
	
	//------------------
	// dispatched by HandlePlayerInput, onInteraction!
	//------------------
	public override void activateTrigger (){
		base.activateTrigger();//show message
		
		//trigger flag in LIBRARY room
		if(onReadAction) onReadAction.perform();					
	}
}
