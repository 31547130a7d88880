/*
 * Runs a wine-rack puzzle with a grid of 4 rows by 3 columns. Opening the rack resets every bottle
 * to start and hands input to Update. Moving the cursor changes row or column; in the current row,
 * the chosen bottle slides in and the others slide out. Pressing the use button again closes the
 * rack. Closing reads one column per row and runs the correct or incorrect action.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class TriggerWinePuzzle : TriggerBasic
{
	/// <summary>
	/// Compared as one digit per row, rows 1 to 4 in order, for example "3111".
	/// </summary>
	public string solution;
	
	[HideInInspector]
	public bool rackOpen = false;
	
	public GameObject bottlesObj, rackSprite, cursor;
	/// <summary>
	/// Maps each child of bottlesObj by name. Lookups use "row-column" names such as "3-2".
	/// </summary>
	private Hashtable bottles;
	
	public WW_Game_Action bottlesActionCorrect;
	public WW_Game_Action bottlesActionIncorrect;
	
	public AudioSource noSuccessSFX;
	public AudioSource newRowSFX;
	public AudioClip[] moveBottleSFX;
	public AudioSource cursorChangeSFX;

	/// <summary>
	/// Input is ignored until Time.time reaches this value.
	/// </summary>
	private float lastPressTime;
	
	/// <summary>
	/// Column, 1 to 3.
	/// </summary>
	private int posx;//current position in the table := cursor
	/// <summary>
	/// Row, 1 to 4.
	/// </summary>
	private int posy;//current position in the table := cursor
	
	private bool cursor_moved; //cursor has moved flag
	
	public override void Start() {
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_WINEPUZZLE_USE", myButton);
	
		bottles = new Hashtable();
		foreach (Transform child in bottlesObj.transform) {
			bottles[child.gameObject.name] = child.gameObject;
		}
		
		showRack(false);
	}
	
	public override void Update() {
		if ( lastPressTime <= Time.time ) {//small delay:
			if ( rackOpen ) {//handle player input
				
				// Only one direction counts per frame, and horizontal is checked first.
				if ( Player.key_x > 0 )			{ posx++; cursor_moved = true; }
				else if ( Player.key_x < 0 )	{ posx--; cursor_moved = true; }
				else if ( Player.key_y > 0 )	{ posy++; cursor_moved = true; }
				else if ( Player.key_y < 0 )	{ posy--; cursor_moved = true; }
				
				// Stepping past either end wraps around: column 0 becomes 3, and row 5 becomes 1.
				if ( posx < 1 )	posx = 3; 	else if ( posx > 3 )	posx = 1;
				if ( posy < 1 ) posy = 4; 	else if ( posy > 4 )	posy = 1;
				
				// The cursor always sits on the current row's column-2 bottle. The chosen column
				// shows only through which bottle has slid in.
				GameObject curBottle = bottles[posy + "-2"] as GameObject;
				cursor.transform.position = curBottle.transform.position;
				
				if ( cursor_moved ) {
					cursor_moved = false;
					cursorMoved();
				}
				
				
				// A second press of the use button checks the combination and closes the rack.
				if ( HandlePlayerInput.CURRENT_BUTTON_DOWN == myButton ) {
					Debug.Log("CLOCKED!");
					activateTrigger();
				}
				
			}
		}
	}
	
	/// <summary>
	/// Updates the three bottles of the current row, plays the row sound and holds off input for
	/// half a second.
	/// </summary>
	public virtual void cursorMoved() {
		int foundCount = 0;
		if ( checkThisBottle(1) == true ) 	foundCount++;
		if ( checkThisBottle(2) == true ) 	foundCount++;
		if ( checkThisBottle(3) == true ) 	foundCount++;
		
		newRowSFX.Play();
		
		lastPressTime = Time.time + 0.5f;
	}
	
	/// <summary>
	/// Returns true only when it starts a new animation. A chosen bottle already slid in or still
	/// at start is left as it is, and so is an unchosen one already sliding out.
	/// </summary>
	private bool checkThisBottle( int sel_x ) {
		GameObject curBottle = bottles[posy + "-" + sel_x] as GameObject;
		tk2dSpriteAnimator ani = curBottle.GetComponent<tk2dSpriteAnimator>();
		if ( posx == sel_x ) {
			if ( ani.CurrentClip.name != "slide_in" && ani.CurrentClip.name != "start" ) {//optimalization
				ani.Play("slide_in"); return true;
			}
		}
		else {
			if ( ani.CurrentClip.name != "slide_out" ) {//optimalization
				ani.Play("slide_out");
				// With integer arguments, Random.Range excludes 3, so only the first three clips
				// can play.
				cursorChangeSFX.clip = moveBottleSFX[Random.Range(0, 3)];
				cursorChangeSFX.Play();
				return true;
			}
		}
		return false;
	}
	
	public override void activateTrigger() {
		// Presses are ignored while the shared Player trigger cooldown runs.
		if ( Time.time < Player.nextTriggTime ) {
			Debug.Log(Time.time + "<" + Player.nextTriggTime);
			return;
		}
				
		Player.nextTriggTime = Time.time + Player.nextTriggTimePause; //cannot open this rack again...
		
		
		
		Debug.Log("Activating wine rack..");
		
		// An open rack is checked and closed, and the player gets control back.
		if ( rackOpen ) { //already open -> check & close
			
			Player.disableInputAndCollision( false );
			
			if ( checkCombination() == true) {
				if (bottlesActionCorrect)
					bottlesActionCorrect.perform();
			}
			else {
				noSuccessSFX.Play();
				if ( bottlesActionIncorrect)
					bottlesActionIncorrect.perform();
			}
			
			deactivateTrigger(); //close window
		}
		else { //close -> initialize and open!!
			
			// Each bottle starts at its start clip, which checkCombination counts as in.
			foreach (Transform bo in bottlesObj.transform) {//init bottles:
				if ( bo.gameObject.name == "0 cursor" ) continue;//special case
					
				bo.gameObject.GetComponent<tk2dSpriteAnimator>().Play("start");
			}
			// cursor_moved makes the first Update slide out columns 2 and 3 of row 1, leaving
			// column 1 in.
			posx = 1; posy = 1; cursor_moved = true;
			
			showRack(true);
			
			Player.disableInputAndCollision( true );
			
			//HandlePlayerInput.CURRENT_BUTTON_PRESS_START has variable delay to be reenabled again, stop them from triggerring here
			HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
		}
	}
	
	/// <summary>
	/// Switches the prompt between the use text and the how-to text, shows or hides the bottles,
	/// rack and cursor, and records rackOpen.
	/// </summary>
	private void showRack( bool flag ) {
		Debug.Log(":TRIGGERSShowing wine rack" + flag);
		
		if ( ! flag )
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_WINEPUZZLE_USE", myButton);
		else
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_WINEPUZZLE_HOWTOUSE", myButton);
		
		ScreenMessages.showInstruction(this, flag);
		
		bottlesObj.SetActive( flag );
		rackSprite.SetActive( flag );
		cursor.SetActive( flag );
		
		
		rackOpen = flag;
	}
		
	public override void deactivateTrigger() {
		showRack(false);
		
		base.deactivateTrigger();
	}
	
	/// <summary>
	/// For each row, takes the first column whose bottle is slid in or still at start. Example:
	/// after opening, the player moves to column 3 in row 1 only; rows 2 to 4 are untouched, giving
	/// "3111". A row with no such bottle adds no digit.
	/// </summary>
	private bool checkCombination() {
		string result = "";
		
		for ( int i = 1; i <= 4; i++ ) {
			for ( int j = 1; j <= 3; j++ ) {
				GameObject curBottle = bottles[(i + "-") + j] as GameObject;
				tk2dSpriteAnimator ani = curBottle.GetComponent<tk2dSpriteAnimator>();
				if ( ani.CurrentClip.name == "slide_in" || ani.CurrentClip.name == "start" ) {
					result += j;
					break;
				}
			}
		}
		Debug.Log("Winerack solution: " + solution + " == " + result);
		
		return ( result == solution ? true : false );
	}
	
}
