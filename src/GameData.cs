/*
 * Holds the player's saved settings, profile slots and journal progress in PlayerPrefs and applies
 * them at startup. Awake wipes PlayerPrefs when the stored save version is older than gameVersion,
 * reads profiles and settings, then picks a platform path for the store, resolution and quality.
 * Start builds the four journal objects that ChangeJournalTexts fills with text for the current
 * language. Profile and journal keys are built from SavedSettings.PlayerId, so it must point at
 * the current profile before any save, create or delete call.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static bool enableLoadingPresavedGames = false;
    /// <summary>
    /// Awake compares this with the stored "GameVersion"; raising it makes the next launch delete
    /// every saved profile and setting.
    /// </summary>
    private static float gameVersion = 0.08f;

    public static GameData Current {get {return _current;}} 
    private static GameData _current;
    /// <summary>
    /// Unity runs this constructor when it creates the component, so Current refers to the most
    /// recently constructed GameData.
    /// </summary>
    private GameData() { _current = this; } // Constructor to set instance variable

    public string SelectedPlayerName;
    public int PlayerProfileCount;
    /// <summary>
    /// Ten characters, one per profile slot: '0' marks a free slot and '1' a taken one;
    /// GetProfileId and DeleteProfileId flip them.
    /// </summary>
    public string PlayerProfiles;
    public bool IsFullscreen;
    public int ResolutionWidth;
    public int ResolutionHeight;
    public string Quality;
    public List<TextAsset> DiaryTexts;
    public List<TextAsset> NoteTexts;

    public PauseNotes PauseNotes;
    public PauseDiary PauseDiary;
    public Notes Notes;
    public Diary Diary;

    public Font ChineseFont;

    /// <summary>
    /// SaveDiary sets this to 1 and SaveNote sets it to 2, together with the id and chapter of that
    /// entry.
    /// </summary>
    public int LastAddedJournalType;
    public int LastAddedJournalId;
    public int LastAddedJournalChapterId;

    //OUYA store
    public PaymentBase Payment;
    public GameObject BuyGameButton;
    //OUYA store

    public GameObject Demo;

    public UILabel NewsfeedLabel;
    private string _currentNewsText;
    /// <summary>
    /// Setting the raw JSON parses it into CurrentNews; if parsing throws, the message and text are
    /// logged and CurrentNews keeps its old value.
    /// </summary>
    public string CurrentNewsText { get {return _currentNewsText;} set {
            _currentNewsText = value;
            try{ CurrentNews = OuyaSDK_LitJson.JsonMapper.ToObject<Newsfeed>(value); }
            catch (System.Exception ex) {Debug.Log(ex.Message + " "+value);}
    } }

    /// <summary>
    /// Assigning shows the label's parent object and copies news.text into the label, so the value
    /// and its news member must be non-null.
    /// </summary>
    public Newsfeed CurrentNews { get {return _currentNews;} set {
            _currentNews = value;
            NewsfeedLabel.transform.parent.gameObject.SetActive(true);
            NewsfeedLabel.text = _currentNews.news.text;
    } }
    private Newsfeed _currentNews;

    // --- CLASSES ---
    public class Newsfeed {
        public News news;
    }
    public class News {
        public string text;
        public string link;
    }

    // --- METHODS
    public void NewsfeedPushed() {
        // Opens the link only when feed, news and link are all set, so pushing a feed without a
        // link does nothing.
        if(CurrentNews != null && CurrentNews.news != null && CurrentNews.news.link != null) {
            Application.OpenURL(CurrentNews.news.link);
        }
    }
    // --- NEW GAME

    void Awake() {

        // --- Reset player prefs on new version:
        float lastGameVersion = PlayerPrefs.GetFloat("GameVersion", 0);
        // A missing key reads as 0, so a first launch also takes this branch; a stored 0.07 is
        // below 0.08 and wipes all prefs before the new version is written back.
        if(lastGameVersion == 0 || lastGameVersion < gameVersion)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();

            PlayerPrefs.SetFloat("GameVersion", gameVersion);
            PlayerPrefs.Save();
            Debug.Log(":GAME Reseting saveddata due to game save version. Old:"+lastGameVersion + ", new:"+gameVersion);
        }

        // Default: Player 1 is selected
        SelectedPlayerName = "Elena";

        // --- Get GameDatas to keep between sessions ---

        // Profiles saves
        PlayerProfileCount      = PlayerPrefs.GetInt("PlayerProfileCount", 0);
        PlayerProfiles          = PlayerPrefs.GetString("PlayerProfiles", "0000000000");

        // Settings
        SavedSettings.BrightnessValue        = LoadBrightnessValue();
        SavedSettings.MusicValue             = LoadMusicValue();
        SavedSettings.SfxValue               = LoadSfxValue();
        SavedSettings.Language               = LoadLanguage();

        IsFullscreen            = LoadFullscreen();

        // OUYA store
        WW_UIEventListener.Current.InitializePlatform();
        Payment = PaymentBase.Initialize();

        // In ouya?
        if(!WW_UIEventListener.Current.ActivePlatform.Equals(WW_UIEventListener.Current.PlatformOuya))
        {
            if(WW_UIEventListener.Current.ActivePlatform.Equals(WW_UIEventListener.Current.PlatformPhone)) {
                // no resolution setting
            }
            else {
                // Only platforms that are neither Ouya nor phone read a stored resolution;
                // elsewhere ResolutionWidth and ResolutionHeight are not loaded.
                ResolutionWidth         = LoadResolutionWidth();
                ResolutionHeight        = LoadResolutionHeight();
            }

            // Off Ouya, the store products are requested at once and the buy button and demo
            // object are hidden.
            Payment.GetProducts();

            BuyGameButton.SetActive(false);
            Demo.SetActive(false);
        }
        else {
            BuyGameButton.SetActive(true);
            // On Ouya, the buy button stays visible and product requests wait until the in-app
            // purchase service reports that it is ready.
            WaitOuyaInit();
        }

        if(WW_UIEventListener.Current.ActivePlatform.Equals(WW_UIEventListener.Current.PlatformPhone)) {
            // no quality nor resolution setting
        }
        else{
            // Phones skip quality; elsewhere the stored name (default "High") is mapped to a Unity
            // quality level and applied.
            Quality                 = LoadQuality();
            AdjustQuality();
        }

        SavedSettings.IsGameOn               = false;
    }

    private void AdjustQuality() {

        string newQuality = "High";

        // Maps the stored Low, Medium or High to the level names Fast, Good and Fantastic; any
        // other string leaves the lookup name as "High".
        switch (Quality)
        {
        case "Low":
            newQuality = "Fast";            
            break;
        case "Medium":
            newQuality = "Good";            
            break;
        case "High":
            newQuality = "Fantastic";            
            break;
        }

        AdjustQuality(newQuality);
    }

    private void AdjustQuality(string value) {
        // Linear search of the project's quality level names; the first exact match is applied
        // with expensive changes, and with no match the level stays unchanged.
        for(int i=0;i<QualitySettings.names.Length;i++){ 

            if(QualitySettings.names[i].Equals(value))
            {
                QualitySettings.SetQualityLevel(i, true);
                Debug.Log(":GAME Setting quality to:"+QualitySettings.names[i]);
             
                break;
            }
        }
    }

    void Start() {
        // The journal objects exist only from Start on, so ChangeJournalTexts must not run before
        // it; Notes and Diary receive the menu variants.
        PauseNotes = new PauseNotes();
        PauseDiary = new PauseDiary();
        Notes = new MenuNotes();
        Diary = new MenuDiary();
    }

    public void SavePlayerProfileName()
    {
        PlayerPrefs.SetString("Player"+SavedSettings.PlayerId+"_Name", SelectedPlayerName);
        PlayerPrefs.Save();
        Debug.Log (":UI SAVING PLAYER PROFILE..." + PlayerPrefs.GetString("Player"+SavedSettings.PlayerId+"_Name", "NA"));
    }
    public void SavePlayerProfileCount()
    {
        PlayerPrefs.SetInt("PlayerProfileCount", PlayerProfileCount);
        PlayerPrefs.Save();
    }
    public void SavePlayerProfiles()
    {
        PlayerPrefs.SetString("PlayerProfiles", PlayerProfiles);
        PlayerPrefs.Save();
    }


    public void SaveLanguage()
    {
        PlayerPrefs.SetString("Language", SavedSettings.Language);
        PlayerPrefs.Save();
        // The language is written to PlayerPrefs first because LoadNoteText reads it from there,
        // while LoadDiaryText reads SavedSettings.Language.
        ChangeJournalTexts();
        Debug.Log (":UI SAVING LANGUAGE ("+SavedSettings.Language+")..." + PlayerPrefs.GetString("Language", "ERROR - NO LANGUAGE SELECTED"));
    }
    public void SaveLocalizationLanguage()
    {
        Localization.instance.currentLanguage = SavedSettings.Language;
        Localization.instance.startingLanguage = SavedSettings.Language;
    }
    public void SaveLocalizationLanguage(string newLanguage)
    {
        Localization.instance.currentLanguage = newLanguage;
        Localization.instance.startingLanguage = newLanguage;
    }


    public void SaveBrightnessValue()
    {
        PlayerPrefs.SetFloat("Brightness", SavedSettings.BrightnessValue);
        PlayerPrefs.Save();
    }

    public void SaveMusicValue()
    {
        PlayerPrefs.SetFloat("MusicValue", SavedSettings.MusicValue);
        PlayerPrefs.Save();
    }

    public void SaveSfxValue()
    {
        PlayerPrefs.SetFloat("Sfx", SavedSettings.SfxValue);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Diary entries go into chapters of ten in pickup order. Counts 0–9 go to chapter 0 and 10–19
    /// to chapter 1, so the 23rd entry (count 22) goes to chapter 2. LastAddedJournalId,
    /// LastAddedJournalChapterId and LastAddedJournalType are set even when the entry already exists.
    /// </summary>
    public void SaveDiary(int id) {
        int diaryCount = PlayerPrefs.GetInt("Player"+SavedSettings.PlayerId+"DiaryCount", 0);

        LastAddedJournalId = id;

        int chapterId = diaryCount/10;
        LastAddedJournalType = 1;

        bool isAlreadyIn = false;

        Debug.Log("diaryCount "+diaryCount);
        Debug.Log("chapterId "+chapterId);

        // An id counts as already picked up if its flag key exists in any of chapters 0 to 3 for
        // this profile.
        for(int i=0;i<4;i++) {
            if(PlayerPrefs.HasKey("Player"+SavedSettings.PlayerId+"_Chapter"+i+"_Diary"+id)) {
                isAlreadyIn = true;
                break;
            }
        }

        if(!isAlreadyIn) {
            Debug.Log("Player"+SavedSettings.PlayerId+"_Chapter"+chapterId+"_Diary"+id);
            // The slot number is the count before incrementing, so pickups fill _DiaryId0,
            // _DiaryId1 and onward in order; with a count of 5, this entry takes _DiaryId5 and the
            // count becomes 6.
            PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_DiaryId"+diaryCount, id);
            diaryCount++;
            PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"DiaryCount", diaryCount);
            PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_Chapter"+chapterId+"_Diary"+id, 1);
            PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_Diary"+id+"_Chapter", chapterId);
            // Value 2 marks the entry unread until the journal's MarkAsRead stores 1; this key has
            // no player prefix, so one flag serves every profile.
            PlayerPrefs.SetInt("Chapter"+0+"_Diary"+id, 2);
            PlayerPrefs.Save();
        }
        // The journal opens on the chapter the entry was saved in.
        LastAddedJournalChapterId = PlayerPrefs.GetInt("Player"+SavedSettings.PlayerId+"_Diary"+id+"_Chapter", 0);
    }

    public void SaveNote(int id) {
        // Same bookkeeping as SaveDiary, using Note keys and journal type 2: notes fill chapters
        // of ten in pickup order, and a repeated id only updates the LastAddedJournal fields.
        int noteCount = PlayerPrefs.GetInt("Player"+SavedSettings.PlayerId+"NoteCount", 0);

        LastAddedJournalId = id;

        int chapterId = noteCount/10;
        LastAddedJournalType = 2;
        bool isAlreadyIn = false;

        for(int i=0;i<4;i++) {
            if(PlayerPrefs.HasKey("Player"+SavedSettings.PlayerId+"_Chapter"+i+"_Note"+id)) {
                isAlreadyIn = true;
                break;
            }
        }

        if(!isAlreadyIn) {
            PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_NoteId"+noteCount, id);
            noteCount++;
            PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"NoteCount", noteCount);
            PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_Chapter"+chapterId+"_Note"+id, 1);
            PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_Note"+id+"_Chapter", chapterId);
            PlayerPrefs.SetInt("Chapter"+0+"_Note"+id, 2);
            PlayerPrefs.Save();
        }
        LastAddedJournalChapterId = PlayerPrefs.GetInt("Player"+SavedSettings.PlayerId+"_Note"+id+"_Chapter", 0);
    }

    public void SaveFullscreen()
    {
        PlayerPrefs.SetFloat("Fullscreen", Screen.fullScreen?1:0);
        PlayerPrefs.Save();
    }

    public void SaveResolution()
    {
        PlayerPrefs.SetInt("ResolutionWidth", ResolutionWidth);
        PlayerPrefs.SetInt("ResolutionHeight", ResolutionHeight);
        PlayerPrefs.Save();
    }

    public void SaveQuality()
    {
        PlayerPrefs.SetString("Quality", Quality);
        PlayerPrefs.Save();
    }

    public bool LoadFullscreen()
    {
        // Without a stored value the game starts fullscreen; loading also applies the value to
        // Screen instead of just returning it.
        Screen.fullScreen = PlayerPrefs.GetFloat("Fullscreen", 1)==1?true:false;
        return Screen.fullScreen;
    }

    public int LoadResolutionWidth()
    {
        // Without a stored width, the first entry of Screen.GetResolution is used; the height
        // below falls back the same way.
        return PlayerPrefs.GetInt("ResolutionWidth", Screen.GetResolution[0].width);
    }
    public int LoadResolutionHeight()
    {
        return PlayerPrefs.GetInt("ResolutionHeight", Screen.GetResolution[0].height);
    }

    public string LoadQuality()
    {
        return PlayerPrefs.GetString("Quality", "High");
    }

    public float LoadBrightnessValue()
    {
        return PlayerPrefs.GetFloat("Brightness", 0.5f);
    }

    public float LoadMusicValue()
    {
        return PlayerPrefs.GetFloat("MusicValue", 1);
    }
    public float LoadSfxValue()
    {
        // Unlike music, loading sfx also sets the NGUI sound volume.
        NGUITools.soundVolume = PlayerPrefs.GetFloat("Sfx", 1);
        return NGUITools.soundVolume;
    }

    public string LoadLanguage()
    {
        return PlayerPrefs.GetString("Language", "English");
    }

    public void LoadLocalizationLanguage()
    {
        Localization.instance.currentLanguage = SavedSettings.Language;
        Localization.instance.startingLanguage = SavedSettings.Language;
    }

    public string LoadDiaryText() {
        // Picks the TextAsset named "Diary" plus the current language, for example "DiaryEnglish",
        // and returns null when none matches.
        return DiaryTexts.Where(textAsset => textAsset.name.Equals("Diary"+SavedSettings.Language)).Select(textAsset => textAsset.text).FirstOrDefault();
    }

    public string LoadNoteText() {
        foreach(TextAsset textAsset in NoteTexts) {
            // Uses the language stored in PlayerPrefs, not SavedSettings.Language, and logs an
            // error before returning null when no matching "Notes" asset exists.
            if(textAsset.name.Equals("Notes"+LoadLanguage())) {
                return textAsset.text;
            }
        }
        Debug.LogError(":UI This language is not yet defined ["+LoadLanguage()+"]. Please add it to 'Localization' GameObject & GameData GameObject");
        return null;
    }

    //---

    public void CreateNewProfile()
    {
        // The count rises before a slot is claimed, and SavedSettings.PlayerId switches to the new
        // slot so the saves below all write to it.
        PlayerProfileCount++;

        // Player ID is now taken.
        SavedSettings.PlayerId = GetProfileId();
        Debug.Log(":UI New Player "+SavedSettings.PlayerId);
        
        // Default: Player starts from chapter 1
        SavedSettings.DoorId = 0;
        SavedSettings.ChapterId = 1;

        // The profiles string is saved after GetProfileId has marked the new slot, so the claim
        // survives a restart.
        SavePlayerProfiles();
        SavePlayerProfileName();
        SavePlayerProfileCount();
        PlayerPrefs.SetString("Player"+SavedSettings.PlayerId+"_Chapter", "Chapter 1");
        PlayerPrefs.SetString("Player"+SavedSettings.PlayerId+"_SceneName", "Catacombs");
        PlayerPrefs.SetString("Player"+SavedSettings.PlayerId+"_SceneToLoad", "Catacombs_1");
        PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_DoorId", 0);
        PlayerPrefs.Save();
    }

    private int GetProfileId()
    {
        // Claims the first free slot: "1100000000" gives 2 and becomes "1110000000".
        for(int i=0;i<10;i++) {
            if(PlayerProfiles[i].Equals('0')) {
                PlayerProfiles = PlayerProfiles.Substring(0, i) + "1" + PlayerProfiles.Substring(i+1);         
                return i;
            }
        }

        // When all ten slots are taken, 0 is returned and the string is left as it was.
        return 0;
    }

    private void DeleteProfileId(int playerIdToDelete)
    {
        // Frees one slot: with id 1, "1100000000" becomes "1000000000"; ids outside 0 to 9 throw
        // from Substring.
        PlayerProfiles = PlayerProfiles.Substring(0, playerIdToDelete) + "0" + PlayerProfiles.Substring(playerIdToDelete+1);         
    }

    public void DeleteProfile(int playerIdToDelete)
    {
        // The slot flag and count are saved first; then the profile's per-object, scene and
        // journal keys are deleted.
        DeleteProfileId(playerIdToDelete);
        PlayerProfileCount--;
        SavePlayerProfiles();
        SavePlayerProfileCount();

        // Delete diary etc for that profile:
        for(int j=1;j<=3000;j++) { 
            PlayerPrefs.DeleteKey("pl_"+playerIdToDelete+"_obj"+j);
        }
        PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"DiaryCount");
        PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"NoteCount");
        PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_Chapter");
        PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_SceneName");
        PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_SceneToLoad");
        PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_DoorId");
        // Journal keys are cleared for ids 0 to 29 and, for chapter flags, for chapters 0 to 29 as
        // well.
        for(int i=0;i<30;i++) { 
            PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_Note"+i+"_Chapter");
            PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_Diary"+i+"_Chapter");
            PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_NoteId"+i);
            PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_DiaryId"+i);
            for(int j=0;j<30;j++) { 
                PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_Chapter"+i+"_Diary"+j);
                PlayerPrefs.DeleteKey("Player"+playerIdToDelete+"_Chapter"+i+"_Note"+j);
            }
        }
    }

    public void ChangeJournalTexts() {
        Debug.Log(":UI Changing journal texts... Pause notes...");
        // Each of the four journal objects re-parses its JSON from the asset for the current
        // language, replacing its previous entries.
        PauseNotes.ChangeText(LoadNoteText());
        Debug.Log(":UI Changing journal texts... Pause diary...");
        PauseDiary.ChangeText(LoadDiaryText());
        Debug.Log(":UI Changing journal texts... Notes...");
        Notes.ChangeText(LoadNoteText());
        Debug.Log(":UI Changing journal texts... Diary...");
        Diary.ChangeText(LoadDiaryText());

    }

    public void WaitOuyaInit() {
        // The coroutine is started by its name as a string, so renaming WaitCoroutine means
        // changing this string too.
        StartCoroutine("WaitCoroutine");
    }

    public IEnumerator WaitCoroutine() {
        // Polls once per physics step until the OuyaSDK reports in-app purchase setup complete,
        // then requests the products once.
        while(!OuyaSDK.isIAPInitComplete()){
            yield return new WaitForFixedUpdate();
        }
        Payment.GetProducts();
    }
}
