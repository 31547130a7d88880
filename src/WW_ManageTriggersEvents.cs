/*
 * Keeps scene-wide lists of player triggers and creature triggers and checks them against
 * positions every unpaused frame. Floor switches are handled first: they are pushed or released by
 * overlapping movables and by the player's human form. Next each player trigger's circle or
 * rectangle area is tested against the active player form. Triggers in range go into the static
 * triggersActive list, and those out of range are removed with triggerExit. triggerEnter is then
 * called on every active trigger every frame. Creatures are tested against creature triggers the
 * same way, and each active creature trigger gets UpdateTrigger. Awake must run first, because
 * other code reaches the manager through linkToInstance.
 */
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using System.Linq; 

[System.Serializable]
public class WW_ManageTriggersEvents : MonoBehaviour{ 
	bool debugDrawLines = true;
	
	[System.NonSerialized]
	public static WW_ManageTriggersEvents linkToInstance = null;
	[System.NonSerialized]
	public static List<TriggerBasic> triggersActive = new List<TriggerBasic>();
	[System.NonSerialized]
	public static List<CreatureXTrigger> creatureXTriggersActive = new List<CreatureXTrigger>();

	
	List<TriggerBasic> triggersHolder = new List<TriggerBasic>();
	List<TriggerFloorSwitch> triggersFloorSwitchHolder = new List<TriggerFloorSwitch>();
	List<TriggerMovable> triggersMovableHolder = new List<TriggerMovable>();
	
	List<CreatureX> creaturesX = new List<CreatureX>();
	List<CreatureXTrigger> triggersCreatureX = new List<CreatureXTrigger>();
	
	
	public virtual void  Awake (){
		linkToInstance = this;
	}
	
	public virtual void  registerTrigger ( TriggerBasic trigg  ){
		triggersHolder.Add ( trigg );
		// Matching compares exact runtime type names, so a subclass of either trigger type goes
		// only into triggersHolder.
		if( trigg.GetType().ToString() == "TriggerFloorSwitch" )
			triggersFloorSwitchHolder.Add ( (trigg as TriggerFloorSwitch) );
		if( trigg.GetType().ToString() == "TriggerMovable" )
			triggersMovableHolder.Add ( (trigg as TriggerMovable) );
	}
	
	public virtual void  unregisterTrigger ( TriggerBasic trigg  ){
		triggersHolder . Remove ( trigg ) ;
		// The trigger gets triggerExit if it was still active.
		unregisterActiveTrigger ( trigg );
	}
	
	/// <summary>
	/// Rejects triggers whose triggerReacts is false and removes them if active. Also rejects a
	/// trigger already listed, or one whose button matches an active trigger's button unless that
	/// button is KEY_TRIGGER_NA. So of two in-range triggers on the same button, the first
	/// evaluated wins until it leaves.
	/// </summary>
	public virtual void  registerActiveTrigger ( TriggerBasic trigg  ){
		if ( ! trigg.triggerReacts () )
		{
			unregisterActiveTrigger ( trigg );
		}
		else
		{
		for(int i=0; i < triggersActive.Count(); i++ )
		{
			if ( trigg == triggersActive[i] )
			{
				return ;
			}
			if ( (trigg.myButton == triggersActive[i].myButton) && (trigg.myButton != HandlePlayerInput.KEY_TRIGGER_NA) )
			{
				return ;
			}
		}
		triggersActive.Add ( trigg );
		}
	}
	
	public virtual void  unregisterActiveTrigger ( TriggerBasic trigg  ){
		// The Contains check makes the per-frame calls for out-of-range triggers cost nothing
		// unless the trigger was active. triggerExit therefore fires once per departure.
		if ( triggersActive.Contains ( trigg ) )
		{
			if ( trigg != null )
			{
				trigg.triggerExit ();
			}
			triggersActive . Remove ( trigg ) ;
		}
	}
	
