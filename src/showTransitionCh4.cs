/*
 * Loads TransitionScene after setting the static WW_TransitionScene fields. With endAsInTheEnd
 * set, it also unlocks ACHIEVEMENT_27 and uses chapter 6 with EmptyScene. Otherwise it uses the
 * showChapterPic and sceneName fields.
 */
using System;
using UnityEngine;

[Serializable]
public class showTransitionCh4 : WW_Game_Action
{
    public int showChapterPic;

    public string sceneName;
    
    public bool endWithChapter3;
    
    public bool endAsInTheEnd;
    
    public override void perform()
    {
    	
    	if(endAsInTheEnd)
    	{
    		SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_27.ToString());
			 Debug.Log("Game finishing THE END..");
			 WW_TransitionScene.SHOW_CHAPTER = 6;
			 WW_TransitionScene.sceneName = "EmptyScene";
			 WW_TransitionScene.saveOrLoad = string.Empty;
			 Application.LoadLevel("TransitionScene");
    		
    	}else{
    	
			 WW_TransitionScene.SHOW_CHAPTER = showChapterPic;
			 WW_TransitionScene.sceneName = sceneName;
			 WW_TransitionScene.saveOrLoad = string.Empty;
			 Application.LoadLevel("TransitionScene");
			 }
    }
}
