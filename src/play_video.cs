/*
 * Plays a full-screen movie on entering the scene and then moves on. Start fades out the running
 * music through MusicManager.PlayerDied and starts a coroutine. The coroutine waits 0.3 seconds,
 * plays the movie from the ouya folder, then either performs actionAfterPlay or loads the next
 * scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class play_video : MonoBehaviour
{
	public string nextScene;
	public string movieFileName;
	public WW_Game_Action actionAfterPlay;

	public virtual void  Start (){
		Debug.Log ("starting vid in courutine playMobile..." + movieFileName);
		stopGameMusic();
		StartCoroutine(playMobile());
	}
	
	public virtual IEnumerator playMobile (){
		yield return new WaitForSeconds(.3f);
		// On handheld platforms this call pauses the game until the movie ends or input cancels
		// it, so the load follows playback.
		Handheld.PlayFullScreenMovie ("ouya/"+movieFileName+".mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		yield return new WaitForEndOfFrame();
		nextSceneLoad();
	}
	
	public virtual  void  stopGameMusic (){
		GameObject music = GameObject.FindWithTag("MusicManager");
		if (music != null) ((MusicManager)music.GetComponent(typeof(MusicManager))).PlayerDied();
	}
	
	public virtual  void  nextSceneLoad (){
		if(actionAfterPlay){
			Debug.Log("Loading next scene..performing action instead changing scenes. Action will change scene.");
			actionAfterPlay.perform();
		}else{
		   	Debug.Log("Loading next scene.." + nextScene);
			// While a new game is on its way to the first scene with the chapter 1 title still to
			// show, the transition scene replaces nextScene.
			if (NewGameEventHandler.leaveForEvsatix_sceneName == NewGameEventHandler.leaveForEvsatix_sceneNameInitial && NewGameEventHandler.leaveForEvsatix_chapter1Text){
				Application.LoadLevel("TransitionScene");
			}else{
				Application.LoadLevel(nextScene);
				System.GC.Collect();
		}
		}	
	}
		
}
