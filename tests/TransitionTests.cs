/*
 * Checks the two menu paths into play by booting the menus, clicking buttons and advancing
 * simulated time with Host.Advance. Loading a saved profile passes through TransitionScene, which
 * shows "Loading...", and then opens the stored scene. Starting a new game plays the intro movie
 * in StartVideo, then shows the Chapter1 title in TransitionScene, then opens Catacombs_1.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TransitionTests : MenuTestBase
    {
        [Fact]
        public void LoadShowsTheLoadingTextThenLoadsTheSavedScene()
        {
            Boot();
            GameData.Current.CreateNewProfile();
            // The test sets this key before clicking so that, after loading, it can expect
            // Mansion_2 rather than another scene.
            PlayerPrefs.SetString("Player0_SceneToLoad", "Mansion_2");
            Click("LoadGameButton");
            Click("Title");
            Click("LoadButton");
            Assert.Equal("TransitionScene", Application.loadedLevelName);
            Assert.Equal("Loading...", GameObject.Find("SavingText").GetComponent<tk2dTextMesh>().text);

            Host.Advance(0.5f);
            Assert.Equal("Mansion_2", Application.loadedLevelName);
            Assert.Null(NewGameEventHandler.leaveForEvsatix_sceneName);
        }

        [Fact]
        public void NewGamePlaysTheStartVideoThenShowsChapterOneBeforeTheFirstScene()
        {
            Boot();
            Click("NewGameButton");
            Click("StartButton");
            Assert.Equal("StartVideo", Application.loadedLevelName);
            Host.Advance(0.4f);
            Assert.Equal(new[] { "ouya/intro.mp4" }, Host.PlayedMovies);
            Assert.Equal("TransitionScene", Application.loadedLevelName);
            Assert.Equal("Chapter1", GameObject.Find("ChapterTitle").GetComponent<Renderer>().sharedMaterial.name);

            // The test expects the chapter title to be held for more than three but no more than
            // five seconds of simulated time before Catacombs_1 loads.
            Host.Advance(3);
            Assert.Equal("TransitionScene", Application.loadedLevelName);
            Host.Advance(2);
            Assert.Equal("Catacombs_1", Application.loadedLevelName);
        }
    }
}
