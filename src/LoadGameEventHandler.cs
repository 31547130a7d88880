/*
 * Shows the saved player profiles as two pages of five entry buttons, and lets the player load
 * one, delete one or go back to the menu. On enable, the profile ids are read from GameData. The
 * visible entries are then filled from PlayerPrefs and chained for up and down navigation, and
 * page 1 is shown. Page changes slide the two page containers between the center and side anchors.
 * The CurrentPage setter relinks the back and previous buttons to the page in view, and deleting a
 * profile rebuilds the list before moving focus to a control that is still shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadGameEventHandler : WW_UIEventHandler
{
	private const float MoveDuration = 0.7f;

	/// <summary>
	/// Ten entry slots are expected: indices 0 to 4 form page 1 and 5 to 9 form page 2, and each
	/// page is moved as a whole through the parent transform of its first entry.
	/// </summary>
	public List<WW_LoadEntryButton> Profiles;
	/// <summary>
	/// Profile slot numbers from 0 to 9 in ascending order, rebuilt by AddIds; the n-th id fills
	/// entry n.
	/// </summary>
	public List<int>				ProfileIdList;

	public Pressable BackButton;	

	private Pressable _firstPageLastTitle;
	private Pressable _secondPageLastTitle;
	
	public UIImageButton NextButton;
	public UIImageButton PrevButton;

	public Transform NoProfile;

	public Transform LeftEntrance;
	public Transform RightEntrance;
	public Transform Center;

	private GameObject _chosenItem;
	public				GameObject PopupPanel;

	private WW_LoadEntryButton	_currentEntryButton;

	private bool 	_isNextButtonPushed;
	private bool 	_isPrevButtonPushed;
	private float 	_startTime;
	private int 	_index;
	private int 	_currentPage;
	
	/// <summary>
	/// Setting the page also relinks navigation through OpenPage, so it is assigned only after
	/// LoadProfiles has set the last-title fields.
	/// </summary>
	public int CurrentPage
	{
		get
		{
			return _currentPage;
		}
		set
		{
			_currentPage = value;
			OpenPage(value);
		}
	}
	
	private void Awake()
	{
		ProfileIdList = new List<int>();
	}
	
	private void OnEnable()
	{
		Initialize();
		UICamera.selectedObject = CurrentPressable.gameObject;
		WW_UIEventListener.Current.WWUIEventHandler = this;
	}

	private void Initialize()
	{
		_isNextButtonPushed = false;
		_isPrevButtonPushed = false;	
		
		AddIds();
		
		if (ProfileIdList.Count == 0)
		{
			CurrentPressable = BackButton;
			NoProfile.gameObject.SetActive(true);
			DisableButton(NextButton);
			DisableButton(PrevButton);
		}
		else
		{
			CurrentPressable = Profiles[0];
			// Page 1 starts centered and page 2 waits at the right anchor.
			Profiles[0].transform.parent.transform.position = Center.position;
			Profiles[5].transform.parent.transform.position = RightEntrance.position;
			LoadProfiles();
			NoProfile.gameObject.SetActive(false);
			CurrentPage = 1;
		}
	}

	private void LoadProfiles()
	{
		_index = 0;
		
		// Entries are filled in list order, not by slot number: ids 2 and 7 fill entries 0 and 1.
		// Each entry links down to the next, and entry 9 has no next entry.
		foreach (var id in ProfileIdList)
		{
			Profiles[_index].gameObject.SetActive(true);
			Profiles[_index].Entry = new ProfileEntry (
				id,
				PlayerPrefs.GetString ("Player" + id + "_Name"),
				PlayerPrefs.GetString ("Player" + id + "_SceneName"),
				PlayerPrefs.GetString ("Player" + id + "_Chapter"));

			if (_index != 9)
			{
				Profiles[_index].PressableOnDown = Profiles[_index + 1];
			}			
			_index++;
		}
		
		DisableButton(NextButton);
		DisableButton(PrevButton);
			
		// Example: seven profiles leave _index at 7. Entry 4 then links down to NextButton, entry
		// 6 becomes the second page's last title, and entries 7 to 9 are hidden by the loop below.
		if (_index == 0)
		{
			NoProfile.gameObject.SetActive(true);
		}
		else if (_index <= 5)
		{
			_firstPageLastTitle = Profiles[_index - 1];
			_firstPageLastTitle.PressableOnDown = null;
			_secondPageLastTitle = null;
		}
		else
		{
			_firstPageLastTitle = Profiles[4];
			_secondPageLastTitle = Profiles[_index - 1];
			
			_firstPageLastTitle.PressableOnDown = NextButton.GetComponent<WW_Button>();
			NextButton.GetComponent<Pressable>().PressableOnUp = _firstPageLastTitle;
			EnableButton(NextButton);
		}
		
		while (_index < 10)
		{
			Profiles[_index].gameObject.SetActive(false);
			_index++;
		}
	}

	private void AddIds()
	{
		ProfileIdList.Clear();

		for (var i = 0; i < 10; i++)
		{
			// Slot i holds a profile when character i of PlayerProfiles is '1', so that data must
			// have at least ten characters.
			if (GameData.Current.PlayerProfiles[i].Equals('1'))
			{
				ProfileIdList.Add(i);
			}
		}
	}

	public override void DoAction(string actionName)
	{
		switch (actionName)
		{
			case "Title":
				SetCurrentEntry();
				break;
			
			case "LoadButton":
				LoadGame();
				break;
			
			case "DeleteButton":
				OpenPopup();
				break;

			// Cancel on an entry's load or delete button calls Restore on the chosen entry, which
			// a Title action must have set first.
			case "LoadButtonCancel":
			case "DeleteButtonCancel":
				_currentEntryButton.Restore();
				break;

			case "NextPageButton":
				NextPageButtonPushed();
				break;
			
			case "PrevPageButton":
				PrevPageButtonPushed();
				break;
			
			case "TitleCancel":
			case "BackButtonCancel":
			case "NextPageButtonCancel":
			case "PrevPageButtonCancel":
			case "BackButton":
				BackButtonPushed();
				break;
			
			case "YesButton":
				YesButtonPushed();
				break;
			case "NoButton":
				NoButtonPushed();
				break;
			// Both cancel keys inside the delete popup act as No.
			case "YesButtonCancel":
				NoButtonPushed();
				break;
			case "NoButtonCancel":
				NoButtonPushed();
				break;
		}
	}

	private void NextPageButtonPushed()
	{
		if (!_isNextButtonPushed)
		{
			// Moves page 1 to the left anchor and page 2 to the center, then enables PrevButton,
			// gives it focus and turns NextButton off.
			CurrentPage = 2;
			Profiles[0].transform.parent.transform.position = LeftEntrance.position;
			Profiles[5].transform.parent.transform.position = Center.position;
			
			if (Profiles[5].transform.parent.transform.position == Center.position)
			{
				EnableButton(PrevButton);
				UICamera.selectedObject = PrevButton.transform.gameObject;
				DisableButton(NextButton);
			}
		}
	}
	
	private void PrevPageButtonPushed()
	{
		if (!_isPrevButtonPushed)
		{
			CurrentPage = 1;
			Profiles[0].transform.parent.transform.position = Center.position;
			Profiles[5].transform.parent.transform.position = RightEntrance.position;
		
			if (Profiles[0].transform.parent.transform.position == Center.position)
			{
				// Back on page 1, NextButton is offered only when there are more than five
				// profiles. Otherwise focus goes to the last entry, and that entry's down link is
				// cleared.
				if (ProfileIdList.Count > 5)
				{
					EnableButton(NextButton);
					UICamera.selectedObject = NextButton.transform.gameObject;
				}
				else
				{
					UICamera.selectedObject = _firstPageLastTitle.gameObject;
					_firstPageLastTitle.PressableOnDown = null;
					
					DisableButton(NextButton);
				}
				
				DisableButton(PrevButton);
			}
		}
	}
	
	private void OpenPage(int value)
	{
		if (value == 1)
		{
			// The back button links down to the first entry of the page in view. On page 2, the
			// page's last entry and PrevButton are also linked to each other.
			BackButton.PressableOnDown = Profiles[0];
		}
		else
		{
			BackButton.PressableOnDown = Profiles[5];
			
			PrevButton.GetComponent<Pressable>().PressableOnUp = _secondPageLastTitle;
			_secondPageLastTitle.PressableOnDown = PrevButton.GetComponent<Pressable>();
		}
	}

	private void NoButtonPushed()
	{
		ClosePopup();
		UICamera.selectedObject = _chosenItem;
	}

	private void YesButtonPushed()
	{
		DeleteEntry();
	}

	private void ClosePopup()
	{
		PopupPanel.SetActive(false);
	}

	private void OpenPopup()
	{
		// Remembers the focused control so that No can return focus to it.
		_chosenItem = CurrentPressable.gameObject;
		PopupPanel.SetActive(true);
	}

	private void SetCurrentEntry()
	{
		// Choosing a different entry calls Restore on the one chosen before it, so only the latest
		// choice is kept.
		if (_currentEntryButton != null && _currentEntryButton != CurrentPressable.GetComponent<WW_LoadEntryButton>())
		{
			_currentEntryButton.Restore();
		}
		
		_currentEntryButton = CurrentPressable.GetComponent<WW_LoadEntryButton>();
	}
	
	private void LoadGame()
	{
	    Debug.Log("LoadGame");
		_currentEntryButton.Restore();

		SavedSettings.PlayerId = _currentEntryButton.Entry.Id;
		GameData.Current.SelectedPlayerName = _currentEntryButton.Entry.Name;
		SavedSettings.DoorId = PlayerPrefs.GetInt("Player" + SavedSettings.PlayerId + "_DoorId", 0);
		// Only the character at index 8 of the stored chapter string is parsed. The string
		// therefore needs at least nine characters with a digit at that index, and only one digit
		// is read.
		SavedSettings.ChapterId = int.Parse(PlayerPrefs.GetString("Player" + SavedSettings.PlayerId + "_Chapter")[8] + string.Empty);
		Debug.Log (PlayerPrefs.GetString("Player" + SavedSettings.PlayerId + "_SceneToLoad"));
        HerhangiJoystickFix.DisableInput();
		// The scene to resume is handed over through the static field on NewGameEventHandler
		// before the transition scene opens.
		NewGameEventHandler.leaveForEvsatix_sceneName = PlayerPrefs.GetString ("Player" + SavedSettings.PlayerId + "_SceneToLoad");
		LevelLoader.Current.OpenGame("TransitionScene");
	}
	
	private void DeleteEntry()
	{
		ClosePopup();
		GameData.Current.DeleteProfile(_currentEntryButton.Entry.Id);
		_currentEntryButton.Restore();
		// Rebuilding shifts later profiles up one entry, and LoadProfiles switches both page
		// buttons off, so the page 2 buttons and links are restored afterward.
		AddIds();
		LoadProfiles();

		if (CurrentPage == 2)
		{
			EnableButton(PrevButton);
			DisableButton(NextButton);
			
			if (_secondPageLastTitle != null)
			{
				_secondPageLastTitle.PressableOnDown = PrevButton.GetComponent<WW_Button>();
				PrevButton.GetComponent<Pressable>().PressableOnUp = _secondPageLastTitle;
			}
		}
		
		// If the deleted entry is now hidden, focus moves to the entry above it, or to PrevButton
		// on page 2, or else to the back button. If the entry is still shown, it now holds the
		// next profile and keeps focus.
		if (!_currentEntryButton.gameObject.activeInHierarchy)
		{
			if (_currentEntryButton.PressableOnUp != null && _currentEntryButton.PressableOnUp != BackButton)
			{
				UICamera.selectedObject = _currentEntryButton.PressableOnUp.gameObject;
			}
			else if (CurrentPage == 2)
			{
				UICamera.selectedObject = PrevButton.gameObject;
			}
			else
			{
				UICamera.selectedObject = BackButton.gameObject;
			}
		}
		else
		{
			UICamera.selectedObject = _currentEntryButton.gameObject;
		}
	}

	private void BackButtonPushed()
	{
		if (_currentEntryButton != null)
		{
			_currentEntryButton.Restore();
		}
		
		LevelLoader.Current.OpenMenu();
	}

	private void EnableButton(UIImageButton button)
	{
		button.isEnabled = true;	
	}
	
	private void DisableButton(UIImageButton button)
	{
		button.isEnabled = false;
	}
}
