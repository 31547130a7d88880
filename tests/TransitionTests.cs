using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TransitionTests : MenuTestBase
    {
        /// <summary>The transition scene's objects: the game camera with its saving text, the localizer, the chapter title.</summary>
        static void RegisterTransitionScene()
        {
            Host.RegisterLevel("TransitionScene", () =>
            {
                new GameObject("GameLocalizer").AddComponent<GameLocalizer>();
                GameObject camera = new GameObject("_GameCamera");
                camera.AddComponent<Camera>();
                camera.AddComponent<CC_BrightnessContrastGamma>();
                camera.AddComponent<Bloom>();
                GameObject text = new GameObject("SavingText");
                text.AddComponent<tk2dTextMesh>();
                GameObject darkener = new GameObject("ScreenDarkener");
                darkener.AddComponent<Renderer>();
                MyCamera myCamera = camera.AddComponent<MyCamera>();
                myCamera.savingText = myCamera.savingMessageLink = text;
                myCamera.screenDarkener = darkener;
                GameObject title = new GameObject("ChapterTitle");
                title.AddComponent<Renderer>();
                WW_TransitionScene transition = title.AddComponent<WW_TransitionScene>();
                transition_scare scare = title.AddComponent<transition_scare>();
                scare.continueTransition = transition;
                scare.chapterTitle = new[] { new Material { name = "Chapter1" } };
            });
        }

        [Fact]
        public void LoadShowsTheLoadingTextThenLoadsTheSavedScene()
        {
            Boot();
            RegisterTransitionScene();
            GameData.Current.CreateNewProfile();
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
            RegisterTransitionScene();
            Host.RegisterLevel("StartVideo", () =>
            {
                play_video video = new GameObject("Video").AddComponent<play_video>();
                video.movieFileName = "intro";
                video.nextScene = "Catacombs_1";
            });
            Click("NewGameButton");
            Click("StartButton");
            Assert.Equal("StartVideo", Application.loadedLevelName);
            Host.Advance(0.4f);
            Assert.Equal(new[] { "ouya/intro.mp4" }, Host.PlayedMovies);
            Assert.Equal("TransitionScene", Application.loadedLevelName);
            Assert.Equal("Chapter1", GameObject.Find("ChapterTitle").GetComponent<Renderer>().sharedMaterial.name);

            Host.Advance(3);
            Assert.Equal("TransitionScene", Application.loadedLevelName);
            Host.Advance(2);
            Assert.Equal("Catacombs_1", Application.loadedLevelName);
        }
    }
}
