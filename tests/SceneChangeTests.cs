/*
 * Walks the player through scene exits between a hall and a cellar and checks what each crossing
 * records. It checks the scene to load and the arrival door in PlayerPrefs, the quake's saved
 * state, and the chapter set by the sign. Door ids tie the levels together: each Exit names its
 * own door and the target door, and Elena arrives at the exit carrying that id. Dying and Load
 * Game must both return her to the last saved door. The second test shows that a level flagged
 * dontSaveForThisLevel is never stored as the scene to load, while the next level saves as usual.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SceneChangeTests : PlayTestBase
    {

        /// <summary>The hall: its exit (door 1) to the cellar at x 3, a quake saved once it has shaken, a sign that changes the chapter.</summary>
        static void RegisterHallAndCellar()
        {
            Host.RegisterLevel("Hall", () =>
            {
                GameScene.Build();
                Exit("HallExit", 3, 1, "Cellar", 2);
                TriggerShakeCamera quake = Zone<TriggerShakeCamera>("Quake", 1.5f, 1);
                quake.gameObject.AddComponent<SaveThisObject>().myUID = "40";
                quake.gameObject.AddComponent<TriggerShakeCamera_save>();
                // The chapter switch sits on the quake's object but is run by the sign's inspect
                // action, so reading the sign moves the chapter from 1 to 2.
                change_chapter chapter = quake.gameObject.AddComponent<change_chapter>();
                chapter.switchFrom = "1";
                chapter.switchTo = "2";
                chapter.showChapterText = true;
                Zone<TriggerMessage>("Sign", 2.2f, 0.5f).actionAFterInspect = chapter;
            });
            Host.RegisterLevel("Cellar", () =>
            {
                GameScene.Build();
                // Door ids are matched within the target level. HallExit sends Elena to Cellar
                // door 2, which is CellarStairs at x -5, and CellarDoor (door 3) sends her back to
                // Hall door 1, HallExit at x 3.
                Exit("CellarStairs", -5, 2, "Hall", 1);
                Exit("CellarDoor", 5, 3, "Hall", 1);
            });
        }

        [Fact]
        public void AnExitSavesAndLandsElenaAtItsDoorWhereLoadGameAndDeathBringHerBack()
        {
            Boot();
            RegisterHallAndCellar();
            GameData.Current.CreateNewProfile();
            LevelLoader.Current.OpenGame("Hall");
            Host.Step(2);
            // Walking right passes the quake zone at x 1.5 on the way to the sign at x 2.2. The
            // quake has therefore gone off before the exit saves it.
            Tilt(0.5f, 0, 1.5f);
            Click("AButton");
            Host.Advance(0.6f);
            Assert.Equal("Chapter 2", PlayerPrefs.GetString("Player0_Chapter"));
            Tilt(0.5f, 0, 0.5f);
            Assert.Equal("[FFCC00][O][-] Go through", Prompt);
            Click("AButton");
            Host.Step(2);
            // The exit goes through TransitionScene. That scene shows the saving text and the
            // title of the chapter just entered, and the quake's state under UID 40 has been
            // written by then.
            Assert.Equal("TransitionScene", Application.loadedLevelName);
            Assert.Equal("Saving...", Find("_GameCamera/SavingText").GetComponent<tk2dTextMesh>().text);
            Assert.Equal("Chapter2", Find("ChapterTitle").GetComponent<Renderer>().sharedMaterial.name);
            Assert.Equal("k", PlayerPrefs.GetString("pl_0_obj40"));
            Host.Advance(6);
            Assert.Equal("Cellar", Application.loadedLevelName);
            Assert.Equal(-5, ElenaX);
            Assert.Equal(2, PlayerPrefs.GetInt("Player0_DoorId"));
            Assert.Equal("Cellar", PlayerPrefs.GetString("Player0_SceneToLoad"));

            Tilt(1, 0, 1);
            // Elena has walked away from the stairs, but dying reloads the last save, which is the
            // cellar at door 2.
            Player.humanFormObject.GetComponent<Player>().StartCoroutine(Player.die());
            Host.Advance(Player.dieTime + 0.1f);
            Assert.Equal("Cellar", Application.loadedLevelName);
            Assert.Equal(-5, ElenaX);

            // Quitting to the menu and loading the profile must restore the same scene and door as
            // the death did.
            LevelLoader.Current.OpenPause();
            Host.Advance(0.3f);
            Click("QuitButton");
            Click("YesButton");
            Host.Advance(0.3f);
            Click("LoadGameButton");
            Click("Title");
            Click("LoadButton");
            Host.Advance(6);
            Assert.Equal("Cellar", Application.loadedLevelName);
            Assert.Equal(-5, ElenaX);

            // Walks right from x -5 to CellarDoor at x 5, which leads back to the hall's door 1.
            Tilt(1, 0, 3.5f);
            Click("AButton");
            Host.Advance(6);
            Assert.Equal("Hall", Application.loadedLevelName);
            Assert.Equal(3, ElenaX);
            // The quake's saved state keeps it inactive when the hall is entered again.
            Assert.False(Find("Quake").GetComponent<TriggerShakeCamera>().isActive);
        }

        [Fact]
        public void ALevelThatSavesNothingWritesNothingAndTheNextLevelSavesAgain()
        {
            Boot();
            RegisterHallAndCellar();
            Host.RegisterLevel("Dream", () =>
            {
                GameScene.Build();
                // The flag is set while the level is built, before anything in it saves.
                GameObject.Find("_SaveLoad").GetComponent<SaveLoadObjectState>().dontSaveForThisLevel = true;
                Exit("DreamEnd", 1, 5, "Hall", 1);
            });
            GameData.Current.CreateNewProfile();
            LevelLoader.Current.OpenGame("Dream");
            Host.Step(2);
            // The test only requires that Dream is not the stored scene, whatever value was there
            // before.
            Assert.NotEqual("Dream", PlayerPrefs.GetString("Player0_SceneToLoad"));
            Tilt(0.5f, 0, 0.6f);
            Click("AButton");
            Host.Advance(6);
            Assert.Equal("Hall", Application.loadedLevelName);
            // The next level, reached through DreamEnd, saves normally again.
            Assert.Equal("Hall", PlayerPrefs.GetString("Player0_SceneToLoad"));
        }
    }
}
