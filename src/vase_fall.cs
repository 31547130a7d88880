/*
 * Controls a pushable vase that falls once it is pushed far enough right. On Start, a vase already
 * at or past fallingX is shown broken; otherwise the key is hidden. Crossing fallingX in Update
 * snaps the vase back, ends possession, disables the trigger, and plays the wobble. falling then
 * shows the breaking sprite, reveals the key and hides this object.
 */
using UnityEngine;

public class vase_fall : MonoBehaviour {

	//for the vase falling and breaking

	public GameObject vaseObj;
	private tk2dSpriteAnimator vaseAni;
	
	public TriggerMovable triggMovable;
	
	private float fallingX = -1.906993f;
	
	public float leftBoundary = -2.643f;
	
	public GameObject keyItem;

	public AudioSource soundWobble;
	public AudioSource soundCrash;
	
	public GameObject triggMov;
	
	private bool fallingNow = false;
	
	
    public virtual void Start(){
		// A vase already at or past fallingX skips straight to the broken sprite, keeps the key
		// visible and deactivates itself.
		if ( transform.position.x >= fallingX){
		fallingNow = true;
		vaseObj.SetActive(true);
		vaseAni = (tk2dSpriteAnimator)vaseObj.GetComponent("tk2dSpriteAnimator");
		vaseAni.Play("vase_broken");
		gameObject.SetActive(false);
		} else { 
			keyItem.SetActive(false);
		}
	}

	public virtual void Update(){

		// fallingNow limits this block to one run. Start sets it too for an already broken vase.
		if (gameObject.transform.position.x >= fallingX && fallingNow == false){
		
		fallingNow = true; 
		
		// Snapping x back to fallingX (-1.906993) removes any overshoot from the push.
		float x = fallingX;
			Vector3 tempPos = gameObject.transform.position;
			tempPos.x = x;
			gameObject.transform.position = tempPos;
		
		triggMovable.leavePossessedItem(false);
		Player.disableInputAndCollision(false);
		triggMovable.isActive = false;
		triggMovable.possessable = false;
		triggMovable.showOrHideGlow(triggMovable.isActive);

		gameObject.animation.Play();
		soundWobble.Play();
		
		triggMov.GetComponent<TriggerMovable>().draggFloorAudio.mute = true;
		}
	}
	
	
	//used to stop the player from pushing the trigger too hard in the back direction.
	public virtual void FixedUpdate(){
		// Example: with leftBoundary -2.643, a push to x -2.7 is clamped back to -2.643, and y and
		// z are unchanged.
		if (gameObject.transform.position.x <= leftBoundary){
			float x = leftBoundary;
			Vector3 tempPos = gameObject.transform.position;
			tempPos.x = x;
			gameObject.transform.position = tempPos;
		}
	}
	
	
	/// <summary>
	/// The break uses the separate vaseObj sprite, and the crash sound is played after this object
	/// is disabled.
	/// </summary>
	public virtual void falling(){
		
		vaseObj.SetActive(true);
		vaseAni = (tk2dSpriteAnimator)vaseObj.GetComponent("tk2dSpriteAnimator");
		vaseAni.Play("vase_break");
		keyItem.SetActive(true);
		gameObject.SetActive(false);
		soundCrash.Play();
	}
	
}
