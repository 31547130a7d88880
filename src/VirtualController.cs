/*
 * Turns on-screen buttons, a virtual joystick and the MogaMovement vector into HandlePlayerInput's
 * static fields once per frame. Button callbacks only store a one-letter code in current_button;
 * Update publishes it as CURRENT_BUTTON_DOWN for a single frame and then clears both, raising
 * ACTION_KEY_PRESSED for "O". Stick values past the dead zone become human and ghost forces, with
 * full ghost force and running past 0.9. LastTouch counts up while idle and is reset by any input.
 */
using System;
using UnityEngine;

 
[Serializable]
public class VirtualController : MonoBehaviour
{
    public CNAbstractController MovementJoystick;
	
	public UIPanel JoystickPanel;
	
	public BoxCollider TouchCollider;

	[NonSerialized]
	public static string current_button = string.Empty;
	
	public object debugCrntBtn;

	/// <summary>
	/// Starting above 10 keeps the idle counter stopped until the first input.
	/// </summary>
	public float LastTouch = 11.1f;

	[NonSerialized] 
	public static float deadZone = 0.1f;
	

	
	public virtual void AButtonPressed()
    {
		current_button = "O";
	}
	
	public virtual void BButtonPressed()
    {
		current_button = "A";
	}
	
	public virtual void XButtonPressed()
    {
		current_button = "Q";
	}
	
	public virtual void YButtonPressed()
    {
		current_button = "Y";
	}
	
	public virtual void ScreenTouched()
	{
		JoystickPanel.alpha = 1;
		LastTouch=0;
	}
	
	public Button_ChangeForm_StateController ChangeFormButton;
	public Button_Inventory_StateController InventoryButton;
	public Button_Use_StateController InspectButton;

	private UIButton _changeFormButton;
	
	public virtual void Start() 
	{
		_changeFormButton =  (UIButton) ChangeFormButton.GetComponent(typeof(UIButton));
	}


	public Vector3 MogaMovement = Vector3.zero;

	public virtual void SetMogaMovement(Vector3 vector)
	{
		MogaMovement = vector;
	}

	
	public virtual void Update()
	{		
		// While paused or not in game, every button state is reset and the touch collider is
		// disabled.
		if(SavedSettings.IsGamePaused || !SavedSettings.IsGameOn) {
			LastTouch = 11;
			current_button = string.Empty;	
			HandlePlayerInput.ACTION_KEY_PRESSED = false;
			HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
			TouchCollider.enabled = false;

		}
		else {
			if(!TouchCollider.enabled) TouchCollider.enabled = true;
			// Escape key is taken  as the Menu button on the VKT
			if(Input.GetKey(KeyCode.Escape)) {
				current_button = "A";
			}		


		
		_changeFormButton.isEnabled = Player.canSwitchForm;
		
		// A new code is forwarded once; on the next frame it matches and everything is cleared, so
		// a press lasts one frame, e.g. a B press sets CURRENT_BUTTON_DOWN to "A" and the frame
		// after clears it.
		if(HandlePlayerInput.CURRENT_BUTTON_DOWN != current_button)
		{
			LastTouch=0;
			HandlePlayerInput.CURRENT_BUTTON_DOWN = current_button;
			if(current_button=="O") HandlePlayerInput.ACTION_KEY_PRESSED = true;
		}
		else
		{		
			current_button = string.Empty;	
			HandlePlayerInput.ACTION_KEY_PRESSED = false;
			HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
		}
		
		//Updating the movement VKT	
		Vector3 t = new Vector3(MovementJoystick.GetAxis("Horizontal"),MovementJoystick.GetAxis("Vertical"),MovementJoystick.GetAxis("Vertical"));

		if(MogaMovement != Vector3.zero)
		{
			t = MogaMovement;
		}
		else
		{
			Debug.Log(MogaMovement);
		}

		// All forces are zeroed each frame so a released stick leaves no force behind.
		HandlePlayerInput.FORCE_LEFT_HUMAN=0;
		HandlePlayerInput.FORCE_RIGHT_HUMAN=0;
		HandlePlayerInput.FORCE_UP_HUMAN = 0;
		HandlePlayerInput.FORCE_DOWN_HUMAN=0;
		HandlePlayerInput.FORCE_RIGHT_GHOST=0;
		HandlePlayerInput.FORCE_LEFT_GHOST = 0;
		HandlePlayerInput.FORCE_UP_GHOST = 0;
		HandlePlayerInput.FORCE_DOWN_GHOST = 0;
		
		//X Axis
		if(t.x > deadZone)
		{
			LastTouch =0;
			// Human force is scaled down by 1.6; e.g. t.x 0.8 gives 0.5 human and 0.6 ghost, while
			// 0.95 gives about 0.59 human, ghost 1 and running.
			HandlePlayerInput.FORCE_RIGHT_HUMAN=t.x/1.6f;
			if(t.x > .9f)
				HandlePlayerInput.FORCE_RIGHT_GHOST=1;
			else
				HandlePlayerInput.FORCE_RIGHT_GHOST=.6f;
		}
		else if(t.x < - deadZone)
		{
			LastTouch =0;
			HandlePlayerInput.FORCE_LEFT_HUMAN=t.x/1.6f;
			if(t.x < -.9f)
				HandlePlayerInput.FORCE_LEFT_GHOST=-1;
			else
				HandlePlayerInput.FORCE_LEFT_GHOST=-.6f;
		}
		
		//Y Axis
		if(t.z > deadZone)
		{
			LastTouch =0;
			HandlePlayerInput.FORCE_UP_HUMAN=t.y/1.6f;
			if(t.z > .9f)
				HandlePlayerInput.FORCE_UP_GHOST=1;
			else
				HandlePlayerInput.FORCE_UP_GHOST=.6f;
		}
		else if(t.z < -deadZone)
		{
			LastTouch =0;
			HandlePlayerInput.FORCE_DOWN_HUMAN=t.y/1.6f;			
			if(t.z < -.9f)
				HandlePlayerInput.FORCE_DOWN_GHOST=-1;
			else
				HandlePlayerInput.FORCE_DOWN_GHOST=-.6f;
		}
		


		// Run
		if(t.x > .9f || t.x < -.9f) {
			HandlePlayerInput.IS_RUN_BUTTON_DOWN = true;
		} else {
			HandlePlayerInput.IS_RUN_BUTTON_DOWN = false;
		}

		// handleControllerInput runs only when every force is zero, that is, when there is no
		// stick input this frame.
		if(HandlePlayerInput.FORCE_LEFT_HUMAN == 0 && HandlePlayerInput.FORCE_RIGHT_HUMAN == 0 && HandlePlayerInput.FORCE_UP_HUMAN == 0 && HandlePlayerInput.FORCE_DOWN_HUMAN == 0 && HandlePlayerInput.FORCE_RIGHT_GHOST == 0 && HandlePlayerInput.FORCE_LEFT_GHOST == 0 && HandlePlayerInput.FORCE_UP_GHOST == 0 && HandlePlayerInput.FORCE_DOWN_GHOST == 0)
			HandlePlayerInput.Current.handleControllerInput();		
		}
				

			
		
		//Auto fade of Joystick
		if(LastTouch>10) return;
		LastTouch+=0.1f;


		
	}
	
	public virtual void Main()
	{
	}


	
}
