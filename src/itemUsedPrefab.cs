/*
 * Shows an item banner parented to the camera: after one second it tweens from offscreenPos to
 * centerPos on local y, holds four seconds, then tweens back and destroys itself. A static slot
 * holds the current banner, so a new one pushes the old one out, and any inventory animation
 * dismisses it early.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class itemUsedPrefab : MonoBehaviour
{
	public tk2dTextMesh itemName;
	public tk2dSprite itemSprite;
	[System.NonSerialized]
	public float centerPos;
	[System.NonSerialized]
	public float offscreenPos;
	public float xPos;
	public tk2dFontData ChineseFont;
	public tk2dFontData NormalFont;
	
	[System.NonSerialized]
	
	public static itemUsedPrefab crntItemPicShowing;
	
	private bool hiding;

	public itemUsedPrefab () {	
		centerPos = -1.7f;
		offscreenPos = -2.877533f;
	}

	public virtual void Start ()
	{
		// Only a Chinese language setting gets the Chinese font at uniform 1.5 scale; any other
		// value, including null, gets the normal font.
		bool fontSet = false;
		if (SavedSettings.Language != null && SavedSettings.Language.Equals("Chinese"))
		{
			itemName.font = ChineseFont;
			itemName.scale = new Vector3(1.5f, 1.5f, 1.5f);
			fontSet = true;
		}
		if (!fontSet)
		{
			itemName.font = NormalFont;
			itemName.scale = new Vector3(1.6f, 2.0f, 1.7f);
		}
		
		transform.position = new Vector3(0, 0, 0);
		transform.parent = MyCamera.mainCam.transform;
		
		if (HandlePlayerInput.ACTIVE_PLATFORM == HandlePlayerInput.PLATFORM_OUYA)
		{
			centerPos = -1;
		}
		
		transform.localPosition = new Vector3(xPos, offscreenPos, 2.84f); //place next to camera
		
		StartCoroutine(animateItem());
	}

	public virtual void Update ()
	{
		if (Inventory.isAnimating)
			slideOut();
	}

	public virtual IEnumerator animateItem ()
	{
		// Only one item picture is tracked at a time: a newcomer sends the current one sliding out
		// and takes the slot.
		if (crntItemPicShowing)
			crntItemPicShowing.slideOut();
		crntItemPicShowing = this;
		
		yield return new WaitForSeconds(1);
		
		slideIn();
		yield return new WaitForSeconds(4);
		slideOut();
	}

	public virtual void slideIn ()
	{
		// Once slideOut has begun, a late slideIn is skipped so two tweens never drive the
		// position at once.
		if (!hiding)
        
        Holoville.HOTween.HOTween.To(gameObject.transform, 1, new Holoville.HOTween.TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3Y(centerPos, Holoville.HOTween.EaseType.EaseOutBack)));
	}
	
	public virtual void slideOut ()
	{
		// The hiding flag makes the exit tween run once, though Update, the coroutine and a newer
		// banner may all call it.
		if (!hiding)
		{
			hiding = true;
			Holoville.HOTween.HOTween.To(gameObject.transform, 0.7f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3Y(offscreenPos, Holoville.HOTween.EaseType.EaseOutBack)).OnComplete(destroyMe));

		}
	}
	
	public virtual void destroyMe ()
	{
		// A newer banner may already hold the slot, so it is cleared only while it still points
		// here.
		if (crntItemPicShowing == this)
			crntItemPicShowing = null;
		Destroy(gameObject);
	}
	
}
