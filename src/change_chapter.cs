/*
 * Advances the saved chapter only when it currently equals "Chapter " plus switchFrom, so repeated
 * perform calls after the change do nothing.
 */
using UnityEngine;

//used to help load chapters
public class change_chapter : WW_Game_Action {

	public string switchFrom;
	public string switchTo;
	public bool showChapterText;
	

	public override void perform(){
		if (SavedData.getChapter() == "Chapter " + switchFrom){
			Debug.Log(":GAME Changing chapters. From:" + SavedData.getChapter() + ", to:" + switchTo);
			SavedData.setChapter("Chapter " + switchTo);
			// int.Parse throws unless switchTo is a plain integer such as 3.
			if (showChapterText) WW_TransitionScene.SHOW_CHAPTER = int.Parse(switchTo);
		}
	}

	
	
}
