/*
 * Provides steps of the desk fall: putting the ghost out of the possessed object, handing control
 * back to the player, muting the drag sound before the falling sound, and unlocking an achievement
 * when the landing sound plays.
 */
using System;
using UnityEngine;

[Serializable]
public class mansion_1_table_fallen : MonoBehaviour {

	// mansion_1_table_fall link to us
	public TriggerMovable triggMovable;
	
	public AudioSource falling;
	public AudioSource fallen;


	// 4.2.6
	public virtual void ghostOut()
	{
		triggMovable.leavePossessedItem(false);
	}

	// 4.2.7
	public virtual void returnToPlayer()
	{
		Player.disableInputAndCollision(false);	
	}
	
	// 4.2.8
	public virtual void playFalling()
	{
		triggMovable.draggFloorAudio.mute = true;
		falling.Play();

	}
	
	// 4.2.9
	public virtual void playFallen()
	{
		fallen.Play();
		
		// 11. Award user with Achievements for Moving the Desk!
		SteamManager.UnlockAchievement( SteamStatsAndAchievements.Achievement_ID.THE_STRONGEST_LITTLE_MAN.ToString() );
		 
	}

	public virtual void Main ()
	{
		
	}
}
