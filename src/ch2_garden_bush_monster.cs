/*
 * Drives a bush monster that grabs the player. Start keeps it active only when save slot 251
 * exists with "n" as its first field, and hooks the animator's frame events. In Update, a follower
 * snaps to the human form's x and times how long she stays still, grabbing after
 * killElenaInSeconds unless she is in a safe zone, crouching, or input is disabled. A stationary
 * monster grabs when the player comes within 2 units while running or 1 unit otherwise, subject to
 * the left/right flags. Only the "grab" frame event can kill, and the "end" event decides whether
 * the monster re-arms.
 */
using System;

[System.Serializable]
public class ch2_garden_bush_monster : UnityEngine.MonoBehaviour
{
	public bool thisOneFollowsElena;
	public float killElenaInSeconds;
	private float standingInPlace;
	private tk2dSpriteAnimator monster_ani;
	private bool grabbing;
	private bool grabbed;
	public bool grabbsIfElenaIsLeft = true;
	public bool grabbsIfElenaIsRight = true;
	public UnityEngine.AudioSource soundPopup;
	public UnityEngine.AudioSource soundAttack;
	public UnityEngine.AudioSource soundRetract;
	public UnityEngine.AudioSource soundKill;
	public bool elenaIsInSafeZone;
	public bool prevPauseSetting;
	
	public virtual void  Start()
	{
		string[] savedValue = SavedData.getSavedValue(251);
		// A null result means no record exists, and the monster then stays inactive.
		if (savedValue == null)
		{
			gameObject.SetActive(false);
		}
		else if (!(savedValue[0] == "n"))
		{
			gameObject.SetActive(false);
		}
		else
		{
			monster_ani = GetComponent<tk2dSpriteAnimator>();
			monster_ani.AnimationEventTriggered = AnimationEventHandler;
		}
	}
	
	
	public virtual void  Update()
	{
		// Pushes the global pause onto the animator only when it changes, so Pause and Resume each
		// run once per transition.
		if (prevPauseSetting != SavedSettings.IsGamePaused)
		{
			if (SavedSettings.IsGamePaused)
			{
				monster_ani.Pause();
			}
			else
			{
				monster_ani.Resume();
			}
		}
		prevPauseSetting = SavedSettings.IsGamePaused;
		if (!Player.activeFormObject)
		{
			return;
		}
		if (SavedSettings.IsGamePaused)
		{
			return;
		}
		if (thisOneFollowsElena)
		{
			if (elenaIsInSafeZone)
			{
				return;
			}
			if (Player.inputDisabled || grabbing || Player.activeForm == Player.FORM_CROUCH)
			{
				return;
			}
			float distance = UnityEngine.Mathf.Abs(gameObject.transform.position.x - Player.humanFormObject.transform.position.x);
			// Any nonzero gap resets the timer, so the timer only grows on frames where the x
			// values already match, meaning the player has not moved since the last snap.
			if (distance > 0)
			{
				float elenaX = Player.humanFormObject.transform.position.x;
				UnityEngine.Vector3 position = gameObject.transform.position;
				position.x = elenaX;
				gameObject.transform.position = position;
				standingInPlace = 0;
			}
			else
			{
				standingInPlace = standingInPlace + UnityEngine.Time.deltaTime;
			}
			// Example: with killElenaInSeconds at 3, about 3 s of frames with no horizontal
			// movement start the grab; a value of 0 grabs on the first unblocked frame.
			if (!(standingInPlace < killElenaInSeconds))
			{
				UnityEngine.Debug.Log("Go grab her now! Still for too long!");
				grabbing = true;
				standingInPlace = 0;
				monster_ani.Play("Grab_night");
			}
		}
		else
		{
			if (grabbing)
			{
				return;
			}
			float distanceToActive = UnityEngine.Mathf.Abs(gameObject.transform.position.x - Player.activeFormObject.transform.position.x);
			if (!grabbsIfElenaIsLeft)
			{
				if (!(Player.activeFormObject.transform.position.x >= gameObject.transform.position.x))
				{
					return;
				}
			}
			if (!grabbsIfElenaIsRight)
			{
				if (!(Player.activeFormObject.transform.position.x <= gameObject.transform.position.x))
				{
					return;
				}
			}
			// && binds tighter than ||: a running player is grabbed under 2 units away, and a
			// non-running player under 1 unit.
			if (Player.isRunning && distanceToActive < 2 || !Player.isRunning && !(distanceToActive >= 1))
			{
				grabbing = true;
				monster_ani.Play("Grab_night");
			}
		}
	}
	
	
	public virtual void  AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
	{
		string eventInfo = clip.GetFrame(frameNum).eventInfo;
		if (eventInfo == "popup")
		{
			soundPopup.pitch = UnityEngine.Random.Range(0.96f, 1.04f);
			soundPopup.Play();
		}
		else if (eventInfo == "retract")
		{
			soundRetract.pitch = UnityEngine.Random.Range(0.96f, 1.04f);
			soundRetract.Play();
		}
		else if (eventInfo == "grab")
		{
			soundAttack.pitch = UnityEngine.Random.Range(0.96f, 1.04f);
			soundAttack.Play();
			float distance = UnityEngine.Mathf.Abs(gameObject.transform.position.x - Player.humanFormObject.transform.position.x);
			grabbed = true;
			// The kill tests the human form's x against a 0.7 reach, and a crouching player
			// survives even inside that reach.
			if (!(distance > 0.7f))
			{
				if (Player.activeForm != Player.FORM_CROUCH)
				{
					soundKill.Play();
					StartCoroutine_Auto(Player.die());
				}
			}
		}
		else if (eventInfo == "end")
		{
			// grabbed is never cleared, so after a grab event has played a stationary monster
			// stays in grabbing and never attacks again; only a follower re-arms.
			if (!grabbed)
			{
				grabbing = false;
			}
			else if (thisOneFollowsElena)
			{
				grabbing = false;
			}
		}
		else
		{
			UnityEngine.Debug.LogError("Unknown event:" + eventInfo);
		}
	}
	
	
	public virtual void  elenaEntered()
	{
		UnityEngine.Debug.Log(":PLAYER Elena entered!");
		elenaIsInSafeZone = true;
	}
	
	
	public virtual void  elenaExited()
	{
		UnityEngine.Debug.Log(":PLAYER Elena exited!");
		elenaIsInSafeZone = false;
	}
}
