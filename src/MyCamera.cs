/*
 * Drives the main camera: each fixed step it eases toward a followed object, adds an optional
 * shake, clamps to bounds taken from the walls object, pins z, moves parallax layers and animates
 * bloom. Shake and screen darkening are requested through static methods that only set static
 * timers, and FixedUpdate consumes those timers, so a request takes effect on the next step. Awake
 * must run first because it sets Current and mainCam and fetches the effect components that
 * adjustBrightness and FixedUpdate use. Start then derives the bounds from the view size and
 * begins a short darkening, and OnDestroy clears the static references.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class MyCamera : MonoBehaviour {

	[NonSerialized]
	public static MyCamera Current;
	
	/// <summary>
	/// Added to the near and far parallax layers every step, on top of their scrolled positions.
	/// </summary>
	Vector2 nearOffset = new Vector2(0f, 1.81f);
	Vector2 skyOffset = new Vector2(15.9f, 2.77f);
	public float smoothTime = 2;
	
	/// <summary>
	/// Assigned from outside; Start snaps to it and FixedUpdate eases toward it, and without it the
	/// camera holds its position apart from shake.
	/// </summary>
	[NonSerialized]
	public static GameObject objectToFollow;
	[NonSerialized]
	public static Camera mainCam;
	public AudioClip startGameSound;
	public GameObject screenDarkener;
	public GameObject savingMessageLink;
	[NonSerialized]
	public static GameObject savingMessage;
	public GameObject walls;
	/// <summary>
	/// Stay 0 when walls is unset, and FixedUpdate treats a zero boundaryLeft as having no bounds
	/// at all.
	/// </summary>
	float boundaryTop;
	float boundaryBot;
	float boundaryLeft;
	float boundaryRight;
	[NonSerialized]
	public static float shakeOffset;
	[NonSerialized]
	public static float shakeDuration;
	[NonSerialized]
	public static float shakeIntensity;
	//darken var
	[NonSerialized]
	public static float darkDuration;
	[NonSerialized]
	public static float darkIntensity;
	[NonSerialized]
	public static float darkFadeInTime;
	[NonSerialized]
	public static float darkFadeInStep;
	[NonSerialized]
	public static float darkFadeOutTime;
	[NonSerialized]
	public static float darkFadeOutStep;
	[NonSerialized]
	public static float darkOffset;
	
	public bool usesParalax;
	GameObject paralaxBackgroundClosest;
	Vector3 paralaxBackgroundClosestOrigPos;
	GameObject paralaxBackgroundNear;
	Vector3 paralaxBackgroundNearOrigPos;
	GameObject paralaxBackgroundFar;
	Vector3 paralaxBackgroundFarOrigPos;
	Vector2 middleOfWorld;
	Vector2 worldSize;
	
	public GameObject additionalForegroundObject;
	Vector3 additionalForegroundObjectOrigPos;
	public Bloom bloomComponent;
	public CC_RadialBlur blurComponent;
	public CC_DoubleVision doubleVisComponent;
	
	public GameObject savingText;
	public CC_BrightnessContrastGamma brightnessScript;
	public tk2dFontData ChineseFont;
	public tk2dFontData NormalFont;
	private tk2dTextMesh infoMsgText;
	
	public virtual void Awake()
	{
		Current = this;
		infoMsgText = savingText.GetComponent<tk2dTextMesh>();
		infoMsgText.scale = new Vector3(1.4f,1.7f,2);
		infoMsgText.font = NormalFont;
		// Chinese text swaps in its own font and a smaller, uniform scale in place of the defaults
		// set just above.
		if(SavedSettings.Language!=null && SavedSettings.Language.Equals("Chinese"))
		{
			infoMsgText.font = ChineseFont;
			infoMsgText.scale = new Vector3(1.2f,1.2f,1.2f);
		}
		bloomComponent = GetComponent<Bloom>();
		blurComponent = GetComponent<CC_RadialBlur>();
		doubleVisComponent = GetComponent<CC_DoubleVision>();
		brightnessScript = GetComponent<CC_BrightnessContrastGamma>();
		
		mainCam = GetComponent<Camera>();
		savingMessage = savingMessageLink;
		StartCoroutine(hideSaveText());
		
		adjustBrightness();
 	}
	public virtual IEnumerator hideSaveText()
	{
		tk2dTextMesh textComp = savingText.GetComponent<tk2dTextMesh>();
		// A null mode falls back to LOADING, and a localized text equal to HIDE_TRANSITION_IMAGE
		// is shown as nothing.
		if(WW_TransitionScene.saveOrLoad==null) WW_TransitionScene.saveOrLoad=WW_TransitionScene.LOADING;
		textComp.text = GameLocalizer.GetText(WW_TransitionScene.saveOrLoad);
		if(textComp.text==WW_TransitionScene.HIDE_TRANSITION_IMAGE) textComp.text = string.Empty;
		textComp.Commit();
		// 0.7 s later the message object is deactivated, even when its text was blanked.
		yield return new WaitForSeconds(.7f);
		savingText.SetActive(false);
	}
	
	public virtual void Start()
	{
		
		if( walls ) {
			Vector3 viewCenter;
			// xOffset and yOffset come out as half the visible width and height at depth 1.
			viewCenter = mainCam.ViewportToWorldPoint(new Vector3(0.5f,0.5f,1));
			Vector3 originPoint;
			originPoint = mainCam.ViewportToWorldPoint(new Vector3(0,0,1));
			float xOffset;
			xOffset = viewCenter.x-originPoint.x;
			float yOffset;
			yOffset = viewCenter.y-originPoint.y;
			// Bounds shrink the walls' rectangle by half a view on each side, so the view's edges
			// stay inside it; e.g. walls centred at x 0, 20 wide, with a half-view of 5, give left
			// -5 and right 5.
			boundaryLeft = walls.transform.position.x+-walls.renderer.bounds.size.x/2.0f+xOffset;
			boundaryRight = walls.transform.position.x+walls.renderer.bounds.size.x/2.0f-xOffset;
			boundaryTop = walls.transform.position.y+walls.renderer.bounds.size.y/2.0f-yOffset;
			boundaryBot = walls.transform.position.y-walls.renderer.bounds.size.y/2.0f+yOffset;
		}
		
		if( objectToFollow ) {
		    this.transform.position = objectToFollow.transform.position;
	    	float z;
	    	// This z lasts only until the first FixedUpdate, which pins z to -11.
	    	z = WW_ZOrder.getZ(WW_ZOrder.Z.NEW_CAMERA_FOLLOW);
    		Vector3 changedPos;
    		changedPos = this.transform.position;
    		changedPos.z = z;
	    	this.transform.position = changedPos;
		}
		else {
	    	Debug.LogWarning("Can't start camera properly - objectToFollow not defined.");
		}
		
		// Player.activeFormObject must already be set here; the camera then renders only the
		// layers in the player's visibleInHuman mask.
		mainCam.cullingMask = (int) Player.activeFormObject.GetComponent<Player>().visibleInHuman;
		
		// Starts a darkening at full intensity with no delay and no fade-in, held for 0.2 s and
		// faded out over 0.5 s.
		darkenCamera(1, .2f, 0f , 0.5f, 0);
	}

	public virtual void FixedUpdate()
	{
		var destination = transform.position;
		if( objectToFollow ) {
			// In FixedUpdate, Time.deltaTime is the fixed step, so with smoothTime 2 and a 0.02 s
			// step the camera covers 4% of the remaining distance each step.
			destination = Vector3.Lerp(transform.position, objectToFollow.transform.position, Time.deltaTime * smoothTime);
		}

		// The shake waits out shakeOffset first, then jitters for shakeDuration seconds.
		if (shakeOffset > 0) {
			shakeOffset -= Time.deltaTime;
		}
		else if (shakeDuration > 0)
		{	
			// The shake moves only x and y, since insideUnitCircle is two-dimensional.
			destination += (Vector3)(UnityEngine.Random.insideUnitCircle * shakeIntensity);
			shakeDuration -= Time.deltaTime;
		}
	
		// Darkening runs as a chain: wait out darkOffset, raise alpha while darkFadeInStep counts
		// below zero, hold while darkDuration counts down, then lower alpha while darkFadeOutStep
		// counts down and deactivate the darkener; each branch runs only once the earlier ones are
		// spent.
		if(darkOffset >0) {
			darkOffset-= Time.deltaTime;
		}
		else if(darkFadeInStep >= 0) {
			screenDarkener.SetActive(true);
			darkFadeInStep -= Time.deltaTime;
			// Alpha grows with elapsed fade-in; e.g. intensity 1, fade-in 0.5 and 0.2 left give
			// 0.6.
			float newDrkIntensity = darkIntensity*((darkFadeInTime-darkFadeInStep)/darkFadeInTime);
			
			var drkCol = screenDarkener.renderer.material.color;
			drkCol.a = newDrkIntensity;
			screenDarkener.renderer.material.color = drkCol;
		}
		else if(darkDuration >= 0) {
			darkDuration -= Time.deltaTime;
		}
		else if(darkFadeOutStep >= 0) {
			darkFadeOutStep -= Time.deltaTime;
			// e.g. intensity 1, fade-out 0.5 and 0.25 left give alpha 0.5.
			float newDrkIntensity = darkIntensity*(darkFadeOutStep/darkFadeOutTime);
			
			
			var drkCol = screenDarkener.renderer.material.color;
			drkCol.a = newDrkIntensity;
			screenDarkener.renderer.material.color = drkCol;
			if(darkFadeOutStep<=0) screenDarkener.SetActive(false);
		}

		// Check the boundaries
		if (boundaryLeft != 0)
		{
			// When the destination equals the current position nothing is written, so clamping
			// happens only while the camera moves.
			if (destination != transform.position)
			{
				if (destination.x < boundaryLeft)
				{
					destination.x = boundaryLeft;
				}
				else if ( destination.x > boundaryRight)
				{
					destination.x = boundaryRight;
				}
				
				if (destination.y > boundaryTop)
				{
					destination.y = boundaryTop;
				}
				else if ( destination.y < boundaryBot)
				{
					destination.y = boundaryBot;
				}
				
				transform.position = destination;
			}
		}
		else
		{
			transform.position = destination;
		}

		
		var changedPos = transform.position;
		// z is forced to -11 every step, which overrides the z chosen in Start.
		changedPos.z = -11;
		transform.position = changedPos;

		paralaxMove();
		
		// Perlin noise over time makes the bloom drift smoothly, intensity within about 0.05 to
		// 0.55 and threshold within about 0.05 to 0.8.
		bloomComponent.bloomIntensity = 0.05f+Mathf.PerlinNoise(Time.time*0.45f,Time.time*0.5f)*0.5f;
		bloomComponent.bloomThreshhold = 0.05f+Mathf.PerlinNoise(Time.time*0.7f,Time.time*0.7f)*0.75f;
	}
	
	public static void adjustBrightness()
	{
		Current.brightnessScript.enabled=true;
		// The stored 0 to 1 setting maps to -50 to 50 around a default of 0; e.g. 0.8 gives 30,
		// and the cast truncates, so 0.257 gives 25.
		int brightness = (int)((PlayerPrefs.GetFloat("Brightness",0.5f)-0.5f)*100);
		Current.brightnessScript.brightness = brightness;
		
	}
	
	public static void shakeCamera(float intensity, float duration, float offset) {
		shakeOffset = offset;
		shakeDuration = duration;
		shakeIntensity = intensity;

		// On PLATFORM_OUYA the shake is cancelled straight after being set, so it never shows
		// there.
		if(HandlePlayerInput.ACTIVE_PLATFORM == HandlePlayerInput.PLATFORM_OUYA) {
			shakeCameraStop();
		}
	}
	
	public static void shakeCameraStop() {
		shakeDuration = 0;
		shakeOffset = 0;
	}
	
	public static void darkenCamera(float intensity, float duration, float fadeInTime, float fadeOutTime, float offset)
	{
		darkOffset = offset;
		darkDuration = duration;
		darkIntensity = intensity;
		darkFadeInTime = fadeInTime;
		darkFadeInStep = fadeInTime;
		darkFadeOutTime = fadeOutTime;
		//Prevent division by 0
		if(darkFadeOutTime == 0) darkFadeOutTime = 0.01f;
		darkFadeOutStep = fadeOutTime;
	}
	
	public virtual void paralaxMove()
	{
		if(!usesParalax) return;
		// On the first call only, finds the layers by tag, pins their z to 2, 1.8 and 1, and
		// records their start positions and the walls' centre, so usesParalax needs walls and all
		// three tagged objects.
		if(!paralaxBackgroundNear)
		{
			Debug.Log(":CAMERA Setting paralax");
			paralaxBackgroundFar = GameObject.FindWithTag("text_back_tag");
			Vector3 backPos;
			backPos = paralaxBackgroundFar.transform.position;
			backPos.z = 2;
			paralaxBackgroundFar.transform.position = backPos;
			paralaxBackgroundFarOrigPos = new Vector3(paralaxBackgroundFar.transform.position.x,paralaxBackgroundFar.transform.position.y,paralaxBackgroundFar.transform.position.z);
			
			paralaxBackgroundNear = GameObject.FindWithTag("text_mid_tag");
			Vector3 midPos;
			midPos = paralaxBackgroundNear.transform.position;
			midPos.z = 1.8f;
			paralaxBackgroundNear.transform.position = midPos;
			paralaxBackgroundNearOrigPos = new Vector3(paralaxBackgroundNear.transform.position.x,paralaxBackgroundNear.transform.position.y,paralaxBackgroundNear.transform.position.z);
			
			paralaxBackgroundClosest = GameObject.FindWithTag("text_front_tag");
			Vector3 frontPos;
			frontPos = paralaxBackgroundClosest.transform.position;
			frontPos.z = 1;
			paralaxBackgroundClosest.transform.position = frontPos;
			paralaxBackgroundClosestOrigPos = new Vector3(paralaxBackgroundClosest.transform.position.x,paralaxBackgroundClosest.transform.position.y,paralaxBackgroundClosest.transform.position.z);
			
			middleOfWorld = new Vector2(walls.transform.position.x,walls.transform.position.y);
			worldSize = new Vector2(walls.renderer.bounds.size.x,walls.renderer.bounds.size.y);
			if(additionalForegroundObject) additionalForegroundObjectOrigPos = additionalForegroundObject.transform.position;
		}
		Vector3 camPos = mainCam.ViewportToWorldPoint(new Vector3(0.5f,0.5f,1));
		// howFar is the camera's offset from the walls' centre.
		Vector2 howFar = new Vector2(camPos.x-middleOfWorld.x,camPos.y-middleOfWorld.y);
		
		// Layers follow the camera by a fraction of that offset, so on screen the far layer drifts
		// at 0.25 of the camera's speed and the near one at 0.7; e.g. 10 units right moves far by
		// 7.5 plus skyOffset and near by 3 plus nearOffset.
		paralaxBackgroundFar.transform.position = paralaxBackgroundFarOrigPos+(Vector3)howFar*0.75f;
		Vector3 farPos;
		farPos = paralaxBackgroundFar.transform.position;
		farPos.z = paralaxBackgroundFarOrigPos.z;
		paralaxBackgroundFar.transform.position = farPos;
		farPos = paralaxBackgroundFar.transform.position;
		farPos.x = farPos.x+skyOffset.x;
		paralaxBackgroundFar.transform.position = farPos;
		farPos = paralaxBackgroundFar.transform.position;
		farPos.y = farPos.y+skyOffset.y;
		paralaxBackgroundFar.transform.position = farPos;
		
		paralaxBackgroundNear.transform.position = paralaxBackgroundNearOrigPos+(Vector3)howFar*0.3f;
		Vector3 nearPos;
		nearPos = paralaxBackgroundNear.transform.position;
		nearPos.x = nearPos.x+nearOffset.x;
		paralaxBackgroundNear.transform.position = nearPos;
		nearPos = paralaxBackgroundNear.transform.position;
		nearPos.y = nearPos.y+nearOffset.y;
		paralaxBackgroundNear.transform.position = nearPos;
		nearPos = paralaxBackgroundNear.transform.position;
		nearPos.z = paralaxBackgroundNearOrigPos.z;
		paralaxBackgroundNear.transform.position = nearPos;
		
		if(additionalForegroundObject)
		{
			Vector3 foregroundPos;
			foregroundPos = additionalForegroundObject.transform.position;
			// The foreground moves against the camera on x only, 2 units for every 10, so it
			// appears to pass faster than the scene.
			foregroundPos.x = additionalForegroundObjectOrigPos.x-howFar.x*0.2f;
			additionalForegroundObject.transform.position = foregroundPos;
		}
	}
	
	public virtual void OnDestroy() {
		// Clears the statics so nothing holds on to this destroyed camera.
		Current = null;
		savingMessage = null;
	}
	
	
}
