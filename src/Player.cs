using System.Collections;
using UnityEngine;

/// <summary>
/// Elena, the player: a human body and a ghost form. The form in play is activeFormObject; the
/// camera shows the layers of visibleInHuman while she is human. The component sits on the human
/// form object; its Update moves the active form from HandlePlayerInput's forces and runs the
/// pressed button: the active trigger on that button first, then the form change and the pause.
/// </summary>
public class Player : MonoBehaviour
{
	public static string FORM_HUMAN = "human";
	public static string FORM_GHOST = "ghost";
	public static string FORM_CROUCH = "crouch";
	public static string FORM_WHISP = "whisp";
	
	public static GameObject humanFormObject;
	public static GameObject ghostFormObject;
	public static GameObject activeFormObject;
	public static string activeForm = FORM_HUMAN;
	public static tk2dSpriteAnimator activeAniSpriteAnimator;
	
	/// <summary>
	/// Triggers may fire again only from this time on; leaving a pause puts it nextTriggTimePause
	/// ahead, so the button that closed the pause does not also fire a trigger.
	/// </summary>
	public static float nextTriggTime;
	public static float nextTriggTimePause = 0.5f;
	
	// Input as the puzzles read it: -1..1, right and up positive, also while input is off.
	public static float key_x;
	public static float key_y;
	public static bool inputDisabled;
	
	public static float speed_walk = 1.5f;
	public static float speed_run = 3f;
	public static float speed_crawl = 0.6f;
	public static float speed_pushpull = 0.8f;
	public static float speed_ghost = 2.5f;
	public static float speed = speed_walk;
	public static float ladderSpeed = 1f;
	public static float stairsSpeed = 1f;
	
	public static bool isRunning;
	public static bool isForcedToRunNow;
	public static bool isScared;
	public static bool isDead;
	public static bool isClimbingStairs;
	public static bool dontShowCantRun;
	public static bool canSwitchForm = true;
	public static bool canLeavePossessedImmediately = true;
	public static bool ghostFormActive;
	public static bool holdOffAnimationChange;
	public static bool holdOffCameraObjectFollowChange;
	
	public static GameObject dragObject;
	public static TriggerBasic crntLightActive;
	public static float crntGlowStrength;
	public static GameObject WhispFlahAni;
	
	// Footsteps: eight clips per floor type (Stone 0, Indoor 1, Grass 2), the first three for steps.
	public static int floorSoundType;
	public static AudioClip[] floorSounds = new AudioClip[0];
	public static AudioSource floorAudio1Src;
	public static AudioSource floorAudio2Src;
	
	// Set by die(); the reloaded level's Player restarts the music.
	static bool respawning;
	public static float dieTime = 3;
	
	public LayerMask visibleInHuman = -1;
	public GameObject ghostForm;
	public GameObject astralBackToBodyPrefab;
	public GameObject whispFlashPrefab;
	public AudioSource emoteAudio;
	public AudioSource floorAudio1;
	public AudioSource floorAudio2;
	public AudioClip[] floorClips = new AudioClip[0];
	public tk2dSprite glow;
	[HideInInspector]
	public bool human_ghostFormFailSafe = false;
	
	bool leftFoot;
	
	public virtual void Awake() {
		humanFormObject = gameObject;
		ghostFormObject = ghostForm;
		activeFormObject = gameObject;
		activeForm = FORM_HUMAN;
		activeAniSpriteAnimator = GetComponent<tk2dSpriteAnimator>();
		activeAniSpriteAnimator.AnimationEventTriggered = (animator, clip, frame) => footstep();
		if (ghostFormObject) ghostFormObject.SetActive(false);
		MyCamera.objectToFollow = gameObject;
		WhispFlahAni = whispFlashPrefab;
		floorSounds = floorClips;
		floorAudio1Src = floorAudio1;
		floorAudio2Src = floorAudio2;
		inputDisabled = isDead = isRunning = isClimbingStairs = ghostFormActive = false;
		canLeavePossessedImmediately = true;
		holdOffAnimationChange = holdOffCameraObjectFollowChange = false;
		dragObject = null;
		crntLightActive = null;
		speed = speed_walk;
		key_x = key_y = 0;
	}
	
	public virtual void Start() {
		switchHUDButton(true);
		if (respawning) {
			respawning = false;
			GameObject music = GameObject.FindWithTag("MusicManager");
			if (music) music.GetComponent<MusicManager>().PlayerRespawned();
		}
	}
	
	public virtual void Update() {
		if (SavedSettings.IsGamePaused) return;
		bool ghost = activeForm == FORM_GHOST;
		key_x = ghost ? Mathf.Abs(HandlePlayerInput.FORCE_RIGHT_GHOST) - Mathf.Abs(HandlePlayerInput.FORCE_LEFT_GHOST)
			: direction(HandlePlayerInput.FORCE_RIGHT_HUMAN, HandlePlayerInput.FORCE_LEFT_HUMAN);
		key_y = ghost ? Mathf.Abs(HandlePlayerInput.FORCE_UP_GHOST) - Mathf.Abs(HandlePlayerInput.FORCE_DOWN_GHOST)
			: direction(HandlePlayerInput.FORCE_UP_HUMAN, HandlePlayerInput.FORCE_DOWN_HUMAN);
		if (glow) glow.color = new Color(1, 1, 1, crntGlowStrength);
		if (isDead || inputDisabled) return;
		
		if (Time.time >= nextTriggTime && runButton()) nextTriggTime = Time.time + nextTriggTimePause;
		if (!inputDisabled && !SavedSettings.IsGamePaused) move();
	}
	
