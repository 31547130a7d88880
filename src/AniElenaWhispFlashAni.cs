/*
 * Plays a one-shot sprite animation that, when given a target, tracks it each frame at -0.5 on z,
 * and destroys itself when the clip completes.
 */
using UnityEngine;

[System.Serializable]
public class AniElenaWhispFlashAni : MonoBehaviour
{

	private tk2dSpriteAnimator aniSprite;
	public Transform followObj;
	
	public virtual void Update ()
	{
		if (followObj)
			transform.position = followObj.position + new Vector3(0, 0, -0.5f);
	}
	
	public virtual void Start ()
	{
		aniSprite = GetComponent<tk2dSpriteAnimator>();
		aniSprite.AnimationCompleted = (animator, clip) => finishedAnimation();
	}
	
	public virtual void finishedAnimation ()
	{
		Destroy(gameObject);
	}
	
}
