/*
 * Handles the new game screen: choosing a language, opening the brightness setting, starting a
 * game or going back to the menu. The underline list marks the saved language on enable and again
 * after each change. Starting a game creates a profile and writes, into a static scene-name field
 * that LoadGameEventHandler also writes, the scene that follows the start video.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewGameEventHandler : WW_UIEventHandler
{
	public string				NewPlayerName;
	public List<GameObject>		LanguageUnderlines;

	public static string		leaveForEvsatix_sceneName;
	/// <summary>
	/// Scene used for a fresh start when loading of presaved games is off.
	/// </summary>
	public static string		leaveForEvsatix_sceneNameInitial = "Catacombs_1";
	public static bool			leaveForEvsatix_chapter1Text = false;
	
	
	private void OnEnable()
	{
		UICamera.selectedObject = CurrentPressable.gameObject;
		WW_UIEventListener.Current.WWUIEventHandler = this;
		CloseLanguageUnderlines();
		ActivateLanguageUnderlines(SavedSettings.Language);
	}

	public override void DoAction(string actionName)
	{
		switch (actionName)
		{
		 			
			case "LanguageButton":		
				SetLanguage(CurrentPressable.GetComponent<WW_LanguageButton>().Language);
			 	break;
			
			case "StartButton":		
			 	StartButtonPushed();
			 	break;

			case "BrightnessButton":
			 	BrightnessButtonPushed();
			 	break;

			case "BackButtonCancel":
			case "LanguagePanelButtonCancel":
			case "ProfileNameButtonCancel":
			case "StartButtonCancel":
			case "BrightnessButtonCancel":			
			case "BackButton":			
				BackButtonPushed();
				break;
		}
	}

	private void CloseLanguageUnderlines()
	{
		foreach (var underline in LanguageUnderlines)
		{
			underline.SetActive(false);
		}
	}

	private void ActivateLanguageUnderlines(string language)	
	{
		switch (language)
		{
            // Underlines are picked by fixed index, with Brazil at 9 and Chinese at 8, so the list
            // needs ten entries in that order. An unknown language only logs an error and leaves
            // every underline off.
            case "English":
				LanguageUnderlines[0].SetActive(true);
				break;

			case "German":
				LanguageUnderlines[1].SetActive(true);
				break;

       		case "Russian":
				LanguageUnderlines[2].SetActive(true);
				break;

			case "Italian":
				LanguageUnderlines[3].SetActive(true);
				break;

			case "Spanish":
				LanguageUnderlines[4].SetActive(true);
				break;

            case "French":
				LanguageUnderlines[5].SetActive(true);
				break;
			
			case "Ukrainian":
				LanguageUnderlines[6].SetActive(true);
				break;
			
			case "Polish":
				LanguageUnderlines[7].SetActive(true);
				break;

            case "Brazil":
                LanguageUnderlines[9].SetActive(true);
                break;

			case "Chinese":
				LanguageUnderlines[8].SetActive(true);
				break;

			default:
				Debug.LogError(":UI No underline [main menu] for desired language:" + language);
				break;
		}
	}

	private static void BrightnessButtonPushed()
	{
		LevelLoader.Current.OpenBrightnessSetting();
	}

	private void SetLanguage(string language)
	{
		// Choosing the language already in use does nothing. Otherwise the language is saved
		// through both GameData calls and the underline moves. The log line prints the previous
		// language, because it runs before the assignment.
		if (SavedSettings.Language != language)
		{
			Debug.Log(":UI Setting different language:" + SavedSettings.Language);
			
			SavedSettings.Language = language;
			GameData.Current.SaveLanguage();	
			GameData.Current.SaveLocalizationLanguage();
			
			CloseLanguageUnderlines();
			ActivateLanguageUnderlines(language);
		}
	}

	private void StartButtonPushed()
	{		
			Debug.Log(":UI Starting new game with:" + SavedSettings.Language);
		
			GameData.Current.CreateNewProfile();
              // With presaved loading on, the game goes to the load-select scene; otherwise it
              // goes to the initial scene with the chapter 1 text flag set.
              if(GameData.enableLoadingPresavedGames) leaveForEvsatix_sceneName = "select_loadgame";
              else {
                leaveForEvsatix_chapter1Text = true;
                leaveForEvsatix_sceneName = leaveForEvsatix_sceneNameInitial;
              }

                GameObject musicManager = GameObject.FindWithTag("MusicManager");
		        // Music volume is set to zero, not stopped, before the start video.
		        if(musicManager) {
		            musicManager.GetComponent<AudioSource>().volume = 0f;
		        }

			LevelLoader.Current.OpenGame("StartVideo");
               
                HerhangiJoystickFix.DisableInput();
	}

	private void BackButtonPushed()
	{
		// Focus is reset to the initial control, which OnEnable selects the next time this screen
		// opens.
		CurrentPressable = InitialPressable;
		LevelLoader.Current.OpenMenu();
	}
}
