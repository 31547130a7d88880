/*
 * While the game is paused, hides the language button when this object is enabled and shows it
 * again when it is disabled.
 */
using UnityEngine;

public class HandlePauseSettingsLanguage : MonoBehaviour
{
	public WW_Button language;
	void OnEnable()
	{
		print ("ENABLE");
		if(SavedSettings.IsGamePaused)
		{
			language.gameObject.SetActive(false);
		}
	}
	
	void OnDisable()
	{
		print ("DISABLE");
		if(SavedSettings.IsGamePaused)
		{
			language.gameObject.SetActive(true);
		}
	}
}
