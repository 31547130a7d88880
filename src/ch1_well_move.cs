/*
 * Lets the player ride a bucket up and down the well rope. Start freezes the player in the bucket
 * pose, disables normal input and sizes the rope sprites. Update moves the player vertically at
 * 0.5 units per second from the up/down input flags, picks a bucket frame from the distance
 * travelled, and repositions and clips the three rope sprites to match. Reaching the top fires the
 * scene-change trigger, and passing a climb trigger fires that trigger; both clear canMove, which
 * stops all of Update's work. FixedUpdate plays a random clip while the player is moving.
 */
using UnityScript.Lang;

[System.Serializable]
public class ch1_well_move : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject ropeDownObj;
	private tk2dClippedSprite ropeDownClippSpri;
	public UnityEngine.GameObject ropeUpObj1;
	private tk2dClippedSprite ropeUpClippSpri1;
	public UnityEngine.GameObject ropeUpObj2;
	private tk2dClippedSprite ropeUpClippSpri2;
	public TriggerChangeScene changeScene;
	[UnityEngine.HideInInspector]
	public bool canMove = true;
	private float startY;
	/// <summary>
	/// Together with animationDistance, this maps vertical travel to bucket frames: each 0.5 units
	/// of movement cycles through 19 frames.
	/// </summary>
	private int totalFrames = 19;
	private float animationDistance = 0.5f;
	private float ropeLength = 11.47573f;
	public UnityEngine.GameObject[] climbTriggers;
	/// <summary>
	/// Working copy of climbTriggers; a trigger is removed once it fires, so it is not checked
	/// again.
	/// </summary>
	public Array climbTriggersArray;
	private float triggSensitivity = 0.15f;
	public UnityEngine.AudioSource goingDownSound;
	public UnityEngine.AudioSource goingUpSound;
	public UnityEngine.AudioSource flyingHawkMusic;
	public UnityEngine.AudioSource toWhispSound;
	public UnityEngine.AudioSource meetBonesSound;
	public UnityEngine.AudioSource flyingHawkBonesPickup;
	private bool firstRender = true;
	public UnityEngine.AudioClip[] audioSources;
	private float oldPos;
	private float triggMoveSoundSensitivity = 0.01f;
	
	public virtual void  Start()
	{
		// Seeding oldPos with the start height keeps FixedUpdate from treating the first step as
		// movement.
		oldPos = Player.humanFormObject.transform.localPosition.y;
		Player.changeAnimation("Bucket");
		Player.activeAniSpriteAnimator.Stop();
		Player.inputDisabled = true;
		startY = Player.humanFormObject.transform.localPosition.y;
		ropeDownClippSpri = ropeDownObj.GetComponent<tk2dClippedSprite>();
		// Clip height is the player's depth as a fraction of ropeLength; for example, y -5.74
		// gives -5.74 / 11.47573, about 0.5.
		float clipHeight = UnityEngine.Mathf.Abs(Player.humanFormObject.transform.localPosition.y / ropeLength);
		ropeDownClippSpri.ClipRect = new UnityEngine.Rect(0f, 0f, 1f, clipHeight);
		ropeUpClippSpri1 = ropeUpObj1.GetComponent<tk2dClippedSprite>();
		// Places the second up-rope one full rope length below the first so the two sprites stack
		// end to end.
		float ropeUp2Y = ropeUpObj1.transform.position.y - ropeLength;
		UnityEngine.Vector3 ropeUp2Pos = ropeUpObj2.transform.position;
		ropeUp2Pos.y = ropeUp2Y;
		ropeUpObj2.transform.position = ropeUp2Pos;
		climbTriggersArray = new Array(climbTriggers);
	}
	
	
	public virtual void  Update()
	{
		if (canMove)
		{
			// Down input wins when both are held, unless the player is already at the bottom limit
			// of -9.797195; in that case the up input is checked instead.
			if (HandlePlayerInput.FORCE_DOWN_HUMAN != 0 && !(Player.humanFormObject.transform.localPosition.y <= -9.797195f))
			{
				float downY = Player.humanFormObject.transform.localPosition.y - 0.5f * UnityEngine.Time.deltaTime;
				UnityEngine.Vector3 downPos = Player.humanFormObject.transform.localPosition;
				downPos.y = downY;
				Player.humanFormObject.transform.localPosition = downPos;
			}
			else if (HandlePlayerInput.FORCE_UP_HUMAN != 0)
			{
				float upY = Player.humanFormObject.transform.localPosition.y + 0.5f * UnityEngine.Time.deltaTime;
				UnityEngine.Vector3 upPos = Player.humanFormObject.transform.localPosition;
				upPos.y = upY;
				Player.humanFormObject.transform.localPosition = upPos;
			}
			// firstRender forces one pass on the first frame, so the ropes and bucket frame are
			// laid out before any input.
			if (HandlePlayerInput.FORCE_DOWN_HUMAN != 0 || HandlePlayerInput.FORCE_UP_HUMAN != 0 || firstRender)
			{
				firstRender = false;
				float frame = Player.humanFormObject.transform.localPosition.y - startY;
				// Example: 0.3 units of travel gives 0.3 % 0.5 / 0.5 * 19 = 11.4, floored to frame
				// 11. Moving down yields negative values, hence the Abs below.
				frame = UnityEngine.Mathf.FloorToInt(frame % animationDistance / animationDistance * totalFrames);
				Player.activeAniSpriteAnimator.SetFrame((int)UnityEngine.Mathf.Abs(frame));
				float ropeDownY = Player.humanFormObject.transform.localPosition.y;
				UnityEngine.Vector3 ropeDownPos = ropeDownObj.transform.localPosition;
				ropeDownPos.y = ropeDownY;
				ropeDownObj.transform.localPosition = ropeDownPos;
				// The up-ropes move opposite to the player, offset by one and two rope lengths.
				float ropeUp1Y = -ropeLength - Player.humanFormObject.transform.localPosition.y;
				UnityEngine.Vector3 ropeUp1Pos = ropeUpObj1.transform.localPosition;
				ropeUp1Pos.y = ropeUp1Y;
				ropeUpObj1.transform.localPosition = ropeUp1Pos;
				float ropeUp2Y = -(ropeLength * 2) - Player.humanFormObject.transform.localPosition.y;
				UnityEngine.Vector3 ropeUp2Pos = ropeUpObj2.transform.localPosition;
				ropeUp2Pos.y = ropeUp2Y;
				ropeUpObj2.transform.localPosition = ropeUp2Pos;
				float downClip = UnityEngine.Mathf.Abs(Player.humanFormObject.transform.localPosition.y / ropeLength);
				ropeDownClippSpri.ClipRect = new UnityEngine.Rect(0f, 0f, 1f, downClip);
				float upClip = UnityEngine.Mathf.Abs(Player.humanFormObject.transform.localPosition.y / ropeLength);
				// The up-rope shows the remaining fraction, so for heights between 0 and
				// -ropeLength the two clip heights sum to 1.
				ropeUpClippSpri1.ClipRect = new UnityEngine.Rect(0f, 0f, 1f, 1f - upClip);
				// Above -0.1065245 the bucket counts as arrived at the top. Clearing canMove makes
				// the scene change fire only once.
				if (!(Player.humanFormObject.transform.localPosition.y <= -0.1065245f))
				{
					Player.holdOffAnimationChange = true;
					changeScene.activateTrigger();
					canMove = false;
				}
			}
			for (int i = 0; i < climbTriggersArray.length; i = i + 1)
			{
				UnityEngine.GameObject climbTrigger = climbTriggersArray[i] as UnityEngine.GameObject;
				// A trigger fires when the player's world y lies strictly within triggSensitivity
				// (0.15) of the trigger's y.
				if (!(Player.humanFormObject.transform.position.y - triggSensitivity >= climbTrigger.transform.position.y))
				{
					if (!(Player.humanFormObject.transform.position.y + triggSensitivity <= climbTrigger.transform.position.y))
					{
						TriggerBasic trigger = climbTrigger.GetComponent<TriggerBasic>();
						Player.holdOffAnimationChange = true;
						trigger.activateTrigger();
						canMove = false;
						climbTriggersArray.RemoveAt(i);
					}
				}
			}
		}
	}
	
	
	public virtual void  FixedUpdate()
	{
		float currentPos = Player.humanFormObject.transform.localPosition.y;
		// Movement of more than 0.01 in one physics step starts a clip, but only when none is
		// playing, so this code does not cut a playing clip short.
		if (!(UnityEngine.Mathf.Abs(currentPos - oldPos) <= triggMoveSoundSensitivity))
		{
			if (!audio.isPlaying)
			{
				// Random.Range with int bounds excludes the upper bound, so only the first three
				// entries of audioSources are ever chosen.
				audio.clip = audioSources[UnityEngine.Random.Range(0, 3)];
				audio.Play();
			}
		}
		oldPos = currentPos;
	}
}
