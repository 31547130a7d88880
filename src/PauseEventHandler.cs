/*
 * Handles the pause menu: resuming play, opening the diary, notes or settings, and quitting to the
 * main menu after a confirmation.
 */
using UnityEngine;

public class PauseEventHandler : WW_UIEventHandler
{
	public GameObject YesButton;
	public GameObject PopupPanel;
	
	private void OnEnable()
	{
		UICamera.selectedObject = InitialPressable.gameObject;
		WW_UIEventListener.Current.WWUIEventHandler = this;
	}
	
	public override void DoAction(string actionName)
	{
		switch (actionName)
		{
			case "BackButton":
				BackButtonPushed();
				break;
			
			case "YesButton":
				YesButtonPushed();
				break;
			
			case "NoButton":
				NoButtonPushed();
				break;
			
			// Cancel inside the quit popup just closes it.
			case "YesButtonCancel":
				ClosePopup();
				break;
			
			case "NoButtonCancel":
				ClosePopup();
				break;
			
			case "DiaryButton":
				LevelLoader.Current.OpenPauseDiaryFromPause();
				break;

			case "NotesButton":
				LevelLoader.Current.OpenPauseNotesFromPause();
				break;

			case "SettingsButton":
				LevelLoader.Current.OpenSettings();
				break;

			case "QuitButton":
				QuitButtonPushed();
				break;

			// Cancel on any main button resumes play, as the back button does.
			case "DiaryButtonCancel":		
			case "NotesButtonCancel":
			case "SettingsButtonCancel":
			case "QuitButtonCancel":
			case "BackButtonCancel":
				BackButtonPushed();
				break;
		}
	}

	private void NoButtonPushed()
	{
		ClosePopup();
	}

	private void YesButtonPushed()
	{
		// Quitting marks the quit, clears the pause and game-on flags and loads the empty scene,
		// then hides the popup and opens the menu.
		SavedSettings.IsQuitPushed = true;
		SavedSettings.IsGamePaused = false;
		SavedSettings.IsGameOn = false;
      
        Application.LoadLevel("EmptyScene");
		ClosePopup();

		LevelLoader.Current.OpenMenu();
	}

	private void ClosePopup()
	{
		PopupPanel.SetActive(false);
	}
	
	private void QuitButtonPushed()
	{
		PopupPanel.SetActive(true);
		UICamera.selectedObject = YesButton;
	}
	
	private void BackButtonPushed()
	{
		// Resuming looks up the object named _GameCamera and reapplies its sound effect volume
		// through ListenerVolume before leaving the menu, so that object must exist in the scene.
		GameObject.Find("_GameCamera").GetComponent<ListenerVolume>().AdjustSfx();
		LevelLoader.Current.ExitMenu();
	}
}
