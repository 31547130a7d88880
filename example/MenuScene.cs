// The scenes of the start, built as the game's scenes would hold them: the first scene "Start" (ChooseStartScene), the
// boot scene "Preload", the Steam stage ("EnableSteam", then "testSteam" with the SteamManager, kept across loads), and
// the menu scene "MainMenu" with the menu root (kept across loads), its screens, and buttons named with the actions
// their handlers expect.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
    public static class MenuScene
    {
        /// <summary>
        /// These names are the keys that Start registers builders under and that LoadLevel is
        /// called with. The "testSteam" level is registered by its literal name rather than by a
        /// constant.
        /// </summary>
        public const string FirstLevel = "Start";
        public const string PreloadLevel = "Preload";
        public const string SteamLevel = "EnableSteam";
        public const string MenuLevel = "MainMenu";
        /// <summary>
        /// The number of seconds copied into Preload.waitTime whenever the Preload level is built.
        /// Because it is a mutable static that is read at build time, it must be set before that
        /// level loads to have any effect.
        /// </summary>
        public static float PreloadWait = 2;

        /// <summary>Empties the world, registers the scenes and loads the first one.</summary>
        public static void Start(string prefsFile, string controller)
        {
            // Reset runs first so that the registrations and the prefs file apply to an empty
            // world. A named controller is attached before any level loads, so the first scene can
            // already see it. Only FirstLevel is loaded here. The later loads are chained by the
            // built components: Preload.loadScene points to SteamLevel, and the SteamManager's
            // nextScene points to MenuLevel.
            Host.Reset(prefsFile);
            if (controller != null) Host.AttachController(controller);
            Host.RegisterLevel(FirstLevel, BuildStart);
            Host.RegisterLevel(PreloadLevel, BuildPreload);
            // The EnableSteam level holds nothing but this component, and what it loads next is
            // not set here.
            Host.RegisterLevel(SteamLevel, () => new GameObject("EnableSteam").AddComponent<EnableSteamScene>());
            // The assignment inside the lambda is what makes the menu level follow "testSteam".
            Host.RegisterLevel("testSteam", () => new GameObject("SteamManager").AddComponent<SteamManager>().nextScene = MenuLevel);
            Host.RegisterLevel(MenuLevel, BuildMenu);
            GameScene.Register();
            Host.LoadLevel(FirstLevel);
        }

        /// <summary>
        /// Creates a named object under parent (a null parent leaves it at the scene root) and sets
        /// its active state. Callers pass false for screens and panels that their handlers show
        /// later. The object is returned so that components can be added to it.
        /// </summary>
        internal static GameObject Make(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Same as Make, but adds one component of type T and returns that component instead of the
        /// object.
        /// </summary>
        static T Make<T>(string name, Transform parent, bool active = true) where T : Component
        {
            return Make(name, parent, active).AddComponent<T>();
        }

        /// <summary>
        /// Many callers pass an empty text here for labels that other components fill in later.
        /// </summary>
        static UILabel Label(string name, Transform parent, string text)
        {
            UILabel label = Make<UILabel>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>A button with its own wisp on the shared wisp panel, when a panel is given.</summary>
        static T Button<T>(string name, Transform parent, WW_UIEventHandler handler, UIPanel wisp, float y, bool label = true) where T : WW_Button
        {
            // Only the local y position is set, with x and z at 0, so the y values that callers
            // pass stack the buttons one unit apart. A BoxCollider and a UIPlaySound using the
            // "Sounds/Click" clip come with every button. The handler is the screen's event
            // handler that receives the button's events. Popups pass a null wisp, so their buttons
            // get no WW_Wisp.
            GameObject go = Make(name, parent);
            go.transform.localPosition = new Vector3(0, y, 0);
            go.AddComponent<UIButton>();
            go.AddComponent<BoxCollider>();
            go.AddComponent<UIPlaySound>().audioClip = Resources.Load<AudioClip>("Sounds/Click");
            T button = go.AddComponent<T>();
            button.WwUIEventHandler = handler;
            if (wisp != null)
            {
                // Each button gets its own WW_Wisp, but every wisp points at the same panel that
                // was passed in.
                button.Wisp = go.AddComponent<WW_Wisp>();
                button.Wisp.WispPanel = wisp;
            }
            if (label)
            {
                // The label's text is looked up under the button's name in the current language.
                GameObject text = Label("Label", go.transform, "").gameObject;
                text.AddComponent<UILocalize>().key = name;
                // FontLocalizer is added beside UILocalize on the same child label.
                text.AddComponent<FontLocalizer>();
            }
            return button;
        }

        /// <summary>
        /// A shorthand for a plain WW_Button that always gets a localized label.
        /// </summary>
        static WW_Button Button(string name, Transform parent, WW_UIEventHandler handler, UIPanel wisp, float y)
        {
            return Button<WW_Button>(name, parent, handler, wisp, y);
        }

        /// <summary>The screen's confirmation: a hidden panel with Yes and No side by side.</summary>
        static GameObject Popup(Transform screen, WW_UIEventHandler handler, out WW_Button yes, out WW_Button no)
        {
            // The panel starts inactive. Yes and No both sit at y 0 and are linked by Row, so Yes
            // is on the left and No on the right. Both report to the screen's handler. Callers
            // store the panel as PopupPanel and set the escape targets themselves.
            GameObject panel = Make("PopupPanel", screen, false);
            yes = Button("YesButton", panel.transform, handler, null, 0);
            no = Button("NoButton", panel.transform, handler, null, 0);
            Row(yes, no);
            return panel;
        }

        /// <summary>Each button's up and down neighbours are the ones beside it in the list.</summary>
        static void Column(params Pressable[] buttons)
        {
            // For Column(a, b, c): a has up null and down b, b has up a and down c, and c has up b
            // and down null. Any earlier up or down links on these buttons are overwritten, so
            // special links must be set after this call. A single button ends with both links
            // null.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].PressableOnUp = i > 0 ? buttons[i - 1] : null;
                buttons[i].PressableOnDown = i < buttons.Length - 1 ? buttons[i + 1] : null;
            }
        }

        /// <summary>
        /// Works like Column but sets the left and right links. For Row(yes, no): yes.left is null,
        /// yes.right is no, no.left is yes, and no.right is null.
        /// </summary>
        static void Row(params Pressable[] buttons)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].PressableOnLeft = i > 0 ? buttons[i - 1] : null;
                buttons[i].PressableOnRight = i < buttons.Length - 1 ? buttons[i + 1] : null;
            }
        }

        static void BuildStart()
        {
            // The Start level holds only this component, with loadProperly switched on.
            new GameObject("ChooseStartScene").AddComponent<ChooseStartScene>().loadProperly = true;
        }

        static void BuildPreload()
        {
            // Preload waits PreloadWait seconds, then loads SteamLevel, with fullscreen requested.
            // The logos sit at the scene root. UnityLogo starts active and UnityNvidia inactive.
            GameObject boot = new GameObject("Preload");
            Preload preload = boot.AddComponent<Preload>();
            preload.waitTime = PreloadWait;
            preload.loadScene = SteamLevel;
            preload.setFullScreen = true;
            MadeWithUnity logos = Make<MadeWithUnity>("Logos", null);
            logos.UnityLogo = Make("UnityLogo", logos.transform);
            logos.UnityNvidia = Make("UnityNvidia", logos.transform, false);
        }

        static void BuildMenu()
        {
            // The menu root outlives the level: GameData and WW_UIEventListener come first, as the
            // script execution order puts them.
            GameObject root = new GameObject("_MenuRoot");
            // The root is created directly rather than through Make, so it has no parent.
            // DontDestroy and HideMouse are attached to the root itself.
            root.AddComponent<DontDestroy>();
            root.AddComponent<HideMouse>();
            GameData data = Make<GameData>("GameData", root.transform);
            Make<WW_UIEventListener>("WW_UIEventListener", root.transform);
            // LevelLoader is handed the camera, the listener and every screen below, and it
            // switches between them.
            LevelLoader loader = Make("LevelLoader", root.transform).AddComponent<LevelLoader>();

            // Each list holds only the languages whose text asset exists.
            data.DiaryTexts = Texts("Diary");
            data.NoteTexts = Texts("Notes");
            data.ChineseFont = Resources.Load<Font>("Fonts/ChineseFont");

            // The menu camera and audio listener start inactive, and LevelLoader holds references
            // to both.
            loader.Camera = Make("MenuCamera", root.transform, false);
            loader.Camera.AddComponent<Camera>();
            loader.Camera.AddComponent<UICamera>();
            loader.MenuAudioListener = Make("MenuAudioListener", root.transform, false);
            loader.MenuAudioListener.AddComponent<AudioListener>();

            // The menu music is created as its own object and not as a child of _MenuRoot.
            Music("Music/Menu", GameArea.Menu);

            // A single inactive panel is shared by the wisps of all menu buttons. Wisp and
            // ControllerHint are its children.
            UIPanel wisp = Make<UIPanel>("WispPanel", root.transform, false);
            Make("Wisp", wisp.transform);
            Make("ControllerHint", wisp.transform);

            // The brightness sprite is shared: both the brightness screen and the settings screen
            // receive it as Sprite.
            UITexture brightness = Make<UITexture>("BrightnessSprite", root.transform);

            // Every screen is built inactive under the root, and each is assigned to its
            // LevelLoader field. Credits is an empty object with no handler.
            loader.Menu = BuildMainScreen(root.transform, data, wisp);
            loader.NewGame = BuildNewGame(root.transform, wisp);
            loader.LoadGame = BuildLoadGame(root.transform, wisp);
            loader.Pause = BuildPause(root.transform, wisp);
            loader.Credits = Make("Credits", root.transform, false);
            loader.BrightnessSetting = BuildBrightness(root.transform, brightness);
            loader.Settings = BuildSettings(root.transform, brightness, wisp);
            loader.Store = BuildStore(root.transform);
            loader.Journal = BuildJournal(root.transform);

            Make<OpenningEventHandler>("Openning", root.transform);

            // The newsfeed and game version objects are created at the scene root, outside
            // _MenuRoot.
            Make<NewsfeedScript>("Newsfeed", null);

            GameVersionLoad version = Make<GameVersionLoad>("GameVersion", null);
            version.textFile = Resources.Load<TextAsset>("GameVersion");
            // The version label is on the same object as GameVersionLoad.
            version.label = version.gameObject.AddComponent<UILabel>();
        }

        /// <summary>An area's music, one stem; it tags itself "MusicManager" and outlives the level.</summary>
        internal static void Music(string clip, GameArea area)
        {
            // The three arrays each have one entry, and their indices line up: stem source 0, Stem
            // 0 and respawnArrangement[0] = true. The clip loops.
            GameObject music = new GameObject("_MusicManager");
            AudioSource stem = music.AddComponent<AudioSource>();
            stem.clip = Resources.Load<AudioClip>(clip);
            stem.loop = true;
            MusicManager musicManager = music.AddComponent<MusicManager>();
            musicManager.myGameArea = area;
            musicManager.stemAudioSources = new[] { stem };
            musicManager.stems = new[] { new Stem() };
            musicManager.respawnArrangement = new[] { true };
        }

        /// <summary>
        /// Loads "Journal/" + kind + language, for example "Journal/DiaryEnglish". Missing assets
        /// are skipped, so a list index matches the language order below only when every asset
        /// exists. If none exist, the list is empty. This order places Brazil before Chinese.
        /// </summary>
        static List<TextAsset> Texts(string kind)
        {
            var list = new List<TextAsset>();
            foreach (string language in new[] { "English", "German", "Russian", "Italian", "Spanish", "French", "Ukrainian", "Polish", "Brazil", "Chinese" })
            {
                TextAsset text = Resources.Load<TextAsset>("Journal/" + kind + language);
                if (text != null) list.Add(text);
            }
            return list;
        }

        static GameObject BuildMainScreen(Transform root, GameData data, UIPanel wisp)
        {
            // The buttons run top to bottom from y 4 to y -3, and Column links them in that same
            // order.
            GameObject screen = Make("Menu", root, false);
            MenuEventHandler menu = screen.AddComponent<MenuEventHandler>();
            Transform t = screen.transform;

            WW_Button newGame = Button("NewGameButton", t, menu, wisp, 4);
            WW_Button loadGame = Button("LoadGameButton", t, menu, wisp, 3);
            WW_Button store = Button("StoreButton", t, menu, wisp, 2);
            WW_Button diary = Button("DiaryButton", t, menu, wisp, 1);
            WW_Button notes = Button("NotesButton", t, menu, wisp, 0);
            WW_Button settings = Button("SettingsButton", t, menu, wisp, -1);
            WW_Button credits = Button("CreditsButton", t, menu, wisp, -2);
            WW_Button quit = Button("QuitButton", t, menu, wisp, -3);
            Column(newGame, loadGame, store, diary, notes, settings, credits, quit);

            // The demo's buy entry sits between Load Game and Store; off the OUYA GameData hides it,
            // and its neighbours are linked past it.
            WW_Button buy = Button("BuyGameButton", t, menu, wisp, 2.5f);
            // Column ran before this button existed, so loadGame.down stays store and store.up
            // stays loadGame. Only the buy button's own links point outward.
            buy.PressableOnUp = loadGame;
            buy.PressableOnDown = store;
            // The buy button's transparent layer starts inactive. The "Demo" object is active and
            // is shared between GameData and BuyGameButton.
            buy.gameObject.AddComponent<BuyGameButton>().TransparentLayer = Make("BuyTransparentLayer", t, false);
            data.BuyGameButton = buy.gameObject;
            data.Demo = Make("Demo", t);
            buy.GetComponent<BuyGameButton>().Demo = data.Demo;

            WW_Button newsfeed = Button("NewsfeedButton", t, menu, wisp, -4);
            // The newsfeed button sits at y -4, under Quit, and starts inactive.
            newsfeed.gameObject.SetActive(false);
            data.NewsfeedLabel = Label("NewsfeedLabel", newsfeed.transform, "");
            // Only the upward link is set here, so quit.PressableOnDown stays null from Column.
            newsfeed.PressableOnUp = quit;

            menu.TransparentLayer = Make("TransparentLayer", t, false);
            WW_Button yes, no;
            menu.PopupPanel = Popup(t, menu, out yes, out no);
            // In this chained assignment, Escape on Yes or No, and Enter on No, all lead to the
            // Quit button. Declining the confirmation therefore returns the selection to Quit.
            yes.PressableEscape = no.PressableEscape = no.PressableEnter = quit;
            menu.YesButton = yes.gameObject;
            menu.ErrorPopup = Make("ErrorPopup", t, false);
            // The error popup starts inactive and holds its fixed text and an OK button with no
            // wisp.
            Label("ErrorText", menu.ErrorPopup.transform, "All ten profiles are taken.");
            menu.PopupOkButton = Button("OkButton", menu.ErrorPopup.transform, menu, null, 0).gameObject;
            menu.QuitButton = quit;
            menu.StoreItemButtons = new List<WW_StoreItemButton>();
            // The first selection and the current selection both start on New Game. Every screen
            // below sets both fields in the same way.
            menu.InitialPressable = menu.CurrentPressable = newGame;
            return screen;
        }

        static GameObject BuildNewGame(Transform root, UIPanel wisp)
        {
            GameObject screen = Make("NewGame", root, false);
            NewGameEventHandler newGame = screen.AddComponent<NewGameEventHandler>();
            Transform t = screen.transform;

            GameObject nameGo = Make("ProfileNameButton", t);
            // The name field is built by hand rather than through Button, so it has no UIButton,
            // collider, click sound, wisp or localized label.
            WW_InputButton name = nameGo.AddComponent<WW_InputButton>();
            name.WwUIEventHandler = newGame;
            name.UIInput = nameGo.AddComponent<UIInput>();

            // The underlines follow the order NewGameEventHandler gives the languages.
            newGame.LanguageUnderlines = new List<GameObject>();
            var languages = new List<Pressable>();
            // This order places Chinese before Brazil, unlike Texts. Underline i belongs to the
            // button at index i of this array.
            foreach (string language in new[] { "English", "German", "Russian", "Italian", "Spanish", "French", "Ukrainian", "Polish", "Chinese", "Brazil" })
            {
                // All ten buttons share y 2. Each button is named after its language, which also
                // makes the language name its localization key.
                WW_LanguageButton button = Button<WW_LanguageButton>(language, t, newGame, null, 2);
                button.Language = language;
                newGame.LanguageUnderlines.Add(Make("Underline", button.transform, false));
                languages.Add(button);
            }
            Row(languages.ToArray());

            WW_Button brightness = Button("BrightnessButton", t, newGame, wisp, 1);
            WW_Button start = Button("StartButton", t, newGame, wisp, 0);
            WW_Button back = Button("BackButton", t, newGame, wisp, -1);
            // Column makes name.down English and brightness.up English. The loop below then sends
            // every language button up to name and down to brightness. Leaving the row upward or
            // downward therefore always returns through English.
            Column(name, languages[0], brightness, start, back);
            foreach (Pressable language in languages)
            {
                language.PressableOnUp = name;
                language.PressableOnDown = brightness;
            }
            newGame.InitialPressable = newGame.CurrentPressable = start;
            return screen;
        }

        static GameObject BuildLoadGame(Transform root, UIPanel wisp)
        {
            GameObject screen = Make("LoadGame", root, false);
            LoadGameEventHandler load = screen.AddComponent<LoadGameEventHandler>();
            Transform t = screen.transform;
            // Back sits at y 4. The two entrances are placed at x -10 and x 10, on either side of
            // Center at the origin.
            load.BackButton = Button("BackButton", t, load, wisp, 4);
            load.LeftEntrance = Make("LeftEntrance", t).transform;
            load.LeftEntrance.localPosition = new Vector3(-10, 0, 0);
            load.Center = Make("Center", t).transform;
            load.RightEntrance = Make("RightEntrance", t).transform;
            load.RightEntrance.localPosition = new Vector3(10, 0, 0);

            // Two pages of five slots; a slot shows its chapter, name and scene, and once pressed
            // its Load and Delete buttons.
            load.Profiles = new List<WW_LoadEntryButton>();
            var deleteButtons = new List<WW_Button>();
            // Two pages of five entries give ten Profiles, where entry index = page * 5 + i. On
            // each page the titles run from y 3 down to y -1.
            for (int page = 0; page < 2; page++)
            {
                Transform pageRoot = Make("Page" + (page + 1), t).transform;
                for (int i = 0; i < 5; i++)
                {
                    // The label argument is false, so no localized label is created. The three
                    // text labels below take its place.
                    WW_LoadEntryButton title = Button<WW_LoadEntryButton>("Title", pageRoot, load, wisp, 3 - i, false);
                    Transform texts = Make("Texts", title.transform).transform;
                    Label("Chapter", texts, "");
                    Label("Name", texts, "");
                    Label("Scene", texts, "");
                    title.TitlePressed = Make("TitlePressed", title.transform, false);
                    title.TitleNotPressed = Make("TitleNotPressed", title.transform);
                    // Load and Delete live under the inactive TitlePressed object, so they are
                    // hidden until that object is activated.
                    WW_Button loadButton = Button("LoadButton", title.TitlePressed.transform, load, null, 0);
                    WW_Button deleteButton = Button("DeleteButton", title.TitlePressed.transform, load, null, 0);
                    Row(loadButton, deleteButton);
                    deleteButtons.Add(deleteButton);
                    loadButton.PressableEscape = deleteButton.PressableEscape = title;
                    title.PressableEnter = loadButton;
                    // The list is read before Add, so Count - 1 is the entry just above on the
                    // same page. The first entry of each page goes up to BackButton. For example,
                    // index 5 (page 2, i 0) goes up to BackButton, not to index 4. No down links
                    // are set.
                    title.PressableOnUp = i == 0 ? load.BackButton : load.Profiles[load.Profiles.Count - 1];
                    load.Profiles.Add(title);
                }
            }
            // Next and Prev both sit at y -3. UIImageButton is added on top of the button, and the
            // two are linked to each other left and right.
            load.NextButton = Button("NextPageButton", t, load, wisp, -3).gameObject.AddComponent<UIImageButton>();
            load.PrevButton = Button("PrevPageButton", t, load, wisp, -3).gameObject.AddComponent<UIImageButton>();
            load.NextButton.GetComponent<Pressable>().PressableOnLeft = load.PrevButton.GetComponent<Pressable>();
            load.PrevButton.GetComponent<Pressable>().PressableOnRight = load.NextButton.GetComponent<Pressable>();
            load.NoProfile = Label("NoProfile", t, "").transform;
            WW_Button yes, no;
            // Unlike the other screens, this popup's Yes and No get no escape targets.
            load.PopupPanel = Popup(t, load, out yes, out no);
            // Delete hands the selection to the confirmation it opens.
            foreach (WW_Button delete in deleteButtons) delete.PressableEnter = yes;
            load.InitialPressable = load.CurrentPressable = load.BackButton;
            return screen;
        }

        static GameObject BuildPause(Transform root, UIPanel wisp)
        {
            // The pause buttons run from y 2 down to y -2, with Back first.
            GameObject screen = Make("Pause", root, false);
            PauseEventHandler pause = screen.AddComponent<PauseEventHandler>();
            Transform t = screen.transform;
            WW_Button back = Button("BackButton", t, pause, wisp, 2);
            WW_Button diary = Button("DiaryButton", t, pause, wisp, 1);
            WW_Button notes = Button("NotesButton", t, pause, wisp, 0);
            WW_Button settings = Button("SettingsButton", t, pause, wisp, -1);
            WW_Button quit = Button("QuitButton", t, pause, wisp, -2);
            Column(back, diary, notes, settings, quit);
            WW_Button yes, no;
            pause.PopupPanel = Popup(t, pause, out yes, out no);
            // The same wiring as the main menu: declining the confirmation leads back to Quit.
            yes.PressableEscape = no.PressableEscape = no.PressableEnter = quit;
            pause.YesButton = yes.gameObject;
            pause.InitialPressable = pause.CurrentPressable = back;
            return screen;
        }

        static GameObject BuildBrightness(Transform root, UITexture sprite)
        {
            GameObject screen = Make("BrightnessSetting", root, false);
            BrightnessEventHandler handler = screen.AddComponent<BrightnessEventHandler>();
            handler.Sprite = sprite;
            GameObject go = Make("BrightnessSlider", screen.transform);
            handler.UISlider = go.AddComponent<UISlider>();
            WW_SliderButton slider = go.AddComponent<WW_SliderButton>();
            // The slider's handler field is WwUiEventHandler, spelled differently from the
            // buttons' WwUIEventHandler.
            slider.WwUiEventHandler = handler;
            slider.AudioClip = Resources.Load<AudioClip>("Sounds/Click");
            WW_Button back = Button("BackButton", screen.transform, handler, null, -3);
            Column(slider, back);
            handler.InitialPressable = handler.CurrentPressable = slider;
            return screen;
        }

        /// <summary>
        /// With NGUI's numberOfSteps set to 11, the slider moves in tenths from 0 to 1. The
        /// returned UISlider shares its object with the WW_SliderButton, which is how callers reach
        /// it through GetComponent&lt;Pressable&gt;().
        /// </summary>
        static UISlider Slider(string name, Transform parent, WW_UIEventHandler handler)
        {
            GameObject go = Make(name, parent);
            UISlider slider = go.AddComponent<UISlider>();
            slider.numberOfSteps = 11;
            WW_SliderButton button = go.AddComponent<WW_SliderButton>();
            button.WwUiEventHandler = handler;
            button.AudioClip = Resources.Load<AudioClip>("Sounds/Click");
            return slider;
        }

        static GameObject BuildSettings(Transform root, UITexture sprite, UIPanel wisp)
        {
            GameObject screen = Make("Settings", root, false);
            SettingsEventHandler s = screen.AddComponent<SettingsEventHandler>();
            Transform t = screen.transform;
            s.Sprite = sprite;

            // The six settings buttons run from y 3 down to y -2. Brightness, Video and Language
            // are also kept on the handler.
            WW_Button audio = Button("AudioButton", t, s, wisp, 3);
            WW_Button controls = Button("ControlsButton", t, s, wisp, 2);
            s.BrightnessButton = Button("BrightnessButton", t, s, wisp, 1);
            s.VideoButton = Button("VideoButton", t, s, wisp, 0);
            s.LanguageButton = Button("LanguagePanelButton", t, s, wisp, -1);
            WW_Button back = Button("BackButton", t, s, wisp, -2);
            Column(audio, controls, s.BrightnessButton, s.VideoButton, s.LanguageButton, back);

            // The audio panel starts inactive. Column links only the two sliders, not the Music
            // and SFX buttons.
            s.AudioPanel = Make("AudioPanel", t, false);
            s.MusicButton = Button("MusicButton", s.AudioPanel.transform, s, wisp, 1);
            s.SFXButton = Button("SFXButton", s.AudioPanel.transform, s, wisp, 0);
            s.MusicSlider = Slider("MusicSlider", s.AudioPanel.transform, s);
            s.SFXSlider = Slider("SFXSlider", s.AudioPanel.transform, s);
            Column(s.MusicSlider.GetComponent<Pressable>(), s.SFXSlider.GetComponent<Pressable>());
            // Right from Audio enters the music slider, and Enter on either slider returns to
            // Audio.
            audio.PressableOnRight = s.MusicSlider.GetComponent<Pressable>();
            s.MusicSlider.GetComponent<Pressable>().PressableEnter = audio;
            s.SFXSlider.GetComponent<Pressable>().PressableEnter = audio;

            s.BrightnessPanel = Make("BrightnessPanel", t, false);
            s.BrightnessSlider = Slider("BrightnessSlider", s.BrightnessPanel.transform, s);
            // The brightness slider follows the same pattern: Right from the Brightness button
            // enters it, and Enter returns.
            s.BrightnessButton.PressableOnRight = s.BrightnessSlider.GetComponent<Pressable>();
            s.BrightnessSlider.GetComponent<Pressable>().PressableEnter = s.BrightnessButton;

            s.LanguagesPanel = Make("LanguagesPanel", t, false);
            s.LanguageUnderlines = new List<GameObject>();
            var languages = new List<Pressable>();
            // This order differs from the new game screen, with Italian and Spanish before
            // Russian. LanguageUnderlines follows this order. Escape on any language returns to
            // LanguageButton.
            foreach (string language in new[] { "English", "German", "Italian", "Spanish", "Russian", "French", "Ukrainian", "Polish", "Chinese", "Brazil" })
            {
                WW_LanguageButton button = Button<WW_LanguageButton>(language, s.LanguagesPanel.transform, s, null, 0);
                button.Language = language;
                button.PressableEscape = s.LanguageButton;
                s.LanguageUnderlines.Add(Make("Underline", button.transform, false));
                languages.Add(button);
            }
            Column(languages.ToArray());
            // Right from the Language button enters the column at English.
            s.LanguageButton.PressableOnRight = languages[0];

            s.VideoPanel = Make("VideoPanel", t, false);
            s.ResolutionPopup = Make<UIPopupList>("ResolutionPopup", s.VideoPanel.transform);
            // Both popup lists report to the settings handler through WW_PopupButton. The
            // fullscreen checkbox gets no pressable.
            s.ResolutionPopup.gameObject.AddComponent<WW_PopupButton>().WwUIEventHandler = s;
            s.QualityPopup = Make<UIPopupList>("QualityPopup", s.VideoPanel.transform);
            s.QualityPopup.gameObject.AddComponent<WW_PopupButton>().WwUIEventHandler = s;
            s.FullscreenCheckbox = Make<UIToggle>("FullscreenCheckbox", s.VideoPanel.transform);

            // All three controls panels start inactive, and none is shown here.
            s.ControlsPanelOUYA = Make("ControlsPanelOUYA", t, false);
            s.ControlsPanelPC = Make("ControlsPanelPC", t, false);
            s.ControlsPanelAndroid_NOT_OUYA = Make("ControlsPanelAndroid_NOT_OUYA", t, false);

            WW_Button yes, no;
            // This popup's Yes and No also get no escape targets.
            s.PopupPanel = Popup(t, s, out yes, out no);
            s.YesButton = yes.gameObject;
            s.InitialPressable = s.CurrentPressable = audio;
            screen.AddComponent<HandlePauseSettingsLanguage>().language = s.LanguageButton;
            return screen;
        }

        static GameObject BuildStore(Transform root)
        {
            GameObject screen = Make("Store", root, false);
            StoreEventHandler store = screen.AddComponent<StoreEventHandler>();
            // Back sits at y 3 with no wisp. The four items sit at y 2, 1, 0 and -1 and have ids 0
            // to 3, the same ids that Program offers by default.
            store.BackButton = Button("BackButton", screen.transform, store, null, 3);
            store.StoreItemButtons = new List<WW_StoreItemButton>();
            for (int i = 0; i < 4; i++)
            {
                WW_StoreItemButton item = Button<WW_StoreItemButton>("StoreButton", screen.transform, store, null, 2 - i);
                item.StoreItemId = i;
                item.TransparentPanel = Make("TransparentPanel", item.transform, false);
                store.StoreItemButtons.Add(item);
            }
            // The items are stacked vertically but linked left and right. Back has no link to
            // them.
            Row(store.StoreItemButtons.ToArray());
            store.TransparentLayer = Make("TransparentLayer", screen.transform, false);
            store.InitialPressable = store.CurrentPressable = store.BackButton;
            return screen;
        }

        static GameObject BuildJournal(Transform root)
        {
            GameObject screen = Make("Journal", root, false);
            JournalEventHandler journal = screen.AddComponent<JournalEventHandler>();
            Transform t = screen.transform;
            // The title gets a UILocalize without a key.
            journal.JournalTitle = Label("JournalTitle", t, "").gameObject.AddComponent<UILocalize>();
            journal.BackButton = Button("BackButton", t, journal, null, 5);
            journal.Titles = new List<WW_JournalEntryButton>();
            // The ten titles step down by half a unit each: 4, 3.5, and so on down to -0.5.
            for (int i = 0; i < 10; i++)
            {
                // Child 0 is the unread mark, child 1 the title text, child 2 the open mark.
                WW_JournalEntryButton title = Button<WW_JournalEntryButton>("Title", t, journal, null, 4 - i * 0.5f, false);
                Make("Unread", title.transform, false);
                Label("Label", title.transform, "");
                Make("Open", title.transform, false);
                journal.Titles.Add(title);
            }
            // Only the first title and Back are linked to each other. The titles are not linked
            // among themselves here.
            journal.Titles[0].PressableOnUp = journal.BackButton;
            journal.BackButton.PressableOnDown = journal.Titles[0];
            journal.Details = Label("Details", t, "");
            // The details label is tagged "DetailsLabel" and reports to the journal handler
            // through WW_Text.
            journal.Details.tag = "DetailsLabel";
            journal.Details.gameObject.AddComponent<WW_Text>().WwUIEventHandler = journal;
            // The page label starts at "1".
            journal.PageNumber = Label("PageNumber", t, "1");
            journal.NextButton = Button("NextPageButton", t, journal, null, -2).gameObject.AddComponent<UIImageButton>();
            journal.PrevButton = Button("PrevPageButton", t, journal, null, -2).gameObject.AddComponent<UIImageButton>();
            // The details page buttons are WW_JournalEntryButtons, not plain buttons, and sit at y
            // -3, below the list's page buttons at y -2.
            journal.DetailsNextButton = Button<WW_JournalEntryButton>("DetailsNextPageButton", t, journal, null, -3).gameObject.AddComponent<UIImageButton>();
            journal.DetailsPrevButton = Button<WW_JournalEntryButton>("DetailsPrevPageButton", t, journal, null, -3).gameObject.AddComponent<UIImageButton>();
            journal.NoProfile = Label("NoProfile", t, "").transform;
            journal.NoProfile.gameObject.AddComponent<UILocalize>();
            journal.InitialPressable = journal.CurrentPressable = journal.BackButton;
            return screen;
        }
    }
}
