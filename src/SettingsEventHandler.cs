/*
 * Drives the settings screen. On enable it loads the saved values into the sliders, checkbox and
 * popups, and each edit takes effect at once. On leaving, the values are either saved through
 * GameData or reloaded from storage. Input reaches this screen through the two DoAction overloads
 * once OnEnable registers it with the listener. Every edit sets _isChanged, and the back action
 * reads that flag to choose between exiting directly and showing the yes/no popup. Resolution and
 * quality options are built only on PC, and saving video settings is skipped on OUYA.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingsEventHandler : WW_UIEventHandler
{
	public UITexture Sprite;
	public UISlider BrightnessSlider;
	public UISlider MusicSlider;
	public UISlider SFXSlider;
	public UIToggle FullscreenCheckbox;
	public UIPopupList ResolutionPopup;
	public UIPopupList QualityPopup;
	public WW_Button MusicButton;
	public WW_Button SFXButton;
	public WW_Button VideoButton;
	public WW_Button BrightnessButton;
	public WW_Button LanguageButton;
	public GameObject YesButton;
	/// <summary>
	/// Looked up by name on every enable; when it is null, music volume changes are not broadcast.
	/// </summary>
	private GameObject _musicObject;

	public GameObject ControlsPanelOUYA;
	public GameObject ControlsPanelPC;
	public GameObject ControlsPanelAndroid_NOT_OUYA;

	public GameObject AudioPanel;
	public GameObject BrightnessPanel;
	public GameObject LanguagesPanel;
	public GameObject VideoPanel;
	public GameObject PopupPanel;

	public List<GameObject> LanguageUnderlines;

	/// <summary>
	/// The button that opened the unsaved-changes popup, so ClosePopup can give selection back to
	/// it.
	/// </summary>
	private GameObject _chosenItem;
	/// <summary>
	/// Cleared on enable, set by any edit that differs from the saved value, and read by
	/// BackButtonPushed.
	/// </summary>
	private bool _isChanged;

	/// <summary>
	/// Paired by index with _disabledResolutionHeights: entry i names the size widths[i] x
	/// heights[i]. The two lists must keep the same length and order. The width 1280 appears twice,
	/// paired with 1024 and with 960.
	/// </summary>
	private readonly List<int> _disabledResolutionWidths = new List<int>
	{
		512,
		656,
		1280,
		640,
		720,
		1400,
		1152,
		800,
		1024,
		1280
	};

	private readonly List<int> _disabledResolutionHeights = new List<int>
	{
		384,
		496,
		1024,
		480,
		576,
		1050,
		864,
		600,
		768,
		960
	};

	private string[] _names;
	private Resolution[] _screenResolutions;

	private void Awake()
	{
		// Cached so that AdjustQuality can turn a quality name into its index.
		_names = QualitySettings.names;
		_screenResolutions = Screen.resolutions;

		// Without the video button, the brightness and language buttons are linked to each other,
		// and the language button moves into the video button's place.
		if (!WW_UIEventListener.Current.ActivePlatform.Equals("PLATFORMPC"))
		{
			VideoButton.gameObject.SetActive(false);
			BrightnessButton.PressableOnDown = LanguageButton;
			LanguageButton.PressableOnUp = BrightnessButton;
			LanguageButton.transform.position = VideoButton.transform.position;
		}
		else
		{
			foreach (Resolution resolution in _screenResolutions)
			{
				// Items use the "W x H" form that AdjustResolution and SaveSettings later split on
				// 'x'. The entry that matches the saved size becomes the selected value.
				ResolutionPopup.items.Add(resolution.width + " x " + resolution.height); 
				if (resolution.width == GameData.Current.ResolutionWidth && resolution.height == GameData.Current.ResolutionHeight)
				{
					ResolutionPopup.value = resolution.width + " x " + resolution.height;
				}
			}

			// Removes the listed sizes except the currently saved one, and stops once fewer than
			// five items remain. For example, with five items, one removal leaves four and the
			// loop ends.
			for (int i = 0; i < _disabledResolutionWidths.Count; i++)
			{
				if (ResolutionPopup.items.Count < 5)
				{
					break;
				}

				if (_disabledResolutionWidths[i] != GameData.Current.ResolutionWidth || _disabledResolutionHeights[i] != GameData.Current.ResolutionHeight)
				{
					if (ResolutionPopup.items.Contains(_disabledResolutionWidths[i] + " x " + _disabledResolutionHeights[i]))
					{
						ResolutionPopup.items.Remove(_disabledResolutionWidths[i] + " x " + _disabledResolutionHeights[i]);
					}
				}
			}

			// These labels are turned into Unity quality level names in AdjustQuality.
			QualityPopup.items.Add("Low");
			QualityPopup.items.Add("Medium");
			QualityPopup.items.Add("High");
			QualityPopup.value = GameData.Current.Quality;
		}
	}

	public void OnEnable()
	{
		// Registering as the listener's handler routes input into this screen's DoAction methods.
		UICamera.selectedObject = InitialPressable.gameObject;
		WW_UIEventListener.Current.WWUIEventHandler = this;
		BrightnessSlider.value = SavedSettings.BrightnessValue;
		// Applied directly as well, so the tint matches the saved brightness as soon as the screen
		// opens.
		AdjustBrightness(SavedSettings.BrightnessValue);
		MusicSlider.value = SavedSettings.MusicValue;
		SFXSlider.value = SavedSettings.SfxValue;
		FullscreenCheckbox.value = GameData.Current.IsFullscreen;
		_musicObject = GameObject.Find("_MusicManager");
		CloseLanguageUnderlines();
		ActivateLanguageUnderlines(SavedSettings.Language);
		// Cleared after the values above are set, so the screen opens with no pending edits.
		_isChanged = false;
		// Paired with the removals in OnDisable.
		EventDelegate.Add(ResolutionPopup.onChange, HandleOnResolutionChange);
		EventDelegate.Add(QualityPopup.onChange, HandleOnQualityChange);
	}

	private void OnDisable()
	{
		// Hides every info panel so the next opening starts with none shown.
		ControlsPanelOUYA.SetActive(false);
		ControlsPanelPC.SetActive(false);
		ControlsPanelAndroid_NOT_OUYA.SetActive(false);
		AudioPanel.SetActive(false);
		BrightnessPanel.SetActive(false);
		LanguagesPanel.SetActive(false);
		VideoPanel.SetActive(false);
		EventDelegate.Remove(ResolutionPopup.onChange, HandleOnResolutionChange);
		EventDelegate.Remove(QualityPopup.onChange, HandleOnQualityChange);
	}

	public override void DoAction(string actionName)
	{
		// Hover names show the matching info panel; most Cancel names lead into the back flow;
		// popup names apply their choice only once the list has closed.
		switch (actionName)
		{
			case "YesButton":
				YesButtonPushed();
				break;
			case "NoButton":
				NoButtonPushed();
				break;
			case "YesButtonCancel":
				ClosePopup();
				break;
			case "NoButtonCancel":
				ClosePopup();
				break;
			case "AudioButtonHover":
				HoverAction(AudioPanel, 1f);
				break;
			case "ControlsButtonHover":
				// Controls help differs by platform; any platform other than OUYA or phone shows
				// the PC panel.
				if (WW_UIEventListener.Current.ActivePlatform.Equals("PLATFORMOUYA"))
				{
					HoverAction(ControlsPanelOUYA, 1f);
				}
				else if (WW_UIEventListener.Current.ActivePlatform.Equals("PLATFORMPHONE"))
				{
					HoverAction(ControlsPanelAndroid_NOT_OUYA, 1f);
				}
				else
				{
					HoverAction(ControlsPanelPC, 1f);
				}

				break;
			case "LanguagePanelButtonHover":
				HoverAction(LanguagesPanel, 1f);
				break;
			case "BrightnessButtonHover":
				HoverAction(BrightnessPanel, 1f);
				break;
			case "VideoButtonHover":
				HoverAction(VideoPanel, 1f);
				break;
			case "ControlsButton":
				CurrentPressable.GetComponent<WW_Button>().Wisp.ActivateWisp();
				break;
			case "AudioButtonCancel":
			case "ControlsButtonCancel":
			case "LanguagePanelButtonCancel":
			case "VideoButtonCancel":
			case "BrightnessButtonCancel":
			case "BackButtonCancel":
			case "BackButton":
				BackButtonPushed();
				break;
			case "LanguageButton":
				SetLanguage(CurrentPressable.GetComponent<WW_LanguageButton>().Language);
				break;
			case "ResolutionPopupCancel":
			case "ResolutionPopup":
				// While the list is still open the choice is not final, so nothing is applied yet.
				if (!ResolutionPopup.isOpen)
				{
					AdjustResolution();
				}

				break;
			case "QualityPopupCancel":
			case "QualityPopup":
				if (!QualityPopup.isOpen)
				{
					AdjustQuality();
				}

				break;
			// Force names come from the onChange callbacks and apply without the isOpen check.
			case "ResolutionPopupForce":
				AdjustResolution();
				break;
			case "QualityPopupForce":
				AdjustQuality();
				break;
		}
	}

	public override void DoAction(string actionName, float val)
	{
		// val holds the slider position; for the selection and checkbox events, 0 means off.
		switch (actionName)
		{
			case "BrightnessSlider":
				AdjustBrightness(val);
				break;
			case "MusicSlider":
				AdjustMusic(val);
				break;
			case "SFXSlider":
				AdjustSFX(val);
				break;
			case "MusicSliderSelected":
				SliderSelected(MusicButton, val);
				break;
			case "SFXSliderSelected":
				SliderSelected(SFXButton, val);
				break;
			case "FullscreenCheckbox":
				// Any toggle counts as an edit, even one that returns to the saved state.
				_isChanged = true;
				FullscreenCheckBox(val == 1f);
				break;
		}
	}

	private void FullscreenCheckBox(bool  check)
	{
		Screen.fullScreen = check;
	}

	private void SliderSelected(WW_Button sliderButton, float val)
	{
		if (val != 0f)
		{
			sliderButton.GetComponent<WW_Wisp>().ActivateWisp();
		}
		else
		{
			sliderButton.GetComponent<WW_Wisp>().DeActivateWisp();
		}
	}

	/// <summary>
	/// Hides all panels and then shows only the requested one; with val other than 1, all of them
	/// stay hidden.
	/// </summary>
	private void HoverAction(GameObject activePanel, float val)
	{
		ControlsPanelOUYA.SetActive(false);
		ControlsPanelPC.SetActive(false);
		ControlsPanelAndroid_NOT_OUYA.SetActive(false);
		AudioPanel.SetActive(false);
		BrightnessPanel.SetActive(false);
		LanguagesPanel.SetActive(false);
		VideoPanel.SetActive(false);
		activePanel.SetActive(val == 1f);
	}

	private void SetLanguage(string language)
	{
		_isChanged = true;
		// The language goes to GameData right away, before the player confirms; on the No answer,
		// UnSaveSettings reloads it.
		GameData.Current.SaveLocalizationLanguage(language);
		CloseLanguageUnderlines();
		ActivateLanguageUnderlines(language);
	}

	private void CloseLanguageUnderlines()
	{	  
		foreach (GameObject underline in LanguageUnderlines)
		{
			underline.SetActive(false);
		}
	}

	private void ActivateLanguageUnderlines(string language)
	{
		// LanguageUnderlines needs at least ten entries, with Chinese at index 8 and Brazil at
		// index 9. An unknown name logs an error and leaves every underline off, because both
		// callers clear them first.
		switch (language)
		{
			case "English":
				LanguageUnderlines[0].SetActive(true);
				break;
			case "German":
				LanguageUnderlines[1].SetActive(true);
				break;
			case "Italian":
				LanguageUnderlines[2].SetActive(true);
				break;
			case "Spanish":
				LanguageUnderlines[3].SetActive(true);
				break;
			case "Russian":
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
				Debug.LogError(":UI No underline [pause menu] for desired language:" + language);
				break;
		}
	}

	private void AdjustBrightness(float val)
	{
		// Blends from black (val 0) to white (val 1) channel by channel, so val 0.4 gives R = G =
		// B = 0.4. Both colors have alpha 1, so A is 1 for any val.
		float R = Color.white.r * val + Color.black.r * (1 - val);
		float G = Color.white.g * val + Color.black.g * (1 - val);
		float B = Color.white.b * val + Color.black.b * (1 - val);
		float A = Color.white.a * val + Color.black.a * (1 - val);
		Sprite.color = new Color(R, G, B, A);
		// Both values are scaled by 100 before comparing; any difference from the saved value
		// marks an edit.
		if (SavedSettings.BrightnessValue*100 != val*100)
		{
			_isChanged = true;
		}
	}

	private void AdjustMusic(float val)
	{
		if (_musicObject != null)
		{
			// Sent as a broadcast, so every component under the music manager that has
			// SetNewMusicVolume gets the new value.
			_musicObject.BroadcastMessage("SetNewMusicVolume", val);
		}

		if (SavedSettings.MusicValue*100 != val*100)
		{
			_isChanged = true;
		}
	}

	private void AdjustSFX(float val)
	{
		// NGUI's global sound volume changes at once, before anything is saved.
		NGUITools.soundVolume = val;
		if (SavedSettings.SfxValue*100 != val*100)
		{
			_isChanged = true;
		}
	}

	private void AdjustResolution()
	{
		// With only one item there is nothing to choose. Splitting "1920 x 1080" on 'x' gives
		// "1920 " and " 1080", which int.Parse accepts because spaces around the digits are
		// allowed. The current fullscreen state is kept.
		if (ResolutionPopup.items.Count > 1)
		{
			Screen.SetResolution(int.Parse(ResolutionPopup.value.Split('x')[0]), int.Parse(ResolutionPopup.value.Split('x')[1]), Screen.fullScreen);
			_isChanged = true;
		}
	}

	private void AdjustQuality()
	{
		// Maps Low to Fast, Medium to Good and High to Fantastic; any other label falls back to
		// Fantastic.
		var value = "Fantastic";
		switch (QualityPopup.value)
		{
			case "Low":
				value = "Fast";
				break;
			case "Medium":
				value = "Good";
				break;
			case "High":
				value = "Fantastic";
				break;
		}

		AdjustQuality(value);
	}

	private void AdjustQuality(string value)
	{
		// Sets the first level whose name matches; if none matches, the level stays as it is. The
		// true argument also applies costly changes such as anti-aliasing.
		for (int i = 0; i < _names.Length; i++)
		{
			if (_names[i].Equals(value))
			{
				QualitySettings.SetQualityLevel(i, true);
				break;
			}
		}

		// Compares the popup label with the saved label, not the level index.
		if (!GameData.Current.Quality.Equals(QualityPopup.value))
		{
			_isChanged = true;
		}
	}

	private void BackButtonPushed()
	{
		// With unsaved edits, the popup opens with Yes selected; its answers lead to
		// YesButtonPushed, NoButtonPushed or ClosePopup.
		if (_isChanged)
		{
			_chosenItem = CurrentPressable.gameObject;
			PopupPanel.SetActive(true);
			UICamera.selectedObject = YesButton;
		}
		else
		{
			ExitSettings();
		}
	}

	private void NoButtonPushed()
	{
		// Reverts the live changes before leaving.
		UnSaveSettings();
		ExitSettings();
	}

	private void YesButtonPushed()
	{
		SaveSettings();
		ExitSettings();
	}

	private void ClosePopup()
	{
		UICamera.selectedObject = _chosenItem;
		PopupPanel.SetActive(false);
	}

	private void ExitSettings()
	{
		PopupPanel.SetActive(false);

		// Returns to the pause screen or the main menu, depending on the saved pause flag.
		if (SavedSettings.IsGamePaused)
		{
			LevelLoader.Current.OpenPause();
		}
		else
		{
			LevelLoader.Current.OpenMenu();
		}
	}

	private void SaveSettings()
	{
		SavedSettings.BrightnessValue = BrightnessSlider.value;
		SavedSettings.MusicValue = MusicSlider.value;
		SavedSettings.SfxValue = SFXSlider.value;
		// On OUYA the video settings are neither stored nor saved; audio, brightness and language
		// are saved on every platform.
		if (!WW_UIEventListener.Current.ActivePlatform.Equals("PLATFORMOUYA"))
		{
			GameData.Current.IsFullscreen = FullscreenCheckbox.value;
			if (ResolutionPopup.items.Count > 1)
			{
				GameData.Current.ResolutionWidth = int.Parse(ResolutionPopup.value.Split('x')[0]);
				GameData.Current.ResolutionHeight = int.Parse(ResolutionPopup.value.Split('x')[1]);
			}

			GameData.Current.Quality = QualityPopup.value;
			GameData.Current.SaveFullscreen();
			GameData.Current.SaveResolution();
			GameData.Current.SaveQuality();
		}

		GameData.Current.SaveBrightnessValue();
		GameData.Current.SaveSfxValue();
		GameData.Current.SaveMusicValue();
		SavedSettings.Language = Localization.instance.currentLanguage;
		GameData.Current.SaveLanguage();
	}

	private void UnSaveSettings()
	{
		// Reloads the stored values and pushes brightness and music back into their sliders; the
		// language is reloaded through GameData.
		BrightnessSlider.value = SavedSettings.BrightnessValue = GameData.Current.LoadBrightnessValue();
		SavedSettings.SfxValue = GameData.Current.LoadSfxValue();
		MusicSlider.value = SavedSettings.MusicValue = GameData.Current.LoadMusicValue();
		GameData.Current.LoadLocalizationLanguage();
		if (!WW_UIEventListener.Current.ActivePlatform.Equals("PLATFORMOUYA"))
		{
			// Applies the stored fullscreen state to the screen itself and resets both popup texts
			// to the stored resolution and quality.
			FullscreenCheckBox(GameData.Current.IsFullscreen);
			ResolutionPopup.value = GameData.Current.ResolutionWidth + " x " + GameData.Current.ResolutionHeight;
			QualityPopup.value = GameData.Current.Quality;
		}
	}

	/// <summary>
	/// The onChange callback registered in OnEnable; it goes through the Force action so the new
	/// value applies right away.
	/// </summary>
	private void HandleOnQualityChange()
	{
		DoAction("QualityPopupForce");
	}

	private void HandleOnResolutionChange()
	{
		DoAction("ResolutionPopupForce");
	}
}
