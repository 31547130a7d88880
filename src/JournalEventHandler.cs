/*
 * Shows a paged journal: the entry titles of one chapter per page, and the chosen entry's text
 * split over up to three detail pages. SetJournalType must supply the journal before OnEnable,
 * which sizes the text by language, runs Initialize and registers this handler. Initialize picks
 * the start page through the CurrentPage setter, and its LoadTitles fills the title slots, wires
 * controller navigation and may choose an entry to open at once. DoAction routes button events to
 * title paging, opening and closing details, detail paging and leaving the screen. _currentTitle
 * and the detail page fields are shared by LoadDetails, SetDetailsText, ShowDetailsPart and the
 * detail paging handlers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class JournalEventHandler : WW_UIEventHandler
{
    #region properties
    JournalType _currentJournalType;
    /// <summary>
    /// Page split length for SetDetailsText. OnEnable always overwrites it with 550 or 610 before
    /// any text is split.
    /// </summary>
    private int _maxLength = 1000;
    /// <summary>
    /// One-based detail page being shown: 1, 2 or 3.
    /// </summary>
    private int _currentDetailsPage = 1;
    /// <summary>
    /// Set to 2 or 3 only when SetDetailsText splits the text.
    /// </summary>
    private int _detailsPageCount = 1;
    #endregion

    #region interface
    public List<WW_JournalEntryButton> Titles;
    public Pressable BackButton;
    private Pressable _lastTitle;
    private Transform _currentTitle;
    public UILocalize JournalTitle;
    public UILabel Details;
    public UILabel PageNumber;
    public UIImageButton NextButton;
    public UIImageButton PrevButton;
    public UIImageButton DetailsNextButton;
    public UIImageButton DetailsPrevButton;
    public Transform NoProfile;

    #endregion
    #region implementation

    private bool _isNextButtonEnabled;
    private bool _isPrevButtonEnabled;

    /// <summary>
    /// -1 means no entry matches, so nothing opens automatically.
    /// </summary>
    private int _lastAddedJournalId;
    private int _lastAddedJournalChapterId;

    /// <summary>
    /// Zero-based chapter page. PageNumber shows it plus one.
    /// </summary>
    private int _currentPage;
    
    public int CurrentPage
    {
        get { return _currentPage; }
        // Every assignment reloads the titles, even when the value is unchanged, so the paging
        // flags and navigation links always match the page.
        set
        {
            _currentPage = value;
            LoadTitles(value);
        }
    }

    private WW_JournalEntryButton _openingEntryButton;
    #endregion

    #region MonoBehaviour Callbacks
    private void Awake()
    {
        
    }
    void OnEnable()
    {
        // Chinese uses a smaller font with more lines but splits pages at 550 characters. Other
        // languages split at 610.
        if(SavedSettings.Language == "Chinese")
        {
            Details.fontSize = 18;
            Details.maxLineCount = 23;
            _maxLength = 550;
        }
        else
        {
            Details.fontSize = 25;
            Details.maxLineCount = 17;
            _maxLength = 610;
        }
        // Cleared before Initialize. LoadTitles sets it when an entry's id equals the last added
        // journal id, and then that entry's details open at once.
        _openingEntryButton = null;
        Initialize();
        if(_openingEntryButton != null)
        {
            LoadDetails(_openingEntryButton);
        }
        else
        {
            // No entry opens at once, so Initialize's chosen pressable gets focus and detail
            // paging stays disabled.
            UICamera.selectedObject = CurrentPressable.gameObject;
            DisableButton(DetailsNextButton);
            DisableButton(DetailsPrevButton);
        }
        // Registered last, so events reach DoAction only after the titles and details are set up.
        WW_UIEventListener.Current.WWUIEventHandler = this;
    }

    #endregion

    #region InitializationMethods
    private void Initialize()
    {
        Details.text = string.Empty;
        _currentJournalType.MakeIdList();
        // When opened from the pause menu, no entry is auto-opened and the page starts at 0.
        // Otherwise both values come from the last journal entry added.
        if(LevelLoader.Current.IsPauseActive)
        {
            _lastAddedJournalId = -1;
        }
        else
        {
            _lastAddedJournalId = GameData.Current.LastAddedJournalId;
            _lastAddedJournalChapterId = GameData.Current.LastAddedJournalChapterId;
        }
        JournalTitle.key = _currentJournalType.Title;
        _isNextButtonEnabled = false;
        _isPrevButtonEnabled = false;

        DisableButton(NextButton);
        DisableButton(PrevButton);
        // The empty-journal label uses the journal title's key with the "NO_" prefix.
        NoProfile.GetComponent<UILocalize>().key = "NO_" + _currentJournalType.Title;
        NoProfile.GetComponent<UILocalize>().Localize();

        // The journal counts as empty when chapter 0 is missing or has no entries, whatever later
        // chapters hold. All ten title slots are then hidden and Back gets focus.
        if (_currentJournalType.CurrentChapters == null 
           || _currentJournalType.CurrentChapters[0].Entries == null 
           || _currentJournalType.CurrentChapters[0].Entries.Count == 0)
        {
            CurrentPressable = BackButton;
            NoProfile.gameObject.SetActive(true);
            for (int i = 0; i < 10; i++)
            {
                Titles[i].gameObject.SetActive(false);
            }
        }
        else
        {
			if(_lastAddedJournalId == -1)
			{
				CurrentPage = 0;
			}
			else
			{
				// Opens on the chapter of the last added entry. Setting CurrentPage runs
				// LoadTitles, which may also set _openingEntryButton.
				CurrentPage = _lastAddedJournalChapterId;
			}
			
			if (_currentJournalType.CurrentChapters[0].Entries.Count > 0)
            {
                CurrentPressable = Titles[0];
            }
            else
            {
                CurrentPressable = BackButton;
            }
        }
    }
    #endregion

    #region DataLoadMethods
    private void LoadTitles(int page)
    {
    	int titleNumber = 0;
		
		
        // Pages run from 0 to 5. These are the defaults, kept as they are when this page has no
        // entries.
        _isPrevButtonEnabled = page != 0;
        _isNextButtonEnabled = page != 5;
        // For a page with entries, Next is enabled only when the following chapter exists and has
        // entries. For example, page 2 with entries and an empty chapter 3 disables Next. A page
        // with no entries fills no slots, so the loop below hides all ten.
        if (_currentJournalType.CurrentChapters[page] != null && _currentJournalType.CurrentChapters[page].Entries.Count > 0)
        {
            if (_currentJournalType.CurrentChapters[page + 1] != null && _currentJournalType.CurrentChapters[page+1].Entries.Count > 0)
            {
                _isNextButtonEnabled = true;
            }
            else
            {
                _isNextButtonEnabled = false;
            }
            List<JournalEntry> entriesList;
            if(_currentJournalType.CurrentChapters[page].Entries != null)
            {
                // Copies the entries so the loop works on a fixed list.
                entriesList = new List<JournalEntry>(_currentJournalType.CurrentChapters[page].Entries);
            }
            else
            {
                entriesList = new List<JournalEntry>();
            }
            if (entriesList.Count > 0)
            {
                NoProfile.gameObject.SetActive(false);
                for (int i = 0; i < entriesList.Count; i++)
                {
                    Titles[i].gameObject.SetActive(true);
                    Titles[i].Entry = entriesList[i];
					string titleId = Titles[i].Entry.id;
					// A null id returns at once, leaving the later slots, the page label and the
					// page buttons as they were.
					if(titleId == null)
					{ return; }
					// Ids must be numeric strings, because Int32.Parse throws otherwise. A match
					// with the last added id makes this slot the one OnEnable opens.
					if(Int32.Parse(titleId) == _lastAddedJournalId)
					{
						_openingEntryButton = Titles[i];
					}
					// Child 0 of a slot is the new-entry marker. LoadDetails hides it once the
					// entry is read.
					Titles[i].transform.GetChild(0).gameObject.SetActive(_currentJournalType.IsEntryNew(Int32.Parse(titleId)));
					
                    // Each title links down to the next. The last title links down to Next when
                    // Next is enabled, otherwise to Prev, otherwise to nothing. Prev and Next link
                    // sideways only when both are enabled.
                    if (i == entriesList.Count - 1)
                    {
                        if (_isNextButtonEnabled)
                        {
                            NextButton.GetComponent<Pressable>().PressableOnUp = Titles[i];
                            Titles[i].PressableOnDown = NextButton.GetComponent<Pressable>();
                            if (_isPrevButtonEnabled)
                            {
                                PrevButton.GetComponent<Pressable>().PressableOnRight = NextButton.GetComponent<Pressable>();
                                NextButton.GetComponent<Pressable>().PressableOnLeft = PrevButton.GetComponent<Pressable>();
                            }
                            else
                            {
                                PrevButton.GetComponent<Pressable>().PressableOnRight = null;
                                NextButton.GetComponent<Pressable>().PressableOnLeft = null;
                            }
                        }
                        else if (_isPrevButtonEnabled)
                        {
                            PrevButton.GetComponent<Pressable>().PressableOnUp = Titles[i];
                            Titles[i].PressableOnDown = PrevButton.GetComponent<Pressable>();
                            PrevButton.GetComponent<Pressable>().PressableOnRight = null;
                            NextButton.GetComponent<Pressable>().PressableOnLeft = null;
                        }
                        else
                        {
                            Titles[i].PressableOnDown = null;
                        }

                    }
                    else
                    {
                        Titles[i].PressableOnDown = Titles[i + 1];

                    }
					titleNumber++;
                }
			}
            else
            {
                NoProfile.gameObject.SetActive(true);
                if (_isPrevButtonEnabled)
                {
                    BackButton.PressableOnDown = PrevButton.GetComponent<Pressable>();
                }
                else if (_isNextButtonEnabled)
                {
                    BackButton.PressableOnDown = NextButton.GetComponent<Pressable>();
                }
                PrevButton.GetComponent<Pressable>().PressableOnUp = BackButton;
                NextButton.GetComponent<Pressable>().PressableOnUp = BackButton;
            }
        }
		// titleNumber counts the filled slots. Every slot from there up to 9 is hidden.
		for (;titleNumber < 10; titleNumber++)
		{
			Titles[titleNumber].gameObject.SetActive(false);
		}
        PageNumber.text = (page + 1) + string.Empty;
       
        if (_isNextButtonEnabled)
        {
            EnableButton(NextButton);
        }
        else
        {
            DisableButton(NextButton);
        }
        if (_isPrevButtonEnabled)
        {
            EnableButton(PrevButton);
        }
        else
        {
            DisableButton(PrevButton);
        }
    }
    #endregion

    #region DoActionMethods
    public override void DoAction(string actionName)
    {
        switch (actionName)
        {
            case "TitleCancel":
            case "BackButtonCancel":
            case "NextPageButtonCancel":
            case "PrevPageButtonCancel":
            case "BackButton":
                BackButtonPushed();
                break;
            // Pressing the details text itself closes it, as cancel does.
            case "DetailsLabel":
            case "DetailsNextPageButtonCancel":
            case "DetailsPrevPageButtonCancel":
            case "DetailsLabelCancel":
                UnLoadDetails();
                break;
            case "TitleRight":
                TitleRightPushed();
                break;
            case "NextPageButton":
                NextPageButtonPushed();
                break;
            case "TitleLeft":
                TitleLeftPushed();
                break;
            case "PrevPageButton":
                PrevPageButtonPushed();
                break;
            case "DetailsNextPageButtonRight":
            case "DetailsNextPageButton":
                DetailsNextButtonPushed();
                break;
            case "DetailsPrevPageButtonLeft":
            case "DetailsPrevPageButton":
                DetailsPrevButtonPushed();
                break;
            case "Title":
                // Opens the selected title's entry. CurrentPressable must be a title slot here.
                LoadDetails(CurrentPressable.gameObject.GetComponent<WW_JournalEntryButton>().Entry.Details);
                break;
        }
    }

    private void UnLoadDetails()
    {
        // Text is only non-empty after a LoadDetails call, so _currentTitle is set whenever this
        // block runs.
        if (Details.text != string.Empty)
        {
            Details.text = string.Empty;
            Details.Update();
            // Hides the child of the slot that LoadDetails showed.
            _currentTitle.GetChild(2).gameObject.SetActive(false);
            DisableButton(DetailsNextButton);
            DisableButton(DetailsPrevButton);
        }
    }
    private void LoadDetails(string details)
    {
        // Closes any open entry first, so the previous title's child 2 is hidden before
        // _currentTitle moves to the new one.
        UnLoadDetails();
        _currentTitle = CurrentPressable.transform;
        // An active marker means the entry is unread. It is marked read in the journal and the
        // marker is hidden.
        if (_currentTitle.GetChild(0).gameObject.activeInHierarchy)
        {
            _currentJournalType.MarkAsRead(CurrentPressable.gameObject.GetComponent<WW_JournalEntryButton>().Entry.id);
            _currentTitle.GetChild(0).gameObject.SetActive(false);
        }
        // Cancel from the text or the detail page buttons returns focus to this title.
        Details.GetComponent<WW_Text>().PressableEscape = CurrentPressable;
        DetailsNextButton.GetComponent<Pressable>().PressableEscape = CurrentPressable;
        DetailsPrevButton.GetComponent<Pressable>().PressableEscape = CurrentPressable;
        _currentTitle.GetChild(2).gameObject.SetActive(true);
        SetDetailsText(details);
    }
	
	/// <summary>
	/// Used by OnEnable to open an entry at once. It skips UnLoadDetails because Initialize has
	/// already cleared the text, and it leaves CurrentPressable unchanged.
	/// </summary>
	private void LoadDetails(WW_JournalEntryButton entryButton)
	{
		_currentTitle = entryButton.transform;
        if (_currentTitle.GetChild(0).gameObject.activeInHierarchy)
        {
            _currentJournalType.MarkAsRead(entryButton.Entry.id);
            _currentTitle.GetChild(0).gameObject.SetActive(false);
        }
        Details.GetComponent<WW_Text>().PressableEscape = entryButton;
        DetailsNextButton.GetComponent<Pressable>().PressableEscape = entryButton;
        DetailsPrevButton.GetComponent<Pressable>().PressableEscape = entryButton;
        _currentTitle.GetChild(2).gameObject.SetActive(true);
        SetDetailsText(entryButton.Entry.Details);
	}
	
    private string _detailsPart1;
    private string _detailsPart2;
    private string _detailsPart3;
    private int _detailsIndicator;
    /// <summary>
    /// Splits long text into up to three pages at the last space at or before index _maxLength + 1
    /// (or the text's last index, when it is only one character longer than _maxLength), or after
    /// _maxLength characters when there is no space.
    /// With _maxLength 610 and a space at index 600, part 1 is characters 0 to 599 and part 2
    /// starts at 601. Anything left after the third page's split stays on page 3, whatever its
    /// length.
    /// </summary>
    private void SetDetailsText(string details)
    {
        // Focus starts on the text. ShowDetailsPart(1) moves it to the Next detail button when the
        // text is split.
        UICamera.selectedObject = Details.gameObject;
        if (details.Length > _maxLength)
        {
            _detailsIndicator = Math.Min(_maxLength + 1, details.Length - 1);
            // Walks back to a space. That space is dropped from both pages. Text with no space
            // there, such as Chinese, is cut after _maxLength characters instead.
            while (_detailsIndicator > 0 && details[_detailsIndicator] != ' ')
            {
                _detailsIndicator--;
            }
            if (_detailsIndicator == 0)
                _detailsIndicator = _maxLength;
            _detailsPageCount = 2;
            // Page 2 starts after the dropped space. Pages 2 and 3 begin with the NGUI colour tag
            // [000000], and pages 1 and 2 end with the [-] tag that closes a colour.
            _detailsPart2 = "[000000]" + details.Substring(_detailsIndicator + (details[_detailsIndicator] == ' ' ? 1 : 0));
            _detailsPart1 = details.Substring(0, _detailsIndicator) + "[-]";
            // The length includes the 8-character tag. Example: 1300 characters, _maxLength 610, a
            // space at index 600 gives part 2 a length of 8 + 699 = 707, so a third page is split
            // off.
            if (_detailsPart2.Length > _maxLength)
            {
                _detailsIndicator = Math.Min(_maxLength + 1, _detailsPart2.Length - 1);
                while (_detailsIndicator > 0 && _detailsPart2[_detailsIndicator] != ' ')
                {
                    _detailsIndicator--;
                }
                if (_detailsIndicator == 0)
                    _detailsIndicator = _maxLength;
                _detailsPageCount = 3;
                _detailsPart3 = "[000000]" + _detailsPart2.Substring(_detailsIndicator + (_detailsPart2[_detailsIndicator] == ' ' ? 1 : 0));
                _detailsPart2 = _detailsPart2.Substring(0, _detailsIndicator) + "[-]";
            }
            ShowDetailsPart(1);
        }
        else
        {
            // Text that fits on one page is shown whole with detail paging disabled.
            // _detailsPageCount keeps its old value, but both buttons are off.
            Details.text = details;
            DisableButton(DetailsNextButton);
            DisableButton(DetailsPrevButton);
        }
        
    }
    #endregion

    #region ButtonPressMethods

    /// <summary>
    /// Sets the text and button states for a page. Pages 1 and 3 also move focus, while for page 2
    /// the callers choose it.
    /// </summary>
    private void ShowDetailsPart(int part)
    {
        _currentDetailsPage = part;
        switch (part)
        {
            case 1:
                Details.text = _detailsPart1;
                EnableButton(DetailsNextButton);
                DisableButton(DetailsPrevButton);
                UICamera.selectedObject = DetailsNextButton.gameObject;
                break;
            case 2:
                Details.text = _detailsPart2;
                if (_detailsPageCount == 2)
                {
                    DisableButton(DetailsNextButton);
                    EnableButton(DetailsPrevButton);
                }
                else
                {
                    EnableButton(DetailsNextButton);
                    EnableButton(DetailsPrevButton);
                }
                break;
            case 3:
                Details.text = _detailsPart3;
                DisableButton(DetailsNextButton);
                EnableButton(DetailsPrevButton);
                UICamera.selectedObject = DetailsPrevButton.gameObject;
                break;
        }        
    }

    private void DetailsNextButtonPushed()
    {
        _currentDetailsPage++;
        ShowDetailsPart(_currentDetailsPage);
        // On page 2, focus goes to Prev when page 2 is the last page and Next is disabled,
        // otherwise to Next.
        if (_currentDetailsPage == 2)
        {
            if (_detailsPageCount == 2)
            {
                UICamera.selectedObject = DetailsPrevButton.gameObject;
            }
            else
            {
                UICamera.selectedObject = DetailsNextButton.gameObject;
            }
        }
    }

    private void DetailsPrevButtonPushed()
    {
        _currentDetailsPage--;
        ShowDetailsPart(_currentDetailsPage);
        // On page 2 focus goes to Prev. Going back to page 1 lets ShowDetailsPart focus Next.
        if (_currentDetailsPage == 2)
        {
            UICamera.selectedObject = DetailsPrevButton.gameObject;
        }      
    }
    private void TitleRightPushed()
    {
        int previousPage = CurrentPage;
        NextPageButtonPushed();
        // The page changes only when Next was enabled. The reloaded titles replace the focused
        // slot, so focus moves to Back's down neighbour.
        if (previousPage != CurrentPage)
        {
            UICamera.selectedObject = BackButton.PressableOnDown.gameObject;
        }
    }
    private void TitleLeftPushed()
    {
        int previousPage = CurrentPage;
        PrevPageButtonPushed();
        if (previousPage != CurrentPage)
        {
            UICamera.selectedObject = BackButton.PressableOnDown.gameObject;
        }
    }

    private void NextPageButtonPushed()
    {
        if (_isNextButtonEnabled)
        {
            CurrentPage++;
            // LoadTitles has recomputed the flag for the new page. Example: moving from page 4 to
            // page 5 disables Next, so focus moves to Prev.
            if (!_isNextButtonEnabled)
            {
                UICamera.selectedObject = PrevButton.gameObject;
            }
        }
    }
    private void PrevPageButtonPushed()
    {
        if (_isPrevButtonEnabled)
        {
            CurrentPage--;
            // Reaching page 0 disables Prev, so focus moves to Next.
            if (!_isPrevButtonEnabled)
            {
                UICamera.selectedObject = NextButton.gameObject;
            }
        }
    }

    private void BackButtonPushed()
    {
        UnLoadDetails();
        // During a paused game the journal returns to the pause menu if that is where it was
        // opened from. Otherwise the hover on the last opened title is cleared and the menu exits.
        // When not paused, the main menu opens.
        if (SavedSettings.IsGamePaused)
        {
            if (LevelLoader.Current.IsPauseActive)
            {
                LevelLoader.Current.OpenPause();
            }
            else
            {
                _currentTitle.GetComponent<WW_Button>().ControllerHover(false);
                LevelLoader.Current.ExitMenu();
            }
        }
        else
        {
            LevelLoader.Current.OpenMenu();
        }
    }

    public void SetJournalType(JournalType journalType)
    {
        // Initialize reads this journal, so it must be set before the component is enabled.
        _currentJournalType = journalType;
    }

    #endregion

    #region ButtonManipulatingMethods
    void EnableButton(UIImageButton button)
    {
        button.isEnabled = true;
    }

    void DisableButton(UIImageButton button)
    {
        button.isEnabled = false;
    }
    #endregion
}
