using System;
using UnityEngine;

/// <summary>
/// Base of every zone the player meets. It registers with WW_ManageTriggersEvents, which tests it
/// against the active form each frame and calls triggerEnter (every frame while inside) and
/// triggerExit; the player's button runs preActivateTrigger, which Player dispatches.
/// </summary>
[Serializable]
public class TriggerBasic : MonoBehaviour
{
	public enum sensitivityAreaOpts {circle, rectangle};
	public enum triggerReactsWith {none, human, ghost, both};
	
	public sensitivityAreaOpts sensitivityArea = sensitivityAreaOpts.rectangle;
	public float sensitivityRadius;
	public float sensitivityX;
	public float sensitivityY;
	public triggerReactsWith triggerCollider = triggerReactsWith.both;
	
	// A trigger with no button of its own shares "NA" with any number of others.
	public string myButton = HandlePlayerInput.KEY_TRIGGER_NA;
	public string myButtonMsg = string.Empty;
	
	[HideInInspector]
	public bool triggerEntered = false;
	
	protected bool _isActive = true;
	public virtual bool isActive { get { return _isActive; } set { _isActive = value; } }
	public virtual bool isPossessed { get; set; }
	
	public GameObject[] references = new GameObject[0];
	public AudioSource audioSourceLink;
	
	[HideInInspector]
	public bool loadedFromSavedState = false;
	[HideInInspector]
	public string ObjParentAndName;
	
	public bool needItemToActivate = false;
	public string itemUsedToActivate = string.Empty;
	public AudioClip itemSoundWhenYesItem;
	public AudioClip itemSoundWhenNoItem;
	public string itemMsgWhenNoItem = string.Empty;
	
	public bool playInspectAnimation = false;
	public AudioClip emoteOnTriggerEnter;
	[HideInInspector]
	public bool emoteOnTriggerEnterPlayed = false;
	
	//------------------
	// INIT
	//------------------
	public virtual void Awake() {
		// The zone is the object's scale: a scale of 2 reaches 1 to each side.
		if (sensitivityRadius == 0) sensitivityRadius = transform.localScale.x / 2;
		if (sensitivityX == 0) sensitivityX = transform.localScale.x / 2;
		if (sensitivityY == 0) sensitivityY = transform.localScale.y / 2;
		if (!audioSourceLink) audioSourceLink = audio;
		ObjParentAndName = transform.root.name + ">" + name + ">" + Application.loadedLevelName;
		WW_ManageTriggersEvents.linkToInstance.registerTrigger(this);
	}
	
	public virtual void Start() {}
	public virtual void Update() {}
	public virtual void LateUpdate() {}
	public virtual void FixedUpdate() {}
	
	/// <summary>Whether the active form is one this trigger reacts to.</summary>
	public bool triggerReacts() {
		if (triggerCollider == triggerReactsWith.both) return true;
		if (triggerCollider == triggerReactsWith.human) return Player.activeFormObject == Player.humanFormObject;
		if (triggerCollider == triggerReactsWith.ghost) return Player.activeFormObject == Player.ghostFormObject;
		return false;
	}
	
	//------------------
	// called every frame while the player is inside; true only on the first call of an entry
	//------------------
	public virtual bool triggerEnter() {
		if (triggerEntered) return false;
		triggerEntered = true;
		ScreenMessages.showInstruction(this, true);
		if (emoteOnTriggerEnter && !emoteOnTriggerEnterPlayed) {
			Player.playEmoteSound(emoteOnTriggerEnter);
			emoteOnTriggerEnterPlayed = true;
		}
		return true;
	}
	
	public virtual bool triggerExit() {
		if (!triggerEntered) return false;
		triggerEntered = false;
		deactivateTrigger();
		return true;
	}
	
	public virtual bool triggerEnter(CreatureX creature) { return false; }
	public virtual bool triggerExit(CreatureX creature) { return false; }
	
	//------------------
	// dispatched by the player on this trigger's button
	//------------------
	public virtual void preActivateTrigger() {
		if (needItemToActivate) {
			// The item is used up; without it the trigger says so.
			if (Inventory.getInvItem(itemUsedToActivate)) {
				playClip(itemSoundWhenYesItem);
				activateTrigger();
			} else {
				playClip(itemSoundWhenNoItem);
				ScreenMessages.showShortMessage(itemMsgWhenNoItem);
			}
			return;
		}
		doPlayInspectAnimation();
		activateTrigger();
	}
	
	void playClip(AudioClip clip) {
		if (clip && audio) {
			audio.clip = clip;
			audio.Play();
		}
	}
	
	public virtual void activateTrigger() {
		Debug.Log(":TRIGGERS activateTrigger (" + GetType() + ") " + ObjParentAndName);
	}
	
	public virtual void deactivateTrigger() {
		ScreenMessages.showInstruction(this, false);
	}
	
	/// <summary>End of a scripted move (a tween's OnComplete): input comes back.</summary>
	public virtual void actionComplete() {
		Player.disableInputAndCollision(false);
	}
	
	public void doPlayInspectAnimation() {
		if (playInspectAnimation) Player.changeAnimation("Inspect");
	}
	
	/// <summary>The trigger stops for good; its object and saved data stay.</summary>
	public virtual void destroy() {
		isActive = false;
		ScreenMessages.showInstruction(this, false);
		if (WW_ManageTriggersEvents.linkToInstance) WW_ManageTriggersEvents.linkToInstance.unregisterTrigger(this);
	}
}
