/*
 * Runs a five-button puzzle shown while the player looks through a telescope. The first
 * activateTrigger opens the view and disables player input. Update then moves a highlight over
 * btnArray with vertical input, toggles the selected solution object with horizontal input, and
 * reads the trigger button again to close. Closing hides everything, compares which solutions are
 * visible with puzzleSolution, and performs actionCorrect or actionInorrect. Player.nextTriggTime
 * throttles input throughout.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[System.Serializable()]
public class TriggerTelescope : TriggerBasic
{
	
	
	public GameObject background;
	
	public GameObject[]btnArray;
	public GameObject[] solutions;
	public UnityScript.Lang.Array puzzleSolution = new UnityScript.Lang.Array(new object[] { false, true, false, true, true });
	public GameObject highlight;
	
	public GameObject stars; //telescope glow behind objects inside
	
	public GameObject starsBackground; //constellations sprite in background 
	public GameObject cloudsParticles;
	public GameObject rainParticles;
	
	
	bool telescopeOpen = false; //same as showtelescope (extra safeguard for damage/release events)
	int selected = 0;
	/// <summary>
	/// Starts out different from selected, so the first frame after opening runs selectButton,
	/// which places the highlight on button 0 and plays cursorMove.
	/// </summary>
	int lastSelected = 1;
	
	public WW_Game_Action actionCorrect;
	public WW_Game_Action actionInorrect;
	
	public bool disabledViaSecretDoor = false;
	
	public AudioSource toggleButton;
	public AudioSource successSound;
	public AudioSource telescopePopupSnd;
	public AudioSource cursorMove; 
	
	public override void Start()
	{
		
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_TELESCOPE_USE", myButton);
		
		
		showTelescope(false);
		
		if (disabledViaSecretDoor) isActive = false;
		
	}
	
	
	public override void Update(){
		
		if (telescopeOpen){
			if (Time.time > Player.nextTriggTime){

				
				if (Player.key_y > 0) selected--;
				if (Player.key_y < 0) selected++;
				
				// Selection wraps within the five buttons: key_y above zero while on 0 gives 4,
				// and key_y below zero while on 4 gives 0.
				if (selected < 0) selected = 4;
				if (selected >4) selected = 0;
				
				if (Player.key_x !=0) pushButton();
				
				if (selected != lastSelected)	selectButton();
				
				
				// pushButton and selectButton move nextTriggTime forward, so an activation in the
				// same frame as a move or toggle is refused by activateTrigger's own time check.
				if (HandlePlayerInput.CURRENT_BUTTON_DOWN  == myButton) activateTrigger();
				
				
				
			}
		}
		
	}
	
	public virtual void selectButton(){

		Debug.Log(":TRIGGERS Telescope selectButton.." + selected +", " + lastSelected);
		cursorMove.Play();
		lastSelected = selected;
		Player.nextTriggTime = Time.time + 0.2f; //make sure that the telescope controls don't change the selection but only push the button
		
		
		float newY = btnArray[selected].transform.position.y;
		Vector3 newPos = highlight.transform.position;
		newPos.y = newY;
		highlight.transform.position = newPos;
	}

	
	public virtual void pushButton(){
		Player.nextTriggTime = Time.time + 0.2f; 
		tk2dSprite  mySprite = btnArray[selected].GetComponent(typeof(tk2dSprite)) as tk2dSprite;
		
		string myName = mySprite.GetCurrentSpriteDef().name;	
		
		
		
		if (myName == "telescope_mech_on"){
			mySprite.SetSprite("telescope_mech_off");
			
			// The toggled value is the renderer flag, not the object's active state, and
			// checkPuzzle reads that flag.
			solutions[selected].renderer.enabled = false;
			
		} else {
			mySprite.SetSprite("telescope_mech_on");
			
			solutions[selected].renderer.enabled = true; //not interactive outside telescope, so toggle everything at once
			
		}
		
		toggleButton.Play();
		
	
	}
	
	public override void activateTrigger(){
		
		bool correct=true; //haven't found wrong groups
		
		
		if (Time.time >= Player.nextTriggTime){ //trigger throttle (time stops between room transitions)
			
				Debug.Log(":TRIGGERS Activating telescope 1.." +  Player.nextTriggTime);
				Player.nextTriggTime = Time.time + Player.nextTriggTimePause;
				Debug.Log(":TRIGGERS Activating telescope 2.." +  Player.nextTriggTime);
			
			
		
		
				//activate                         
				if (telescopeOpen){ //already Open -> closing
					
					deactivateTrigger(); //hides all UI buttons, sprites, etc
					
					// This check runs after deactivateTrigger; hiding uses SetActive, which leaves
					// renderer.enabled as it was set, so the player's choices still count.
					if (checkPuzzle() == correct){
						Debug.Log("CORRECT!");
						
						if (successSound) successSound.Play();
						
						//ACTION USE TELESCOPE
						actionCorrect.perform();
						
					} else {
						Debug.Log("IN-=CORRECT!");
						actionInorrect.perform();
					}
				} else { //opening
					showTelescope(true); //telescope open now		
					Player.disableInputAndCollision(true);
					
					telescopePopupSnd.Play();
					
					// Clears the press that opened the view so that Update does not read it as a
					// close request.
					HandlePlayerInput.CURRENT_BUTTON_DOWN = "";
					
				}
				
		}
		
		
		
	}
	
	public virtual bool checkPuzzle()
	{

		// Compares each boxed bool in puzzleSolution with the matching solution's visibility, by
		// value; with the default solution, entries 1, 3 and 4 must be shown and 0 and 2 hidden.
		// Both arrays need at least five entries.
		for (int i=0;i<=4;i++){
			if (!object.Equals(puzzleSolution[i], solutions[i].renderer.enabled)){
				return false;	
			}
		}
		
		
		return true;
		

	}
	
	public override void deactivateTrigger()
	{
		
		showTelescope(false);

		base.deactivateTrigger();
	}
	
		

	// TOGGLE TELESCOPE OPEN/CLOSED
	//
	public virtual void showTelescope(bool flag){
		
		
		if(!flag) myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_TELESCOPE_USE", myButton);
		else   myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_TELESCOPE_HOWTOUSE", myButton);
		ScreenMessages.showInstruction(this, flag);
		
		
		background.renderer.enabled = flag;
		
		stars.SetActive(flag);
		
		// Covers the same five fixed indices used by Update's wrap and by checkPuzzle.
		for (int i=0;i<=4;i++){
			
			btnArray[i].renderer.enabled = flag;
			solutions[i].SetActive(flag);
			
	
		}

			
		highlight.renderer.enabled = flag;
		
		telescopeOpen = flag;

		
		starsBackground.renderer.enabled = flag;
		
		cloudsParticles.SetActive(flag);
		rainParticles.SetActive(flag);
		
	}
	
	
	
		public override bool triggerEnter()
		{

			
			base.triggerEnter();
			
			
				//hide flute abilities
				System.Type vcType = typeof(VirtualController);
				VirtualController vc = HandlePlayerInput.Current.VirtualController.GetComponent(vcType) as VirtualController;	
				
				vc.InspectButton.SwitchToUseButton(); //_InspectAction (N) to _UseAction (O)

			
			// Returns false whatever base.triggerEnter reported, after switching the controller's
			// inspect button to the use action.
			return false;
		}


}
