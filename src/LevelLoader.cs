/*
 * Switches the menu UI between screens by keeping one screen object active through ActiveScene,
 * and sets the shared pause, game-on and mouse flags that go with each switch. The journal openers
 * first hand the journal screen a menu or pause journal from GameData.Current, then show it.
 * OpenGame leaves the menu and loads a level.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {


    private static LevelLoader current;

    // Main menu
    public GameObject Menu;     
    public GameObject NewGame;
    public GameObject LoadGame;
    public GameObject Settings;
    public GameObject BrightnessSetting;
    public GameObject Store;
    public GameObject Journal;
    public GameObject Pause;
    public GameObject Credits;
    public GameObject Camera;
    public GameObject MenuAudioListener;

    public bool IsPauseActive;

    GameObject _activeScene;

   public GameObject ActiveScene
    {
        get {
            return _activeScene;
        }

        // From null to Menu turns the Camera and Menu on; Menu to Settings swaps only those two;
        // Settings to null hides Settings and the Camera, so the Camera follows whether a screen
        // is set.
        set {
            if(_activeScene!=null){
                _activeScene.SetActive(false);
            }
            else
                Camera.SetActive(true);

            _activeScene = value;

            if(_activeScene!=null){
                _activeScene.SetActive(true);
            }
            else
                Camera.SetActive(false);
        }
    }

    /// <summary>
    /// Unity runs this when creating the component, so Current refers to the last LevelLoader
    /// constructed.
    /// </summary>
    private LevelLoader() { 
        current = this;
    }

    public static LevelLoader Current { get { 
            return current;
        } 
    } 

    /// <summary>
    /// Each load of this component starts with the main menu shown and pause cleared.
    /// </summary>
    void Awake () {
        IsPauseActive = false;
        OpenMenu();
    }

    public void OpenMenu() {
        MenuAudioListener.SetActive(true);

        ActiveScene = Menu;
        HideMouse.EnableWWMouse (true);
    }

    public void OpenNewGame() {
        ActiveScene = NewGame;
    }

    public void OpenLoadGame() {
        ActiveScene = LoadGame;
    }

    public void OpenSettings() {
        ActiveScene = Settings;
    }

    public void OpenBrightnessSetting() {
        ActiveScene = BrightnessSetting;
    }

    public void OpenStore() {
        ActiveScene = Store;
    }

    public void OpenCredits() {
        ActiveScene = Credits;
    }

    public void OpenDiary() {
        Journal.GetComponent<JournalEventHandler>().SetJournalType(GameData.Current.Diary);
        ActiveScene = Journal;

    }

    public void OpenNotes() {
        Journal.GetComponent<JournalEventHandler>().SetJournalType(GameData.Current.Notes);
        ActiveScene = Journal;
    }

    public void OpenPauseDiary() {
        // Opening a journal straight from gameplay clears the pause-menu flag and enables the menu
        // mouse; the FromPause variants below leave both as OpenPause set them.
        IsPauseActive = false;
        WW_UIEventHandler.resetTimer();

        MenuAudioListener.SetActive(false);
       
        Journal.GetComponent<JournalEventHandler>().SetJournalType(GameData.Current.PauseDiary);
        ActiveScene = Journal;

        SavedSettings.IsGamePaused=true;
        HideMouse.EnableWWMouse (true);
    }

    public void OpenPauseNotes() {
        IsPauseActive = false;
        WW_UIEventHandler.resetTimer();

        MenuAudioListener.SetActive(false);

        Journal.GetComponent<JournalEventHandler>().SetJournalType(GameData.Current.PauseNotes);
        ActiveScene = Journal;

        SavedSettings.IsGamePaused=true;
        HideMouse.EnableWWMouse (true);
    }

    public void OpenPauseDiaryFromPause() {      
        WW_UIEventHandler.resetTimer();

        MenuAudioListener.SetActive(false);

        Journal.GetComponent<JournalEventHandler>().SetJournalType(GameData.Current.PauseDiary);
        ActiveScene = Journal;

        SavedSettings.IsGamePaused=true;
    }

    public void OpenPauseNotesFromPause() {
        WW_UIEventHandler.resetTimer();

        MenuAudioListener.SetActive(false);

        Journal.GetComponent<JournalEventHandler>().SetJournalType(GameData.Current.PauseNotes);
        ActiveScene = Journal;

        SavedSettings.IsGamePaused=true;
    }

    public void OpenPause() {
        WW_UIEventHandler.resetTimer();
        
        MenuAudioListener.SetActive(false);

        IsPauseActive = true;
        SavedSettings.IsGamePaused = true;
        ActiveScene = Pause;
        HideMouse.EnableWWMouse (true);
    }

    public void OpenGame(string sceneName) {
        // ExitMenu runs first, so flags and menu state are reset before the level load begins.
        ExitMenu();

        System.GC.Collect(); // free resources
        Application.LoadLevel(sceneName);
        System.GC.Collect();
    }

    public void ExitMenu() {        
        IsPauseActive = false;
        ActiveScene = null;
        MenuAudioListener.SetActive(false);

        SavedSettings.IsGamePaused=false;
        SavedSettings.IsQuitPushed=false;
        // Marks gameplay as running, the counterpart of GameData.Awake setting it false.
        SavedSettings.IsGameOn=true;
        HideMouse.EnableWWMouse (false);
    }
}