	/// <summary>
	/// Calls triggerExit on every active trigger except TriggerLight and TriggerSoundArea, but does
	/// not remove any from the list itself. When there were active triggers, Update runs right away
	/// so the range pass re-evaluates them. That requires linkToInstance to be set.
	/// </summary>
	public static void  releaseAllActiveTriggers (){
		Debug.Log (RuntimeServices.op_Addition (":TRIGGERS releasing All Active Triggers (except Triggerlight & TriggerSoundArea) ",  triggersActive.Count()) );
		var prevCount = triggersActive.Count();
		for(int i = triggersActive . Count ( ) - 1; i >= 0; i--)
		{
			if( ! (triggersActive[i].GetType() == typeof(TriggerLight))  &&
				! (triggersActive[i].GetType() == typeof(TriggerSoundArea)) )
			{
				Debug . Log ( RuntimeServices.op_Addition (
					RuntimeServices.op_Addition (
						RuntimeServices.op_Addition (  ":TRIGGERS Releasing trigger [" ,  i ) ,  "]...." ),  triggersActive[i]) );
				triggersActive[i] . triggerExit ( ) ;
				Debug . Log ( RuntimeServices.op_Addition (
					RuntimeServices.op_Addition (  ":TRIGGERS Released trigger..[" ,  i ) ,  "]") );
			}
		}
		Debug . Log ( RuntimeServices.op_Addition (  ":TRIGGERS releasing All Active Triggers --- released " ,  triggersActive.Count()) ) ;
		if(prevCount > 0)
			linkToInstance.Update();
	}
	
	/// <summary>
	/// Each removal shifts the list while the index still advances, so one pass removes every other
	/// entry. Recursion repeats until empty. With [a,b,c,d,e], pass one removes a, c and e, pass
	/// two removes b, and pass three removes d.
	/// </summary>
	public  virtual void  releaseAndUnregisterAllTriggers (){
		for(int i=0; i<triggersHolder.Count(); i++ )
		unregisterTrigger (  triggersHolder[i] ) ;
		if ( triggersHolder.Count () > 0 )
		{
			releaseAndUnregisterAllTriggers ();
		}
		else
		{
			triggersActive . Clear ( ) ;
			triggersHolder.Clear();
			triggersFloorSwitchHolder.Clear();
			triggersMovableHolder.Clear();
		}
	}
	

	public void registerCreatureX(CreatureX creature)
	{
		creaturesX.Add(creature);
	}
	
	public void registerCreatureXTrigger(CreatureXTrigger creatureTrigger)
	{
		triggersCreatureX.Add(creatureTrigger);
	}

	/// <summary>
	/// The trigger is listed once, but triggerEnter is called for the creature on every frame it is
	/// inside.
	/// </summary>
	public virtual void  registerActiveCreatureTrigger ( CreatureXTrigger creatureTrigg  ,  CreatureX creature  ){
		bool has_already = false;
		for(int i=0; i<creatureXTriggersActive.Count(); i++ )
		{
			if ( creatureTrigg == creatureXTriggersActive[i] )
			{
				has_already=true;
				break;
			}
		}
		if( ! has_already )
			creatureXTriggersActive.Add ( creatureTrigg );
		creatureTrigg.triggerEnter(creature);
	}
	
	/// <summary>
	/// A trigger shared by several creatures stays active until its creaturesInTrigger list is
	/// empty after an exit.
	/// </summary>
	public virtual void  unregisterActiveCreatureTrigger ( CreatureXTrigger creatureTrigg  ,  CreatureX creature){
		if ( creatureXTriggersActive.Contains ( creatureTrigg ) )
		{
					
			if ( (creatureTrigg != null) && (creature != null))
			{
				if(creatureTrigg.creaturesInTrigger.Contains(creature))
					creatureTrigg.triggerExit ( creature );
				if(creatureTrigg.creaturesInTrigger.Count()==0)
					creatureXTriggersActive.Remove ( creatureTrigg );
			}
		}
	}
	
