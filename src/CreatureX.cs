/*
 * Patrols a creature back and forth around a loop of rally points, turning it with animations, and
 * kills the player when it meets them ahead or finds them below. Start picks the first target.
 * FixedUpdate casts the detection rays and moves the creature along moveDirection, and crossing
 * the target's x calls reachedRallyPoint, which may move on to the next point. findNextRP starts a
 * turn when the new target lies on the other side, and the turn runs as a chain of
 * animation-completed callbacks that keep isActive false until it ends. isActive gates all
 * per-frame work and stays cleared after a kill.
 */
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityScript.Lang;

[System.Serializable]
public class CreatureX : UnityEngine.MonoBehaviour
{
	public UnityEngine.LayerMask creatureHitMask;
	public UnityEngine.GameObject rallyPointPrefab;
	public UnityEngine.GameObject creatureObj;
	public tk2dSprite creatureSprite;
	public tk2dSpriteAnimator creatureSpriteAni;
	public TriggerAmulet creatureAmuletObj;
	public CreatureX_RP[] rallyPoints;
	public UnityEngine.Transform transformCreature;
	public UnityEngine.Transform transformRP;
	public CreatureX_obj creatureX_component;
	public WW_Game_Action onCreatureStart;
	public float sightUnder = 5f;
	public bool isOnRoof = false;
	bool _isActive = true;
	public bool isMoving = true;
	public bool canDetectElena = true;
	public bool searchesUnderItself = true;
	float creatureSpeed = 0.7f;
	float creatureSpeed_Idle = 0.7f;
	float creatureSpeed_Run = 1.7f;
	bool creatureDetectsElena = true;
	float creatureToElenaSensitivity = 1.4f;
	int nextRP = 0;
	public CreatureX_RP moveTowards;
	public UnityEngine.Vector2 moveDirection = new UnityEngine.Vector2(0, 0);
	public bool insideHole = false;
	
	public virtual bool isActive
	{
		get { return _isActive; }
		set { _isActive = value; }
	}
	
	public virtual void Awake()
	{
		WW_ManageTriggersEvents.linkToInstance.registerCreatureX(this);
	}
	
	public virtual void Start()
	{
		transformCreature = creatureObj.transform;
		creatureX_component = (CreatureX_obj) creatureObj.GetComponent(typeof(CreatureX_obj));
		// With no rally points the creature is left inactive, so Update never reads the null
		// moveTowards.
		if (this.rallyPoints.Length == 0) this.isActive = false;
		else findNextRP();
	}
	
	public virtual void Update()
	{
		if (SavedSettings.IsGamePaused) return;
		if (!isActive) return;
		// Runs the current target's stay action every rendered frame while the creature is active.
		if (moveTowards.actionOnStay) moveTowards.actionOnStay.perform();
	}
	
	public virtual void FixedUpdate()
	{
		if (SavedSettings.IsGamePaused) return;
		if (!isActive) return;
		if (canDetectElena) detectElena();
		if (isMoving) move();
	}
	
	public virtual void move()
	{
		// Inside FixedUpdate deltaTime is the fixed step, so at idle speed 0.7 and a 0.02 s step
		// the creature moves 0.014 units along moveDirection.
		creatureObj.transform.Translate(moveDirection * UnityEngine.Time.deltaTime * this.creatureSpeed);
		// Arrival is tested on x only: when moving right, reaching or passing the point's x
		// counts, and the next line mirrors this for leftward motion. With x at 0 neither test
		// fires.
		if (!(moveDirection.x <= 0))if (!(this.transformCreature.position.x < this.transformRP.position.x))reachedRallyPoint();
		if (!(moveDirection.x >= 0))if (!(this.transformCreature.position.x > this.transformRP.position.x))reachedRallyPoint();
	}
	
	public virtual void reachedRallyPoint()
	{
		// A false return from RP_Arrive moves on to the next point. A true return keeps the
		// current target, so this test fires again on the next step.
		if (!moveTowards.RP_Arrive()) findNextRP();
	}
	
