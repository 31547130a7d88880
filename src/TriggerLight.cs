/*
 * Lights a point light while the player is inside its area and has a clear line of sight to it,
 * passing a single Player.crntLightActive slot between lights. Each frame, Update casts a line
 * from the trigger to the player against shadowLayer. activateLight takes the slot if it is free,
 * or takes it from another light only when this light is nearer. An optional torch animator scales
 * intensity and range through its frame events.
 */
using UnityEngine;

[System.Serializable]
public class TriggerLight : TriggerBasic
{
	public Light myLight;
	public GameObject lightPlane;
	public bool showLightPlane;
	public float triggerSize = 1;
	
	public LayerMask shadowLayer;
	
	private Vector3 triggerPosIn2D ;

	// dynamic torches
	public tk2dSpriteAnimator syncWithTorch;
	private float startLightIntensity;
	private float startLightRange;

	public override void Start ()
	{

		// Update replaces this position's z with the player's z, so the linecast runs in the
		// player's plane.
		triggerPosIn2D = this.gameObject.transform.position ;
		myLight.enabled = false ;

		if (syncWithTorch)
			syncWithTorch.AnimationEventTriggered = flickerTorch;
		
		startLights();
		
	}

	public virtual void startLights()
	{
		// The base values are recorded once, so torch events scale from them instead of
		// compounding.
		startLightIntensity = myLight.intensity;

		startLightRange = myLight.range;
	}


	public virtual void activateLight ()
	{
		if (Player.crntLightActive == null )
		{	
			myLight.enabled = true ;
			Player.crntLightActive = this;
			
		}
		else
		{
			// Vector2.Distance drops z, so nearness is measured in x and y only.
			float distToPlayerNow = Vector2.Distance(Player.humanFormObject.transform.position , Player.crntLightActive.gameObject.transform.position) ;
			float distToPlayerNew = Vector2.Distance(Player.humanFormObject.transform.position , this.gameObject.transform.position) ;

			if ( distToPlayerNew < distToPlayerNow )
			{
				// triggerExit leaves the light on while the player is not in human form.
				((TriggerLight)Player.crntLightActive).myLight.enabled = false ;
				Player.crntLightActive.triggerExit();
				myLight.enabled = true ;
				Player.crntLightActive = this;
			}
		}
	}




	public override void Update ()
	{

		if (triggerEntered)
		{
			triggerPosIn2D.z = Player.humanFormObject.transform.position.z ;
			Vector3 direction = Player.humanFormObject.transform.position - triggerPosIn2D ;
			direction.Normalize();

			// Any collider on shadowLayer between the trigger and the player counts as shadow.
			if (!Physics.Linecast(triggerPosIn2D , Player.humanFormObject.transform.position , shadowLayer) )
			{
				if (!myLight.enabled)
					activateLight();
				Debug.DrawLine(triggerPosIn2D,Player.humanFormObject.transform.position,Color.blue);

			}
			else
			{
				// A blocked line gives up the slot, so another light can take it.
				if (Player.crntLightActive == this)
					Player.crntLightActive = null;

				myLight.enabled= false;
				Debug.DrawLine(triggerPosIn2D,Player.humanFormObject.transform.position,Color.magenta);
			}
		}
		
	}
	
	public virtual void flickerTorch (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum) 
	{
		if (triggerEntered == false)
			return ;

		// Example: an event string "0.5x2" sets intensity to half and range to twice their start
		// values. Parsing uses the invariant culture, so a dot is the decimal mark.
		string frameType = clip.GetFrame(frameNum).eventInfo ;

			string[] splitter = frameType.Split("x"[0]);
		
			myLight.intensity = (float.Parse(splitter[0], System.Globalization.CultureInfo.InvariantCulture) ) * startLightIntensity ;
			myLight.range = float.Parse(splitter[1], System.Globalization.CultureInfo.InvariantCulture) * startLightRange;
	}

	public override bool triggerEnter ()
	{
		// This override does not call base.triggerEnter; it only switches the inspect button to
		// its use form and marks entry.
		if (triggerEntered == false)
		{
			Debug.Log(":TRIGGERS (+)triggerEnter"+" ("+this.GetType().ToString()+")",this.gameObject);
			VirtualController vc = (VirtualController) HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController)) ;
			vc.InspectButton.SwitchToUseButton();
			triggerEntered = true;
		
			return true;
		}
		return false;
	}
	
	public override bool triggerExit ()
	{
		if ( Player.activeFormObject != Player.humanFormObject)
		{
			return false;
		}

		myLight.enabled = false ;

		// Only the holder releases the slot, and a claim held by another light is left as it is.
		if (Player.crntLightActive == this)
			Player.crntLightActive = null;

		return base.triggerExit();
	}
}
