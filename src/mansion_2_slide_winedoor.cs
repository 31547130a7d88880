using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class mansion_2_slide_winedoor : WW_Game_Action
{
	public Animation rackAnimation;
	public GameObject changeSceneObj;
	public GameObject winerackpuzzleObj;
	public AudioSource slidingSound;

	// Link to the PlayAnimation function, so you cant stop it
	public override void perform()
	{
		// Input stays locked for the whole 6 second slide and is released before the scene exit is
		// shown.
		Player.disableInputAndCollision(true);
		StartCoroutine(playAnimation());
	}
	
	public virtual System.Collections.IEnumerator playAnimation()
	{
		rackAnimation.Play();
		slidingSound.Play();
		// Six seconds should cover the rack animation and sound.
		yield return new WaitForSeconds(6);
		
		Player.disableInputAndCollision(false);

		changeSceneObj.SetActive(true);
		winerackpuzzleObj.SetActive(false);
		
		// 10. Reward user with Achievements for Unlocking Venas key piece on the winerack!
		SteamManager.UnlockAchievement( SteamStatsAndAchievements.Achievement_ID.ONE_IN_OVER_4_BILLION.ToString() );

	}
}
