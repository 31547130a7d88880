using UnityEngine;

[System.Serializable]
public class TriggerWindow : TriggerBasic
{
	public bool isOpen = true;
	public GameObject windowOpenSpriteObj;
	public GameObject windowClosedSpriteObj;
	public GameObject windowBackgroundSpriteObj;
	public override void Start() {
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_WINDOW_OPEN_CLOSE", myButton);
		
		drawWindow();
	}
	
	public override void activateTrigger() {
		activateTrigger(false); //normal case
	}
	
	/// <summary>
	/// A forced call, which comes from loading a save, toggles the window and records its state but
	/// plays no sound.
	/// </summary>
	public virtual void activateTrigger(bool forced) {
		// This is a toggle, not a set, so calling it twice restores the starting state.
		isOpen = ! isOpen;
		drawWindow();
		
		if ( isOpen )
			GetComponent<SavedData>().dispatchEvent("open"); //this function is NOT called on Awake() and on trigger exit (methinks)
		else
			GetComponent<SavedData>().dispatchEvent("close");
		
		
		if ( ! forced ) //by outside scroll...
			audio.Play();
	}
	
	public virtual void drawWindow() { // visual aspect
		windowOpenSpriteObj.SetActive( isOpen );
		windowClosedSpriteObj.SetActive( ! isOpen );
		
		windowBackgroundSpriteObj.SetActive( isOpen );
		
	}
	
	/// <summary>
	/// Returning false keeps the game from pausing while the player is at the window.
	/// </summary>
	public override bool triggerEnter() {
		base.triggerEnter();
		
		//change button in virtual controller to "O":
		VirtualController virtController = HandlePlayerInput.Current.VirtualController.GetComponent<VirtualController>();
		virtController.InspectButton.SwitchToUseButton();
		
		return false; //NO PAUSE
	}
	
}