	public virtual void detectElena()
	{
		if (!creatureDetectsElena) return;
		bool playerSpotted = false;
		UnityEngine.Vector3 detectionDirection = new UnityEngine.Vector3(moveDirection.x, moveDirection.y, 0f);
		// Looks ahead along the movement direction, up to creatureToElenaSensitivity (1.4 units),
		// and only on creatureHitMask layers.
		UnityEngine.Ray ray = new UnityEngine.Ray(transformCreature.position, detectionDirection * creatureToElenaSensitivity);
		UnityEngine.RaycastHit hit;
		hit = default(UnityEngine.RaycastHit);
		if (UnityEngine.Physics.Raycast(ray, out hit, creatureToElenaSensitivity, this.creatureHitMask))
			if (hit.collider.gameObject == Player.humanFormObject)
				playerSpotted = true;
		if (playerSpotted && !Player.isClimbingStairs)
		{
			creatureSpeed = creatureSpeed_Run;
			UnityEngine.Debug.DrawRay(transformCreature.position, detectionDirection * creatureToElenaSensitivity, UnityEngine.Color.red);
			// The kill needs the player within 0.05 units; a sighting farther away only switches
			// to run speed.
			if (hit.distance < 0.05f)
			{
				this.creatureX_component.playSound(this.creatureX_component.creatureKillElena);
				this.StartCoroutine(Player.die());
				this.creatureSpriteAni.Stop();
				this.isActive = false;
				return;
			}
		}
		else
		{
			creatureSpeed = creatureSpeed_Idle;
			UnityEngine.Debug.DrawRay(transformCreature.position, detectionDirection * creatureToElenaSensitivity, UnityEngine.Color.yellow);
		}
		// Sound and clip follow the speed chosen above, and a clip is started only when a
		// different one is playing, so Play is not sent again each step.
		if (creatureSpeed == creatureSpeed_Idle)
		{
			creatureX_component.playSound(creatureX_component.creatureWalkIdle);
			if (creatureSpriteAni.CurrentClip.name != "walk")
				creatureSpriteAni.Play("walk");
		}
		else if (this.creatureSpeed == this.creatureSpeed_Run)
		{
			creatureX_component.playSound(creatureX_component.creatureWalkRun);
			if (creatureSpriteAni.CurrentClip.name != "walk_fast")
				creatureSpriteAni.Play("walk_fast");
		}
		if (searchesUnderItself)
		{
			UnityEngine.Vector3 searchDirection = new UnityEngine.Vector3(0f, -1f, 0f);
			UnityEngine.Ray ray2 = new UnityEngine.Ray(transformCreature.position, searchDirection * sightUnder);
			UnityEngine.RaycastHit secondHit;
			secondHit = default(UnityEngine.RaycastHit);
			// Downward check: a hit kills the player even on stairs, drops the creature to the
			// player's y over one second with an ease-out tween, and sets the sprite's vertical
			// scale to 1.
			if (UnityEngine.Physics.Raycast(ray2, out secondHit, creatureToElenaSensitivity, this.creatureHitMask) && secondHit.collider.gameObject == Player.humanFormObject)
			{
				creatureX_component.playSound(creatureX_component.creatureKillElena);
				if (this.isOnRoof)
					this.creatureSpriteAni.Play("falling");
				this.StartCoroutine(Player.die());
				this.isActive = false;
				Holoville.HOTween.HOTween.To(creatureObj.transform, 1, new TweenParms().Prop("position", new PlugVector3Y(Player.humanFormObject.transform.position.y, EaseType.EaseOutQuint)));
				UnityEngine.Vector3 spriteScale = creatureSprite.scale;
				spriteScale.y = 1;
				creatureSprite.scale = spriteScale;
			}
			else
				UnityEngine.Debug.DrawRay(transformCreature.position, searchDirection * sightUnder, UnityEngine.Color.magenta);
		}
	}
	
	public virtual void findNextRP()
	{
		// Clears the physics velocity so leftover motion does not carry the creature past the
		// point.
		creatureObj.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		if (moveTowards) moveTowards.RP_Leave();
		this.moveTowards = this.rallyPoints[nextRP];
		if (this.moveTowards == null)UnityEngine.Debug.LogError("Blank Rally point, please check the Rally Points List for this creature. " + this.gameObject.name, this.gameObject);
		this.moveTowards.RP_ID = nextRP;
		this.transformRP = this.moveTowards.gameObject.transform;
		// The else belongs to the inner if, so no turn starts here while insideHole is set.
		// Otherwise the creature must face +1 when the target is to its right, and -1 when it is
		// level or to the left.
		if (!this.insideHole) if (!(this.transformRP.position.x <= this.transformCreature.position.x))
			{if (moveDirection.x != 1) flipCreature();}
		else
			if (moveDirection.x != -1) flipCreature();
		// The index wraps, so with three points the order is 0, 1, 2, 0 and so on.
		nextRP++;
		if (nextRP == this.rallyPoints.Length) nextRP = 0;
		UnityEngine.Debug.Log(":MONSTER New waypoint! " + (nextRP - 1) + "/" + rallyPoints.Length + ", direction:[" + this.moveDirection + "]");
	}
	
	public virtual void flipCreature()
	{
		flipCreature(false);
	}
	
	public virtual void flipCreature(bool collided)
	{
		UnityEngine.Debug.Log(":MONSTER flipping..");
		// Being inactive stops movement and detection until turned_in turns them back on.
		this.isActive = false;
		this.creatureSpriteAni.Play("turn_front_out");
		this.creatureSpriteAni.AnimationCompleted = (animator, clip) => turned_out();
	}
	
	public virtual void turned_out()
	{
		UnityEngine.Debug.Log(":MONSTER Turned out!");
		// Negating localScale.x mirrors the creature, for example 1 becomes -1.
		float flippedScaleX = -this.creatureObj.transform.localScale.x;
		UnityEngine.Vector3 creatureScale = this.creatureObj.transform.localScale;
		creatureScale.x = flippedScaleX;
		this.creatureObj.transform.localScale = creatureScale;
		if (insideHole)
			this.creatureSpriteAni.Play("turn_front_in");
		else
			this.creatureSpriteAni.Play("turn_front_in");
		this.insideHole = false;
		this.creatureSpriteAni.AnimationCompleted = (animator, clip) => turned_in();
	}
	
	public virtual void turned_in()
	{
		// Direction is taken from the mirrored scale, so a scale x of ±1 gives a moveDirection.x
		// of ±1, which matches the checks in findNextRP.
		this.moveDirection.x = this.creatureObj.transform.localScale.x;
		this.isActive = true;
		// Clearing the callback stops later clips from starting the turn chain again.
		this.creatureSpriteAni.AnimationCompleted = null;
		UnityEngine.Debug.Log(":MONSTER flipped over!!!!");
	}
}