	public virtual void  Update (){
		// When paused nothing is evaluated, including creature triggers.
		if ( SavedSettings.IsGamePaused ) return;
		
		//IF FLOORSWITCHES
		for(int i=0; i<triggersFloorSwitchHolder.Count(); i++ )
		{
			var sw = triggersFloorSwitchHolder[i].reactArea;
			// The switch is released by movables only when none of them rests on it.
			bool movableOnSwitch = false;
			for(int j=0; j<triggersMovableHolder.Count(); j++ )
			{
				var mov = triggersMovableHolder[j].reactArea;
				// Box overlap treats localScale as full size. Centres must be closer than half the
				// summed sizes on both axes, for example |dx| < 1.5 for a switch of width 2 and a
				// movable of width 1.
				if(	Mathf.Abs (  sw.transform.position.x - mov.transform.position.x ) < 
					(sw.transform.localScale.x/2 + mov.transform.localScale.x/2) &&
					Mathf.Abs (  sw.transform.position.y - mov.transform.position.y ) < 
					(sw.transform.localScale.y/2 + mov.transform.localScale.y/2) ) 
				{
					movableOnSwitch = true;
					// The flooredByMovable flag makes pushSwitch and unpushSwitch fire only on
					// changes, and any one overlapping movable keeps the switch down.
					if( ! triggersFloorSwitchHolder[i].flooredByMovable )
						triggersFloorSwitchHolder[i].pushSwitch ( TriggerFloorSwitch.MOVABLE );
					if ( debugDrawLines )
						Debug . DrawLine ( mov.transform.position ,  sw.transform.position ,  Color.white ) ;
				}
				else{
					if ( debugDrawLines )
						Debug . DrawLine ( mov.transform.position ,  sw.transform.position ,  Color.red ) ;
				}
			}
			if( ! movableOnSwitch && triggersFloorSwitchHolder[i].flooredByMovable)
				triggersFloorSwitchHolder[i].unpushSwitch ( TriggerFloorSwitch.MOVABLE );
			
			TriggerFloorSwitch trigg = triggersFloorSwitchHolder[i];
			// The player test uses the human form's position and applies only to switches that
			// react to the human or to both.
			if ( trigg.sensitivityX > Mathf.Abs ( trigg.transform.position.x - Player.humanFormObject . transform . position . x ) &&
				trigg.sensitivityY > Mathf.Abs ( trigg.transform.position.y - Player.humanFormObject . transform . position . y ) &&
				trigg.isActive && trigg.gameObject.activeInHierarchy &&
				(trigg.triggerCollider == TriggerBasic.triggerReactsWith.human || trigg.triggerCollider == TriggerBasic.triggerReactsWith.both) ) 
			{
				if( ! trigg.flooredbByPlayer )
					trigg.pushSwitch ( TriggerFloorSwitch.PLAYER );
				if ( debugDrawLines )
					Debug . DrawLine ( Player.activeFormObject.transform.position ,  sw.transform.position ,  Color.white ) ;
			}
			else{
				if( trigg.flooredbByPlayer )
					trigg.unpushSwitch ( TriggerFloorSwitch.PLAYER );
			}
			
		}
		
		// Reset to 0 on every unpaused frame, before the trigger passes run.
		Player . crntGlowStrength = 0;
		if ( Player.activeFormObject )
		{
		for(int i=0; i<triggersHolder.Count(); i++ )
		{
			TriggerBasic trigg = triggersHolder[i];
			// While input is disabled only amulet, light and sound-area triggers are evaluated.
			// Others keep whatever active state they had and still receive triggerEnter below.
			if ( Player.inputDisabled )
			if ( trigg.GetType() != typeof(TriggerAmulet) && trigg.GetType() != typeof(TriggerLight) && trigg.GetType() != typeof(TriggerSoundArea) ) continue;
			
			if(trigg . sensitivityArea == TriggerBasic.sensitivityAreaOpts.circle)
			{
				//CIRCLE TRIGGER
				var dist = Vector2.Distance ( trigg.transform.position ,  Player.activeFormObject . transform . position );
					
				if ( dist > trigg.sensitivityRadius )
				{
					unregisterActiveTrigger ( trigg );
				}
				else
				{
					if ( trigg . isActive && trigg . gameObject.activeInHierarchy )
					{
						registerActiveTrigger ( trigg );
						if ( debugDrawLines )
							Debug . DrawLine ( trigg.transform.position ,  Player.activeFormObject.transform.position ,  Color.red ) ;
					}
					else
					{
						unregisterActiveTrigger ( trigg );
					}
				}
			}
			else if (trigg.sensitivityArea == TriggerBasic.sensitivityAreaOpts.rectangle)
			{
				//RECT TRIGGER
				if ( trigg.sensitivityX > Mathf.Abs ( trigg.transform.position.x - Player.activeFormObject . transform . position . x ) &&
					trigg.sensitivityY > Mathf.Abs ( trigg.transform.position.y - Player.activeFormObject . transform . position . y ) &&
					trigg.isActive && trigg.gameObject.activeInHierarchy )
				{
					registerActiveTrigger ( trigg );
					if ( debugDrawLines )
						Debug . DrawLine ( trigg.transform.position ,  Player.activeFormObject.transform.position , Color.red ) ;
				}
				else
				{
					unregisterActiveTrigger ( trigg );
				}
			}
		}
		
		// triggerEnter runs on each frame the trigger is active, not just on entry. The null check
		// skips destroyed triggers.
		for(int i=0; i<triggersActive.Count(); i++ )
		{
			TriggerBasic trigg = triggersActive[i];
			if(trigg){
			trigg . triggerEnter ( ) ;
			if ( debugDrawLines )
				Debug . DrawLine ( trigg.transform.position ,  Player.activeFormObject.transform.position ,  Color.green ) ;
			}
		}
		}
		
		//CREATURE TRIGGERS
		for(int i=0; i<creaturesX.Count(); i++)
		{
			// Every creature is tested against every creature trigger, so the cost is creatures
			// times triggers per frame.
			CreatureX cre = creaturesX[i];
			GameObject creObj = cre.creatureObj;
			for(int j=0; j<triggersCreatureX.Count(); j++)
			{
				CreatureXTrigger trigg = triggersCreatureX[j];

				if(trigg . sensitivityArea == TriggerBasic.sensitivityAreaOpts.circle)
				{
					//CIRCLE TRIGGER --------------------------
				
					float dist = Vector2.Distance ( trigg.transform.position ,  creObj.transform.position );
					if ( dist > trigg.sensitivityRadius )
					{
						unregisterActiveCreatureTrigger( trigg,  cre);
						if ( debugDrawLines )
							Debug . DrawLine ( trigg.transform.position ,  creObj.transform.position ,  Color.magenta ) ;
					}
					else
					{
						// An inactive circle trigger within range is left as it is, neither
						// registered nor unregistered.
						if ( trigg.isActive && trigg.gameObject.activeInHierarchy)
						{
							registerActiveCreatureTrigger ( trigg,  cre );
							if ( debugDrawLines )
							Debug . DrawLine ( trigg.transform.position ,  creObj.transform.position ,  Color.blue ) ;
						}
					}
				}
				else if(trigg . sensitivityArea == TriggerBasic.sensitivityAreaOpts.rectangle)
				{
					//RECT TRIGGER ----------------------------------
					if ( trigg.sensitivityX > Mathf.Abs ( trigg.transform.position.x - creObj . transform . position . x ) &&
						trigg.sensitivityY > Mathf.Abs ( trigg.transform.position.y - creObj . transform . position . y ) &&
						trigg.isActive && trigg.gameObject.activeInHierarchy )
					{
						registerActiveCreatureTrigger ( trigg,  cre );
						if ( debugDrawLines )
							Debug . DrawLine ( trigg.transform.position ,  creObj.transform.position ,  Color.blue ) ;
					}
					else
					{
						unregisterActiveCreatureTrigger ( trigg,  cre );
						if ( debugDrawLines )
							Debug . DrawLine ( trigg.transform.position ,  creObj.transform.position ,  Color.magenta ) ;
					}
				}
			}
		}
		
		//Update all active triggers
		for(int k=0; k<creatureXTriggersActive.Count(); k++ )
		{
			// UpdateTrigger runs once per frame for each active creature trigger, however many
			// creatures are inside it.
			CreatureXTrigger trigg = creatureXTriggersActive[k];
			if(trigg){
				trigg.UpdateTrigger();
			}
		}
	}
	
	/// <summary>
	/// Type matching uses exact runtime type names, as in registerTrigger.
	/// </summary>
	public virtual UnityScript.Lang.Array  getTriggersOfType ( string type  ){
		var triggersArray = new UnityScript.Lang.Array();
		for(int i=0; i<triggersHolder.Count(); i++ )
		if ( triggersHolder[i].GetType().ToString()  ==  type )
		triggersArray.Push ( triggersHolder[i] );
		return triggersArray;
	}
		
	
	
	/// <summary>
	/// Clearing matters for the static list, which would otherwise carry stale triggers into the
	/// next scene.
	/// </summary>
	public virtual void  OnDestroy (){
		Debug . Log ( ":TRIGGERS Cleaning scene...unregistering triggers" ) ;
		releaseAndUnregisterAllTriggers ();
		creaturesX.Clear();
		triggersCreatureX.Clear();
		creatureXTriggersActive.Clear();
	}
	
}
