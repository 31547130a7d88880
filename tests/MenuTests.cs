/*
 * Holds the shared base for every test class and the tests for boot, the main menu and controller
 * navigation. MenuTestBase resets the game's static state in its constructor and boots through the
 * Start and Preload scenes. It also wraps host clicks, key presses and pad presses so that each is
 * followed by one frame. Because that state is static and shared, the assembly attribute turns off
 * parallel test runs, and the tests run one after another.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using InControl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Boots the program as its start does: the first scene, then the menu after Preload's wait and the Steam stage.</summary>
    public abstract class MenuTestBase
    {
        /// <summary>
        /// Receives every line the host writes out, through Host.Output set in the constructor; the
        /// newsfeed tests search it.
        /// </summary>
        protected readonly List<string> Log = new List<string>();

        /// <summary>The game's statics start from their defaults, as in a new process.</summary>
        protected MenuTestBase()
        {
            Host.Output = Log.Add;
            // Sets each public static field of SavedSettings back to its type's default: value
            // types to a new zero instance and reference types to null.
            foreach (var field in typeof(SavedSettings).GetFields()) field.SetValue(null, field.FieldType.IsValueType ? System.Activator.CreateInstance(field.FieldType) : null);
            // Zeroing the last press time means no press time left by an earlier test carries
            // over.
            WW_UIEventHandler.lastPressTime = 0;
            NewGameEventHandler.leaveForEvsatix_sceneName = null;
            NewGameEventHandler.leaveForEvsatix_chapter1Text = false;
            HandlePlayerInput.ignoreGameInput = false;
            WW_TransitionScene.saveOrLoad = null;
            SteamManager.Initialized = false;
        }

        protected void Boot(string controller = null)
        {
            MenuScene.Start(null, controller);
            // PreloadWait keeps the Preload scene up, and 0.2 s more carries the boot past it to
            // the main menu; BootTests checks both sides of that wait.
            Host.Advance(MenuScene.PreloadWait + 0.2f);
        }

        protected static GameObject Find(string name) { return GameObject.Find(name); }
        /// <summary>
        /// Null when nothing is selected, so that asserts can compare it with a name directly.
        /// </summary>
        protected static string Selected { get { return UICamera.selectedObject == null ? null : UICamera.selectedObject.name; } }
        protected static void Pad(InputControlType control)
        {
            // Each press is followed by one frame, so its effect shows before the next assert.
            Host.PressControl(control);
            Host.Step();
        }
        protected static void Key(KeyCode key)
        {
            Host.PressKey(key);
            Host.Step();
        }
        protected static void Click(string name)
        {
            // Fails the test with the object's name when the host could not click it, then steps
            // one frame.
            Assert.True(Host.Click(name), name + " is not active");
            Host.Step();
        }
    }

    public class BootTests : MenuTestBase
    {
        [Fact]
        public void FirstSceneWaitsThenOpensTheMenuWithItsFirstButtonSelected()
        {
            // Runs the boot by hand so that each scene along the way can be checked.
            MenuScene.Start(null, null);
            Assert.Equal("Start", Application.loadedLevelName);
            Host.Step();
            Assert.Equal("Preload", Application.loadedLevelName);
            Assert.True(Find("UnityNvidia") != null && Find("UnityLogo") == null);
            // 0.1 s short of the wait, the Preload scene is still up; 0.2 s more takes the boot
            // past it.
            Host.Advance(MenuScene.PreloadWait - 0.1f);
            Assert.Equal("Preload", Application.loadedLevelName);
            Host.Advance(0.2f);

            Assert.True(SteamManager.Initialized && Find("SteamManager") != null, "the Steam stage started Steam on the way");
            Assert.Equal("MainMenu", Application.loadedLevelName);
            Assert.Equal("Menu", LevelLoader.Current.ActiveScene.name);
            Assert.Equal("NewGameButton", Selected);
            Assert.NotNull(Find("MenuCamera"));
            Assert.NotNull(Find("MenuAudioListener"));
            // The boot writes its version, 0.08, to the preferences.
            Assert.Equal(0.08f, PlayerPrefs.GetFloat("GameVersion"));
            Assert.Null(Find("BuyGameButton"));
            // -1 is Unity's SleepTimeout.NeverSleep, so the screen is kept awake.
            Assert.Equal(-1, Screen.sleepTimeout);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AnOlderSavedVersionWipesThePrefsAndTheCurrentOneKeepsThem()
        {
            // Host.Reset points the preferences at a fresh temporary file, so a second Start with
            // the same file reads what was saved.
            string file = System.IO.Path.GetTempFileName();
            Host.Reset(file);
            // A saved version of 0.07 is older than the boot's 0.08, so the boot deletes all
            // preferences, the old name included, and writes 0.08.
            PlayerPrefs.SetFloat("GameVersion", 0.07f);
            PlayerPrefs.SetString("Player0_Name", "Old");
            PlayerPrefs.Save();
            MenuScene.Start(file, null);
            Host.Advance(MenuScene.PreloadWait + 0.2f);
            Assert.False(PlayerPrefs.HasKey("Player0_Name"));
            Assert.Equal(0.08f, PlayerPrefs.GetFloat("GameVersion"));

            // With 0.08 already saved, the next boot keeps what it finds.
            PlayerPrefs.SetString("Player0_Name", "Kept");
            PlayerPrefs.Save();
            MenuScene.Start(file, null);
            Host.Advance(MenuScene.PreloadWait + 0.2f);
            Assert.Equal("Kept", PlayerPrefs.GetString("Player0_Name"));
            System.IO.File.Delete(file);
        }

        [Fact]
        public void QuitAsksAndOnlyYesQuits()
        {
            Boot();
            // Escape on the main menu opens the quit popup with Yes selected.
            Key(KeyCode.Escape);
            Assert.NotNull(Find("PopupPanel"));
            Assert.Equal("YesButton", Selected);
            Click("NoButton");
            Assert.Null(Find("PopupPanel"));
            Assert.False(Host.QuitRequested);
            // No closes the popup without quitting and returns the selection to Quit.
            Assert.Equal("QuitButton", Selected);

            Click("QuitButton");
            Click("YesButton");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void CreditsLeavesTheMenuForTheCreditsLevel()
        {
            Boot();
            Click("CreditsButton");
            Assert.Equal("Credits", Application.loadedLevelName);
            // Credits is a level of its own, so no menu screen stays active, while the menu root
            // remains.
            Assert.Null(LevelLoader.Current.ActiveScene);
            Assert.True(SavedSettings.IsGameOn);
            Assert.True(LevelLoader.Current, "the menu root outlives the level");
        }

        [Fact]
        public void NewGameIsRefusedWhenAllTenProfilesAreTaken()
        {
            Boot();
            // Ten counted profiles fill every slot, so New Game shows an error popup instead of
            // the NewGame screen; OK closes it and returns to New Game.
            GameData.Current.PlayerProfileCount = 10;
            Click("NewGameButton");
            Assert.Equal("Menu", LevelLoader.Current.ActiveScene.name);
            Assert.NotNull(Find("ErrorPopup"));
            Assert.Equal("OkButton", Selected);
            Click("OkButton");
            Assert.Null(Find("ErrorPopup"));
            Assert.Equal("NewGameButton", Selected);

            // One free slot is enough to open the screen.
            GameData.Current.PlayerProfileCount = 9;
            Click("NewGameButton");
            Assert.Equal("NewGame", LevelLoader.Current.ActiveScene.name);
        }
    }

    public class NavigationTests : MenuTestBase
    {
        [Fact]
        public void ControllerMovesTheSelectionAndTheWispFollows()
        {
            Boot("Pad");
            Pad(InputControlType.DPadDown);
            Assert.Equal("LoadGameButton", Selected);
            // The menu handler's current pressable follows the selection.
            Assert.Same(LevelLoader.Current.Menu.GetComponent<MenuEventHandler>().CurrentPressable.gameObject, UICamera.selectedObject);
            Transform wisp = Find("WispPanel").transform;
            Vector3 button = Find("LoadGameButton").transform.position;
            // The wisp sits 0.4 to the right of and 0.05 above the selected button, keeps its own
            // z, and is moved under the button's parent.
            Assert.Equal(new Vector3(button.x + 0.4f, button.y + 0.05f, wisp.position.z), wisp.position);
            Assert.Same(Find("LoadGameButton").transform.parent, wisp.parent);

            // After the quarter second has passed, a half tilt up on the left stick moves the
            // selection the way the d-pad does.
            Host.Advance(0.3f);
            Host.SetControl(InputControlType.LeftStickUp, 0.5f);
            Host.Step();
            Host.SetControl(InputControlType.LeftStickUp, 0);
            Assert.Equal("NewGameButton", Selected);
        }

        [Fact]
        public void ASecondControllerPressWithinAQuarterSecondIsIgnored()
        {
            Boot("Pad");
            Pad(InputControlType.DPadDown);
            // The second down press and the Escape key both come within a quarter second of the
            // first and are ignored; at 0.25 s a press counts again and moves on to Store.
            Pad(InputControlType.DPadDown);
            Assert.Equal("LoadGameButton", Selected);
            Key(KeyCode.Escape);
            Assert.Null(Find("PopupPanel"));
            Host.Advance(0.25f);
            Pad(InputControlType.DPadDown);
            Assert.Equal("StoreButton", Selected);
        }

        [Fact]
        public void Action1PressesAndAction2CancelsTheSelectedButton()
        {
            Boot("Pad");
            // Action2 acts as cancel on the main menu and opens the quit popup; Action1 on No
            // closes it without quitting.
            Pad(InputControlType.Action2);
            Assert.NotNull(Find("PopupPanel"));
            Host.Advance(0.3f);
            Pad(InputControlType.DPadRight);
            Assert.Equal("NoButton", Selected);
            Host.Advance(0.3f);
            Pad(InputControlType.Action1);
            Assert.Null(Find("PopupPanel"));
            Assert.False(Host.QuitRequested);
        }

        [Fact]
        public void AnInactiveNeighbourIsSkippedAndTheSelectionStays()
        {
            Boot("Pad");
            // Disables the button below New Game, so the down press finds no active neighbour.
            LevelLoader.Current.Menu.GetComponent<MenuEventHandler>().CurrentPressable.PressableOnDown.gameObject.SetActive(false);
            Pad(InputControlType.DPadDown);
            Assert.Equal("NewGameButton", Selected);
        }

        [Fact]
        public void WithoutAControllerTheWispStaysHiddenAndATouchSelectsAndRuns()
        {
            Boot();
            Click("SettingsButton");
            // With no controller there is no wisp, and clicking Settings selects and runs it in
            // one go, opening Settings with Audio selected.
            Assert.Null(Find("WispPanel"));
            Assert.Equal("Settings", LevelLoader.Current.ActiveScene.name);
            Assert.Equal("AudioButton", Selected);
        }
    }
}
