/*
 * Keeps the set of creatures inside a trigger area and passes enter, update and exit events to
 * overridable hooks that are empty here. Awake registers the trigger and sets its sensitivity to
 * half the transform scale.
 */
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class CreatureXTrigger : TriggerBasic
{
	public List<CreatureX> creaturesInTrigger;
	
	public CreatureXTrigger()
	{
		creaturesInTrigger = new System.Collections.Generic.List<CreatureX>();
	}
	
	public virtual void Awake()
	{
		WW_ManageTriggersEvents.linkToInstance.registerCreatureXTrigger(this);
		// For example, an x scale of 4 gives a radius and sensitivityX of 2.
		sensitivityRadius = this.transform.localScale.x / 2;
		sensitivityX = this.transform.localScale.x / 2;
		sensitivityY = this.transform.localScale.y / 2;
	}

	public virtual void UpdateTrigger()
	{
		// Hooks must not add or remove creatures here, because changing a List during foreach
		// throws.
		foreach (CreatureX creature in this.creaturesInTrigger)
		{
			creatureTriggerUpdate(creature);
		}
	}
	
	public virtual void creatureTriggerUpdate(CreatureX creature)
	{
	}
	
	public virtual void creatureTriggerEnter(CreatureX creature)
	{
	}
	
	public virtual void creatureTriggerExit(CreatureX creature)
	{
	}

	public override bool triggerEnter(CreatureX creature)
	{
		// A creature already in the list is ignored, and the call returns false.
		if (!this.creaturesInTrigger.Contains(creature))
		{
			UnityEngine.Debug.Log((":MONSTER (+)triggerEnter" + " (" + this.GetType().ToString()) + ")");
			this.creaturesInTrigger.Add(creature);
			this.creatureTriggerEnter(creature);
			return true;
		}
		else
			return false;
	}

	public override bool triggerExit(CreatureX creature)
	{
		UnityEngine.Debug.Log((":MONSTER (-)triggerExiting..." + " (" + this.GetType().ToString()) + ")");
		// The exit hook runs while the creature is still in the list.
		creatureTriggerExit(creature);
		this.creaturesInTrigger.Remove(creature);
		return true;
	}
}
