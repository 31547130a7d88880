/*
 * On start, opens the menu through the current level loader, or logs when there is none.
 */
using UnityEngine;

public class open_main_menu : MonoBehaviour {
	
	public void Start(){
		if(LevelLoader.Current)
			LevelLoader.Current.OpenMenu();
		else Debug.Log (":GAME I would load Main Menu now, but it's not present in the scene.");
	}
	
}