	// The input paths give the forces different signs: only their size counts.
	static float direction(float positive, float negative) {
		float d = Mathf.Abs(positive) - Mathf.Abs(negative);
		return d > 0 ? 1 : d < 0 ? -1 : 0;
	}
	
	/// <summary>The button pressed goes to the active trigger on it, else changes form, pauses or opens the inventory.</summary>
	bool runButton() {
		string button = HandlePlayerInput.CURRENT_BUTTON_DOWN;
		for (int i = 0; i < WW_ManageTriggersEvents.triggersActive.Count; i++) {
			TriggerBasic trigg = WW_ManageTriggersEvents.triggersActive[i];
			if (trigg && trigg.isActive && buttonMatches(trigg.myButton, button)) {
				trigg.preActivateTrigger();
				return true;
			}
		}
		button = HandlePlayerInput.CURRENT_BUTTON_DOWN;
		if (button == HandlePlayerInput.KEY_CHANGEFORM || button == HandlePlayerInput.KEY_U) {
			if (!canSwitchForm) return false;
			if (activeForm == FORM_HUMAN) changeToGhost();
			else if (activeForm == FORM_GHOST) fromGhostToHuman();
			return true;
		}
		if (button == HandlePlayerInput.KEY_A) return pauseNow();
		if (button == HandlePlayerInput.KEY_Y) {
			Inventory.makeVisible(true);
			return true;
		}
		return false;
	}
	
	static bool buttonMatches(string triggerButton, string button) {
		if (triggerButton == HandlePlayerInput.KEY_TRIGGER_UP) return HandlePlayerInput.FORCE_UP_HUMAN != 0;
		if (triggerButton == HandlePlayerInput.KEY_TRIGGER_DOWN) return HandlePlayerInput.FORCE_DOWN_HUMAN != 0;
		return button != string.Empty && triggerButton != HandlePlayerInput.KEY_TRIGGER_NA && triggerButton == button;
	}
	
	void move() {
		Rigidbody body = activeFormObject.rigidbody;
		bool moving = key_x != 0 || (activeForm == FORM_GHOST && key_y != 0);
		if (activeForm == FORM_GHOST) {
			body.velocity = new Vector3(key_x, key_y, 0) * speed_ghost;
		} else if (activeForm == FORM_HUMAN || activeForm == FORM_CROUCH) {
			isRunning = moving && (HandlePlayerInput.IS_RUN_BUTTON_DOWN || isForcedToRunNow) && activeForm == FORM_HUMAN && speed == speed_walk;
			body.velocity = new Vector3(key_x * (isRunning ? speed_run : speed), body.velocity.y, 0);
			// A crate she has grabbed moves with her.
			if (dragObject) dragObject.rigidbody.velocity = new Vector3(body.velocity.x, dragObject.rigidbody.velocity.y, 0);
		} else return;
		
		// Pushing or pulling keeps her facing the object.
		if (key_x != 0 && !dragObject) {
			Vector3 scale = activeAniSpriteAnimator.Sprite.scale;
			scale.x = Mathf.Abs(scale.x) * key_x;
			activeAniSpriteAnimator.Sprite.scale = scale;
		}
		// A clip that plays once (inspecting, a startle) plays out unless she moves.
		if (!moving && activeAniSpriteAnimator.Playing && activeAniSpriteAnimator.CurrentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once) return;
		if (activeForm == FORM_GHOST) changeAnimation(moving ? "Fly" : "Idle");
		else if (activeForm == FORM_CROUCH) changeAnimation(moving ? "Crawl" : "Idle");
		else changeAnimation(!moving ? "Idle" : isRunning ? "Run" : "Walk");
	}
	
	/// <summary>A step frame of the walk: the next foot's sound for the floor she is on.</summary>
	void footstep() {
		int first = floorSoundType * 8;
		AudioSource source = leftFoot ? floorAudio1Src : floorAudio2Src;
		leftFoot = !leftFoot;
		if (!source || floorSounds.Length < first + 3) return;
		source.clip = floorSounds[first + Random.Range(0, 3)];
		source.Play();
	}
	
	//------------------
	// forms
	//------------------
	void changeToGhost() {
		if (!ghostFormObject) return;
		changeAnimation("Idle");
		humanFormObject.rigidbody.velocity = Vector3.zero;
		Vector3 pos = humanFormObject.transform.position;
		pos.z = ghostFormObject.transform.position.z;
		ghostFormObject.transform.position = pos;
		ghostFormObject.SetActive(true);
		enterGhostRealm(true);
		// The zones she is in meet the ghost afresh.
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
	}
	
