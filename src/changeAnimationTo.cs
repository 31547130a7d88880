using UnityEngine;

//should've made this and similar scripts sooner! easy way to tell tk2d to change animations. Mostly for sprite to sprite animations
public class changeAnimationTo : WW_Game_Action {

	public tk2dSpriteAnimator animator;
	public string aniName;
	public WW_Game_Action actionAfter;
	/// <summary>
	/// Plays the animation, then runs the chained action if one is set.
	/// </summary>
	public override void perform(){
		animator.Play(aniName);
		if ( actionAfter ) actionAfter.perform();
	}

	
	
}
