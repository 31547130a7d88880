using System;
using System.Collections.Generic;
using UnityEngine;


/*
	LEVEL 3 : CHAPTER 3
*/
[Serializable]
public class mansion3_wortham4_cutscene_dialogFinished : TriggerDialogFinished
{
	public WW_Game_Action changeChapter;
	public int overworldSpawnDoor;
	/// <summary>
	/// The mid cutscene is checked first; with both flags set the end cutscene never plays.
	/// </summary>
	public bool takeMeToMidCutScene = true; // Done so since it is the first trigger
	public bool takeMeToEndCutScene;
	public TriggerChangeScene saveDoorSpawnOnEnd;
	
	// Make up our own dialogFinished(). So I dont need extra things other clases
	public override void dialogFinished()
	{
		StartCoroutine( changeSceneNow() );
	}
	
	
	public virtual System.Collections.IEnumerator changeSceneNow()
	{
		// Two seconds pass after the dialog before anything changes.
		yield return new WaitForSeconds(2);
		GameObject possiblePreexistingMusicManager = null;
		
		if( takeMeToMidCutScene )
		{	
			// change chapter
			changeChapter.perform();
			
			// Change spawn cause they are on different scenes
			PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_DoorId", overworldSpawnDoor );
			
			// Darkens, then waits 1.5 s so the fade finishes before the music stops and the scene
			// changes.
			MyCamera.darkenCamera(1, 999, 1, 1, 0);
			yield return new WaitForSeconds(1.5f);
			
			// Change the music
			possiblePreexistingMusicManager = GameObject.FindWithTag("MusicManager");
			// The music manager may be absent, so it is only called when it is found.
			if( possiblePreexistingMusicManager != null )
				( (MusicManager) possiblePreexistingMusicManager.GetComponent (typeof (MusicManager) ) ).PlayerDied();
			
			// Change scene
			WW_TransitionScene.transitiningTo("MidCutscene", WW_TransitionScene.HIDE_TRANSITION_IMAGE);
		}
		else if( takeMeToEndCutScene )
		{
			// Change spawn cause they are on different scenes
			PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_DoorId", saveDoorSpawnOnEnd.myDoorId ); // somehow my file does not save this door only the other scene I am on the same scene and this door dosent load the one save exactly at that position thats odd.
			
			// unlock ach now in a real game you can see it on screen
			SteamManager.UnlockAchievement( SteamStatsAndAchievements.Achievement_ID.THE_SECOND_MEMBER_OF_SONG_QUARTET.ToString() );
		
			MyCamera.darkenCamera(1, 999, 1, 1, 0);
			yield return new WaitForSeconds(1.5f);
			
			// Change the music
			possiblePreexistingMusicManager = GameObject.FindWithTag("MusicManager");
			if( possiblePreexistingMusicManager != null )
				( (MusicManager) possiblePreexistingMusicManager.GetComponent (typeof (MusicManager) ) ).PlayerDied();
			
			// Change scene
			WW_TransitionScene.transitiningTo("EndCutScene", WW_TransitionScene.HIDE_TRANSITION_IMAGE);
		}
		
		
		
		
	}
	

}