	/// <summary>The ghost, already placed and shown, becomes the form in play; fade shows the whisp flash.</summary>
	public virtual void enterGhostRealm(bool fade) {
		activeForm = FORM_GHOST;
		activeFormObject = ghostFormObject;
		ghostFormActive = true;
		activeAniSpriteAnimator = ghostFormObject.GetComponent<tk2dSpriteAnimator>();
		activeAniSpriteAnimator.Play("Idle");
		if (!holdOffCameraObjectFollowChange) MyCamera.objectToFollow = ghostFormObject;
		if (MyCamera.mainCam) MyCamera.mainCam.cullingMask = -1;
		if (fade && WhispFlahAni) {
			GameObject fadeEffect = Instantiate(WhispFlahAni, ghostFormObject.transform.position, transform.rotation) as GameObject;
			fadeEffect.GetComponent<AniElenaWhispFlashAni>().followObj = ghostFormObject.transform;
		}
		switchHUDButton(false);
	}
	
	/// <summary>The ghost goes back into the body: the astral animation plays, then she is human.</summary>
	public virtual void fromGhostToHuman() {
		if (activeForm != FORM_GHOST) return;
		disableInputAndCollision(true);
		ghostFormObject.SetActive(false);
		if (astralBackToBodyPrefab) Instantiate(astralBackToBodyPrefab, humanFormObject.transform.position, transform.rotation);
		else fromGhostToHuman_HumanTime();
	}
	
	public static void fromGhostToHuman_HumanTime() {
		if (ghostFormObject) ghostFormObject.SetActive(false);
		activeForm = FORM_HUMAN;
		activeFormObject = humanFormObject;
		ghostFormActive = false;
		activeAniSpriteAnimator = humanFormObject.GetComponent<tk2dSpriteAnimator>();
		changeAnimation("Idle");
		if (!holdOffCameraObjectFollowChange) MyCamera.objectToFollow = humanFormObject;
		if (MyCamera.mainCam) MyCamera.mainCam.cullingMask = (int)humanFormObject.GetComponent<Player>().visibleInHuman;
		if (!isDead) disableInputAndCollision(false);
		switchHUDButton(true);
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
	}
	
	static void switchHUDButton(bool human) {
		if (!HandlePlayerInput.Current) return;
		VirtualController vc = HandlePlayerInput.Current.VirtualController.GetComponent<VirtualController>();
		if (human) vc.ChangeFormButton.SwitchToHumanButton();
		else vc.ChangeFormButton.SwitchToSpectralButton();
	}
	
	//------------------
	// input and animation
	//------------------
	public static void disableInputAndCollision(bool flag) {
		inputDisabled = flag;
		if (!flag) return;
		HandlePlayerInput.cancelForces();
		isRunning = false;
		stopMoving();
	}
	
	static void stopMoving() {
		if (activeFormObject && activeFormObject.rigidbody) activeFormObject.rigidbody.velocity = Vector3.zero;
		if (dragObject) dragObject.rigidbody.velocity = Vector3.zero;
	}
	
	public static void changeAnimation(string clip) {
		if (holdOffAnimationChange) return;
		activeAniSpriteAnimator.Play(clip);
	}
	
	/// <summary>Plays a clip that nothing else may replace, input held, until animationHeldOffEnough.</summary>
	public static void changeAnimation(string clip, bool holdOff, bool receiveEvents) {
		if (holdOffAnimationChange) return;
		activeAniSpriteAnimator.Play(clip);
		if (!holdOff) return;
		holdOffAnimationChange = true;
		disableInputAndCollision(true);
	}
	
	public static void animationHeldOffEnough() {
		holdOffAnimationChange = false;
		inputDisabled = false;
	}
	
	/// <summary>Opens the pause screen; true when the game is paused.</summary>
	public static bool pauseNow() {
		if (SavedSettings.IsGamePaused) return true;
		if (!LevelLoader.Current) return false;
		HandlePlayerInput.cancelForces();
		stopMoving();
		LevelLoader.Current.OpenPause();
		return true;
	}
	
	public static void playEmoteSound(AudioClip clip) {
		Player player = humanFormObject.GetComponent<Player>();
		if (player.emoteAudio) player.emoteAudio.PlayOneShot(clip);
	}
	
	/// <summary>Death: the animation and the music fade, then the level again from the saved door.</summary>
	public static IEnumerator die() {
		if (isDead) yield break;
		isDead = true;
		if (activeForm == FORM_GHOST) fromGhostToHuman_HumanTime();
		disableInputAndCollision(true);
		holdOffAnimationChange = false;
		changeAnimation("Death", true, false);
		GameObject music = GameObject.FindWithTag("MusicManager");
		if (music) music.GetComponent<MusicManager>().PlayerDied();
		MyCamera.darkenCamera(1, dieTime, dieTime / 2, 0.5f, 0);
		yield return new WaitForSeconds(dieTime);
		SavedSettings.DoorId = PlayerPrefs.GetInt("Player" + SavedSettings.PlayerId + "_DoorId", 0);
		respawning = true;
		Application.LoadLevel(Application.loadedLevelName);
	}
}
