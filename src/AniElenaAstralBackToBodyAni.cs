/*
 * Plays a one-shot sprite animation that the camera follows, then turns the player back to human
 * unless dead, and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class AniElenaAstralBackToBodyAni : MonoBehaviour
{

	private tk2dSpriteAnimator aniSprite;
	
	public virtual void Start ()
	{
		aniSprite = GetComponent<tk2dSpriteAnimator>();
		aniSprite.AnimationCompleted = (animator, clip) => finishedAnimation();
		
		MyCamera.objectToFollow = gameObject;
	}
	
	public virtual void finishedAnimation ()
	{
		if (!Player.isDead)
			Player.fromGhostToHuman_HumanTime();
		aniSprite.AnimationCompleted = null;
		Destroy(gameObject);
	}
}
