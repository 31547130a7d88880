/*
 * Plays game levels built by GameScene.Build, with extra objects from each test: walking, running,
 * switching between human and ghost form, pausing, dying, touch gestures and pad input, the
 * camera, and trigger zones. PlayTestBase resets the player, controller and camera statics that
 * the menu base does not reach, and enters a level through the menu's LevelLoader. It drives the
 * on-screen stick with Tilt, which holds a tilt for a set time and then lets go. Positions are
 * read from the human form's x.
 */
using System;
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A game level from the start's builder, with the scene's own objects on top.</summary>
    public abstract class PlayTestBase : MenuTestBase
    {
        /// <summary>
        /// These statics outlive a level and a test, so each test starts with form switching
        /// allowed, no fear or forced run, and no camera shake.
        /// </summary>
        protected PlayTestBase()
        {
            Player.canSwitchForm = true;
            Player.isScared = Player.isForcedToRunNow = false;
            Player.nextTriggTime = 0;
            Player.floorSoundType = 0;
            VirtualController.current_button = "";
            MyCamera.shakeDuration = MyCamera.shakeOffset = 0;
        }

        protected void EnterLevel(Action scene)
        {
            Boot();
            // Each time the level loads, its builder runs the shared scene first and then the
            // test's objects on top.
            Host.RegisterLevel("Room", () => { GameScene.Build(); scene(); });
            LevelLoader.Current.OpenGame("Room");
            Host.Step(2);
        }

        /// <summary>
        /// Found afresh on each call, since each load builds a new on-screen stick.
        /// </summary>
        protected static CNAbstractController Stick { get { return UnityEngine.Object.FindObjectOfType<CNAbstractController>(); } }

        protected static void Tilt(float x, float y, float seconds)
        {
            Stick.horizontal = x;
            Stick.vertical = y;
            Host.Advance(seconds);
            // The stick is released after the time, and two frames let the release reach the
            // player, so she has stopped before the caller reads her position.
            Stick.horizontal = Stick.vertical = 0;
            Host.Step(2);
        }

        /// <summary>
        /// The zone is centred at x on the floor line, width units wide and 2 tall, with an audio
        /// source added beside the trigger.
        /// </summary>
        protected static T Zone<T>(string name, float x, float width) where T : TriggerBasic
        {
            GameObject go = new GameObject(name);
            go.transform.position = new Vector3(x, 0, 0);
            go.transform.localScale = new Vector3(width, 2, 1);
            go.AddComponent<AudioSource>();
            return go.AddComponent<T>();
        }

        /// <summary>Presses the on-screen O button; the press reaches the game in the next frames.</summary>
        protected static void PressO()
        {
            Click("AButton");
            Host.Step(2);
        }

        /// <summary>A scene exit: its door id here, the level it leads to and the door she arrives at there.</summary>
        protected static TriggerChangeScene Exit(string name, float x, int door, string target, int targetDoor)
        {
            TriggerChangeScene exit = Zone<TriggerChangeScene>(name, x, 1);
            exit.myDoorId = door;
            exit.sceneToLoad = target;
            exit.doorIdInNextScene = targetDoor;
            return exit;
        }

        protected static string Prompt { get { return Find("HUD/Instructions").GetComponent<UILabel>().text; } }
        protected static string ShortMessage { get { return Find("HUD/ShortMessage").GetComponent<UILabel>().text; } }
        /// <summary>
        /// The human form's x; the ghost form moves separately.
        /// </summary>
        protected static float ElenaX { get { return Player.humanFormObject.transform.position.x; } }
    }

    public class PlayerTests : PlayTestBase
    {
        [Fact]
        public void NewGameReachesALevelWhereElenaWalksRunsChangesFormAndPauses()
        {
            // New Game, then Start; six seconds cover the start video and load the first level.
            Boot();
            Click("NewGameButton");
            Click("StartButton");
            Host.Advance(6);
            Assert.Equal("Catacombs_1", Application.loadedLevelName);
            Assert.Equal(Player.FORM_HUMAN, Player.activeForm);
            Assert.Equal("Idle", Player.activeAniSpriteAnimator.CurrentClip.name);

            // Half tilt for a second walks about 1.5 units, to between 1.3 and 1.7, with
            // stone-step sounds; after release she is idle.
            Tilt(0.5f, 0, 1);
            float walked = ElenaX;
            Assert.InRange(walked, 1.3f, 1.7f);
            Assert.StartsWith("StepStone", Player.floorAudio1Src.clip.name);
            Assert.Equal("Idle", Player.activeAniSpriteAnimator.CurrentClip.name);
            // Full tilt for a second covers more than 1.8 times the walk, that is 2 × walked ×
            // 0.9, so she runs.
            Tilt(1, 0, 1);
            Assert.True(ElenaX - walked > 2 * walked * 0.9f);

            // X switches to ghost form: the camera follows the ghost and the button shows the
            // spectral sprite.
            Click("XButton");
            Host.Step();
            Assert.Equal(Player.FORM_GHOST, Player.activeForm);
            Assert.Same(Player.ghostFormObject, MyCamera.objectToFollow);
            Assert.Equal("HUD_SpectralButton_SpectralForm_Default", Find("XButton").GetComponent<UIButton>().normalSprite);
            // The ghost rises above y 1 while the human body stays on the floor at 0.
            Tilt(0, 1, 0.5f);
            Assert.True(Player.ghostFormObject.transform.position.y > 1);
            Assert.Equal(0, Player.humanFormObject.transform.position.y);

            // After 0.6 s, X switches back; a second later the ghost is hidden, the camera is back
            // on the body and input is enabled.
            Host.Advance(0.6f);
            Click("XButton");
            Host.Advance(1);
            Assert.Equal(Player.FORM_HUMAN, Player.activeForm);
            Assert.False(Player.ghostFormObject.activeSelf);
            Assert.Same(Player.humanFormObject, MyCamera.objectToFollow);
            Assert.False(Player.inputDisabled);
            Assert.Equal("HUD_SpectralButton_HumanForm_Default", Find("XButton").GetComponent<UIButton>().normalSprite);

            // With the stick still held, B opens the pause screen, and her x does not change over
            // 0.3 s.
            Stick.horizontal = 0.5f;
            Host.Step();
            Click("BButton");
            Host.Step();
            Assert.Equal("Pause", LevelLoader.Current.ActiveScene.name);
            float paused = ElenaX;
            Host.Advance(0.3f);
            Assert.Equal(paused, ElenaX);
            Stick.horizontal = 0;
            Click("BackButton");
            Assert.False(SavedSettings.IsGamePaused);
            // After resuming, half tilt left for half a second moves her back, so she ends short
            // of 3 × walked.
            Tilt(-0.5f, 0, 0.5f);
            Assert.True(ElenaX < walked * 3);
        }

        [Fact]
        public void ANoGhostFormZoneRefusesTheChangeWithItsMessage()
        {
            // A 2-unit no-ghost zone at x 0, where she starts; X is refused and the zone's message
            // is shown.
            EnterLevel(() => Zone<TriggerNoGhostForm>("NoGhost", 0, 2).triggerMessage = "Not here.");
            Click("XButton");
            Host.Step();
            Assert.Equal(Player.FORM_HUMAN, Player.activeForm);
            Assert.Equal("Not here.", ShortMessage);

            // A full tilt of 1.5 s takes her out of the zone, and after 0.6 s X works.
            Tilt(1, 0, 1.5f);
            Host.Advance(0.6f);
            Click("XButton");
            Host.Step();
            Assert.Equal(Player.FORM_GHOST, Player.activeForm);
        }

        [Fact]
        public void AControllerWalksRunsWithItsButtonAndChangesForm()
        {
            EnterLevel(() => { });
            Host.AttachController("Pad");
            // The d-pad walks her to 1.3–1.7 in a second; holding RightBumper as well takes her to
            // 4.2–4.8 the next second, about twice as far.
            Host.SetControl(InControl.InputControlType.DPadRight, 1);
            Host.Advance(1);
            Assert.InRange(ElenaX, 1.3f, 1.7f);
            Host.SetControl(InControl.InputControlType.RightBumper, 1);
            Host.Advance(1);
            Assert.InRange(ElenaX, 4.2f, 4.8f);
            Host.SetControl(InControl.InputControlType.DPadRight, 0);
            Host.SetControl(InControl.InputControlType.RightBumper, 0);
            // Action3 changes form.
            Pad(InControl.InputControlType.Action3);
            Host.Step();
            Assert.Equal(Player.FORM_GHOST, Player.activeForm);
        }

        [Fact]
        public void DyingFadesTheMusicAndReloadsTheLevelWithTheMusicBack()
        {
            EnterLevel(() => { });
            Tilt(1, 0, 0.5f);
            AudioSource stem = GameObject.FindWithTag("MusicManager").GetComponent<AudioSource>();
            Host.Advance(2);
            Assert.True(stem.isPlaying);
            // die() is a static coroutine, started here on the human form's Player.
            Player.humanFormObject.GetComponent<Player>().StartCoroutine(Player.die());
            Host.Step();
            Assert.Equal("Death", Player.activeAniSpriteAnimator.CurrentClip.name);
            Assert.True(Player.inputDisabled);
            // After dieTime plus 0.1 s the level Room has reloaded: she is back at x 0 and alive,
            // the music plays, and she can walk again.
            Host.Advance(Player.dieTime + 0.1f);
            Assert.Equal("Room", Application.loadedLevelName);
            Assert.Equal(0, ElenaX);
            Assert.False(Player.isDead);
            Assert.True(stem.isPlaying);
            Tilt(1, 0, 0.5f);
            Assert.True(ElenaX > 0);
        }
    }

    public class GestureAndMogaTests : PlayTestBase
    {
        [Fact]
        public void TouchesBecomeTapAndSwipeEventsAndTheMogaPadActsAsTheOnScreenController()
        {
            EnterLevel(() => { });
            var seen = new List<string>();
            // The handlers are kept in locals so that the finally block can remove them from the
            // static events, keeping them out of later tests.
            HerhangiGestureManager.TapEventHandler tap = (finger, pos) => seen.Add("tap " + pos.x);
            HerhangiGestureManager.SwipeEventHandler swipe = (finger, start, direction, velocity) => seen.Add("swipe " + direction + " " + Math.Sign(velocity));
            HerhangiGestureManager.OnTap += tap;
            HerhangiGestureManager.OnSwipe += swipe;
            try
            {
                // A touch that begins and ends in place at x 50 is a tap.
                Host.Touch(0, new Vector2(50, 50), TouchPhase.Began);
                Host.Step();
                Host.Touch(0, new Vector2(50, 50), TouchPhase.Ended);
                Host.Step();
                // Finger 1 moves from x 300 to 100 in steps of 50 over five frames, which is a
                // left swipe with negative velocity.
                for (int i = 0; i <= 4; i++)
                {
                    Host.Touch(1, new Vector2(300 - 50 * i, 60), i == 0 ? TouchPhase.Began : i == 4 ? TouchPhase.Ended : TouchPhase.Moved);
                    Host.Step();
                }
                // One finger lifts in the frame another lands; then a swipe up, judged on the vertical axis.
                Host.Touch(2, new Vector2(10, 10), TouchPhase.Began);
                Host.Step();
                Host.Touch(2, new Vector2(10, 10), TouchPhase.Ended);
                Host.Touch(3, new Vector2(20, 20), TouchPhase.Began);
                Host.Step();
                Host.Touch(3, new Vector2(20, 20), TouchPhase.Ended);
                Host.Step();
                // With the manager set to vertical, finger 4 moves from y 0 to 200 and is read as
                // an up swipe with positive velocity.
                UnityEngine.Object.FindObjectOfType<HerhangiGestureManager>().Direction = Directions.Vertical;
                for (int i = 0; i <= 4; i++)
                {
                    Host.Touch(4, new Vector2(100, 50 * i), i == 0 ? TouchPhase.Began : i == 4 ? TouchPhase.Ended : TouchPhase.Moved);
                    Host.Step();
                }
                // The taps at 10 and 20 both count, even though finger 2 lifts in the frame that
                // finger 3 lands.
                Assert.Equal(new[] { "tap 50", "swipe Left -1", "tap 10", "tap 20", "swipe Up 1" }, seen.ToArray());
            }
            finally
            {
                HerhangiGestureManager.OnTap -= tap;
                HerhangiGestureManager.OnSwipe -= swipe;
            }

            // Joystick button 2 changes form like X, a Vertical axis of -1 moves the ghost up, and
            // button 1 opens pause.
            Key(KeyCode.Joystick1Button2);
            Host.Step(2);
            Assert.Equal(Player.FORM_GHOST, Player.activeForm);
            Host.SetAxis("Vertical", -1);
            Host.Advance(0.5f);
            Host.SetAxis("Vertical", 0);
            Assert.True(Player.ghostFormObject.transform.position.y > 1);
            Key(KeyCode.Joystick1Button1);
            Host.Step(2);
            Assert.Equal("Pause", LevelLoader.Current.ActiveScene.name);
        }
    }

    public class CameraTests : PlayTestBase
    {
        [Fact]
        public void TheCameraStartsDarkFollowsElenaInsideTheWallsShakesAndAppliesBrightness()
        {
            TriggerShakeCamera quake = null;
            // Saves brightness 0.8 before the scene's objects start, and adds a shake zone at x 4,
            // one unit wide, lasting one second.
            EnterLevel(() => { PlayerPrefs.SetFloat("Brightness", 0.8f); quake = Zone<TriggerShakeCamera>("Quake", 4, 1); quake.duration = 1; });
            MyCamera camera = MyCamera.Current;
            // The saved 0.8 shows up as 30 on the camera's brightness effect.
            Assert.Equal(30, camera.GetComponent<CC_BrightnessContrastGamma>().brightness, 3);
            // The screen starts dark, and the darkener is off after a second.
            Assert.True(camera.screenDarkener.activeSelf);
            Host.Advance(1);
            Assert.False(camera.screenDarkener.activeSelf);

            // Two seconds at full tilt carry her past x 4: the shake starts and the zone turns
            // itself off.
            Tilt(1, 0, 2);
            Assert.True(MyCamera.shakeDuration > 0);
            Assert.False(quake.isActive);
            Host.Advance(4);
            // Once she stops, the camera settles within one unit behind her x.
            Assert.InRange(camera.transform.position.x, ElenaX - 1, ElenaX);
            // Running on, the camera stops at the level's right limit while she goes more than 5
            // units past it, and further running does not move it.
            Tilt(1, 0, 6);
            Host.Advance(6);
            float right = camera.transform.position.x;
            Assert.True(ElenaX > right + 5);
            Tilt(1, 0, 2);
            Host.Advance(2);
            Assert.Equal(right, camera.transform.position.x, 3);
        }
    }

    public class TriggerZoneTests : PlayTestBase
    {
        /// <summary>
        /// Counts how many times the trigger runs it after inspection.
        /// </summary>
        internal class CountAction : WW_Game_Action
        {
            public int count;
            public override void perform() { count++; }
        }

        [Fact]
        public void APromptShowsInTheZoneOneTriggerABottonAndThePressRunsItOnce()
        {
            TriggerMessage sign = null, second = null;
            CountAction action = null;
            TriggerMessage bell = null;
            EnterLevel(() =>
            {
                bell = Zone<TriggerMessage>("Bell", 0, 2);
                // The bell at x 0 uses a circle area and catches her at the start, so its prompt
                // shows at once; deactivating it clears the prompt.
                bell.sensitivityArea = TriggerBasic.sensitivityAreaOpts.circle;
                bell.myMsg = "A bell.";
                sign = Zone<TriggerMessage>("Sign", 3, 2);
                sign.myMsg = "Press {BUTTON} to read.";
                sign.triggerMessage = "It says: keep out.";
                action = sign.gameObject.AddComponent<CountAction>();
                sign.actionAFterInspect = action;
                second = Zone<TriggerMessage>("Other", 3.5f, 2);
                second.myMsg = "The other sign.";
            });
            Assert.Equal("A bell.", Prompt);
            bell.isActive = false;
            Host.Step();
            Assert.Equal("", Prompt);
            // Half tilt for 1.5 s, about 2.25 units, brings her into both the sign at 3 and the
            // other at 3.5, yet only the sign is active.
            Tilt(0.5f, 0, 1.5f);
            // {BUTTON} is replaced by the O button's name in colour tags.
            Assert.Equal("Press [FFCC00][O][-] to read.", Prompt);
            Assert.Equal(new TriggerBasic[] { sign }, WW_ManageTriggersEvents.triggersActive);

            // A press shows the sign's trigger message and runs the action once; 0.6 s later it
            // has not run again.
            Click("AButton");
            Host.Step(3);
            Assert.Equal("It says: keep out.", ShortMessage);
            Assert.Equal(1, action.count);
            Host.Advance(0.6f);
            Assert.Equal(1, action.count);

            // Walking back left leaves both zones, so the prompt is empty and no trigger is
            // active.
            Tilt(-1, 0, 1.5f);
            Assert.Equal("", Prompt);
            Assert.Empty(WW_ManageTriggersEvents.triggersActive);
        }
    }
}
