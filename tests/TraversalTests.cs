/*
 * Each test builds a small level inside an EnterLevel callback by placing trigger components with
 * Zone or Part, then drives play with Tilt and Click and moves time on with Host.Step or
 * Host.Advance. Assertions read shared static state (Player, Inventory, MyCamera, PlayerPrefs) at
 * each stage, especially Player.inputDisabled, which must be set while a move runs and cleared
 * afterwards. DoorTests checks that a door's opened state survives leaving through an Exit and
 * coming back. TraversalTests checks ladders, stairs, crawling, climbing, the wall crack and a
 * window.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Doors: a locked one and its key, the secret door, and both kept open across a visit elsewhere.</summary>
    public class DoorTests : PlayTestBase
    {

        [Fact]
        public void ALockedDoorRefusesWithoutItsKeyOpensWithItAndIsStillOpenOnReturn()
        {
            // Declared outside the callback so the assertions can reach the component built inside
            // it; it is looked up again after the return trip because reloading builds new
            // objects.
            TriggerDoor door = null;
            EnterLevel(() =>
            {
                door = Zone<TriggerDoor>("Door", 1.5f, 1);
                door.doorSprite = door.gameObject.AddComponent<tk2dSprite>();
                // The test later expects this sprite name to become "A_open" once the door opens.
                door.doorSprite.SetSprite("A_closed");
                // The blocker's active flag is how the test tells open from shut: it is active
                // while the door is locked and inactive once the door has opened.
                door.references = new[] { new GameObject("DoorBlocker") };
                door.references[0].AddComponent<BoxCollider>();
                door.needItemToActivate = true;
                door.itemUsedToActivate = "CRYPTKEY";
                door.itemMsgWhenNoItem = "It is locked.";
                // This UID names the save key "pl_0_obj50" that is checked after leaving the
                // level.
                door.gameObject.AddComponent<SaveThisObject>().myUID = "50";
                door.gameObject.AddComponent<TriggerDoor_save>();
                Exit("CryptDoor", 3.5f, 1, "Crypt", 2);
            });
            // Crypt is a bare scene whose only exit leads back to Room, so the test can return and
            // check that the door is still open.
            Host.RegisterLevel("Crypt", () => { GameScene.Build(); Exit("CryptStairs", 0, 2, "Room", 1); });
            Tilt(0.5f, 0, 0.8f);
            Click("AButton");
            Host.Step(2);
            Assert.Equal("It is locked.", ShortMessage);
            Assert.True(door.references[0].activeSelf);

            // The key is added directly to the inventory, and time is advanced before the second
            // press.
            Inventory.addInvItem("CRYPTKEY");
            Host.Advance(0.6f);
            Click("AButton");
            Host.Step(2);
            Assert.Equal("A_open", door.doorSprite.spriteName);
            Assert.False(door.references[0].activeSelf);
            // Opening the door uses up the key, so the inventory no longer holds CRYPTKEY.
            Assert.False(Inventory.getInvItem("CRYPTKEY", true));

            Tilt(0.5f, 0, 1.5f);
            Click("AButton");
            // Six seconds gives the scene change time to finish before the loaded level is
            // checked.
            Host.Advance(6);
            Assert.Equal("Crypt", Application.loadedLevelName);
            Assert.Equal("open", PlayerPrefs.GetString("pl_0_obj50"));
            Click("AButton");
            Host.Advance(6);
            Assert.Equal("Room", Application.loadedLevelName);
            // The earlier reference points at the object from before the reload, so the door is
            // found again in the rebuilt level.
            door = Find("Door").GetComponent<TriggerDoor>();
            Assert.Equal("A_open", door.doorSprite.spriteName);
            Assert.False(door.references[0].activeSelf);
            // After reloading, the test expects the opened door to be inactive, so it no longer
            // responds to presses.
            Assert.False(door.isActive);
        }

        /// <summary>
        /// Gives each object a Renderer, so the tests can check whether it is still drawn through
        /// Renderer.enabled.
        /// </summary>
        static GameObject Shown(string name)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<Renderer>();
            return go;
        }

        [Fact]
        public void ASecretDoorOpenedByTheTelescopeDrawsTheCameraOpensItsPassageAndIsOpenOnReturn()
        {
            telescope_success success = null;
            EnterLevel(() =>
            {
                // The telescope whose puzzle opens the door, which turns it off for good.
                TriggerTelescope telescope = Zone<TriggerTelescope>("Telescope", -2, 1);
                telescope.background = Shown("Sky");
                telescope.highlight = Shown("Highlight");
                telescope.starsBackground = Shown("Constellations");
                telescope.stars = Shown("Stars");
                telescope.cloudsParticles = Shown("Clouds");
                telescope.rainParticles = Shown("Drizzle");
                // The lever and star arrays are filled together in the loop below, so index i of
                // each array belongs to the same pair.
                telescope.btnArray = new GameObject[5];
                telescope.solutions = new GameObject[5];
                for (int i = 0; i < 5; i++) { telescope.btnArray[i] = Shown("Lever" + i); telescope.solutions[i] = Shown("Star" + i); }
                GameObject door = Shown("SecretDoor");
                // The clip event calls doorOpened; the test relies on that call to hide the door
                // and give input back.
                door.AddComponent<Animation>()["secret_door_open"].clip.AddEvent(new AnimationEvent { functionName = "doorOpened", time = 1 });
                door.AddComponent<AudioSource>();
                door.AddComponent<tk2dClippedSprite>();
                secret_door_open opener = door.AddComponent<secret_door_open>();
                opener.cameraFocus = door;
                opener.telescopeLink = telescope;
                opener.changeSceneLink = Exit("SecretPassage", 1, 1, "Room", 1);
                // The passage exit starts inactive and is expected to be active only after the
                // door has opened.
                opener.changeSceneLink.isActive = false;
                door.AddComponent<SaveThisObject>().myUID = "51";
                door.AddComponent<secret_door_save>();
                success = telescope.gameObject.AddComponent<telescope_success>();
                success.doorStartOpenScript = opener;
                telescope.actionCorrect = success;
            });
            Tilt(0.5f, 0, 0.6f);
            // Elena stands by the passage exit, which is still inactive, so no prompt shows here;
            // the same spot shows "Go through" once the door is open.
            Assert.Equal("", Prompt);

            success.perform();    // the telescope's right answer
            Host.Advance(3.1f);
            // While the door opens, the camera follows the door and the player's input is held.
            Assert.Same(Find("SecretDoor"), MyCamera.objectToFollow);
            Assert.True(Player.inputDisabled);
            Host.Advance(4.5f);    // the opening clip's last frame sends doorOpened
            Assert.False(Find("SecretDoor").GetComponent<Renderer>().enabled);
            Assert.False(Player.inputDisabled);
            Assert.Equal("[FFCC00][O][-] Go through", Prompt);

            Click("AButton");
            Host.Advance(6);
            // The saved value for this door is "opened", written under the key built from UID 51.
            Assert.Equal("opened", PlayerPrefs.GetString("pl_0_obj51"));
            Assert.False(Find("SecretDoor").GetComponent<Renderer>().enabled);
            Assert.True(Find("SecretPassage").GetComponent<TriggerChangeScene>().isActive);
            Assert.False(Find("Telescope").GetComponent<TriggerTelescope>().isActive);
        }
    }

    /// <summary>Ladders, stairs, a crawl space, a dresser, a closet, a window and a wall crack: Elena is held while she goes and free at the end.</summary>
    public class TraversalTests : PlayTestBase
    {
        /// <summary>
        /// Reads Elena's live height from the human form, so each use sees the position at that
        /// moment.
        /// </summary>
        static float ElenaY { get { return Player.humanFormObject.transform.position.y; } }
        /// <summary>
        /// Gives the name of the clip the active animator is playing, which the tests use to tell
        /// which move is running.
        /// </summary>
        static string Clip { get { return Player.activeAniSpriteAnimator.CurrentClip.name; } }

        /// <summary>A trigger object placed and sized as the scene holds it, under its parent (or none).</summary>
        static T Part<T>(string name, Transform parent, float x, float y, float width, float height) where T : TriggerBasic
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.position = new Vector3(x, y, 0);
            // The object's scale sets the trigger's size, so width and height give its extent in
            // the scene.
            go.transform.localScale = new Vector3(width, height, 1);
            go.AddComponent<AudioSource>();
            return go.AddComponent<T>();
        }

        [Fact]
        public void ALadderIsLoweredThenClimbedUpAndDownWithInputHeldAPauseAndControlBackAtEachEnd()
        {
            TriggerCloset closet = null;
            EnterLevel(() =>
            {
                Transform ladder = new GameObject("Ladder").transform;
                ladder.position = new Vector3(2, 0.85f, 0);
                // The handle and both ends are children of Ladder; the test later expects lowering
                // to bring Ladder itself from 0.85 down to height 0.
                Part<TriggerLadder>("LadderHandle", ladder, 2, 0.85f, 1, 2);
                TriggerLadderClimb bottom = Part<TriggerLadderClimb>("LadderBottom", ladder, 2, 0.85f, 1, 1);
                TriggerLadderClimb top = Part<TriggerLadderClimb>("LadderTop", ladder, 2, 3.85f, 1, 1);
                // Both ends are given references to each other, so either end can reach the other.
                foreach (TriggerLadderClimb end in new[] { bottom, top })
                {
                    end.ladderBottTrigg = bottom;
                    end.ladderTopTrigg = top;
                    end.ladderTriggers = new GameObject[0];
                    end.ladderSounds = new[] { Resources.Load<AudioClip>("Sounds/Rung") };
                    end.audioSource1 = end.gameObject.AddComponent<AudioSource>();
                    end.audioSource2 = end.gameObject.AddComponent<AudioSource>();
                    end.climbOntoLadder = end.audioSource1;
                    // Only the human form reacts to the ladder, which the ghost check at the end
                    // of the test relies on.
                    end.triggerCollider = TriggerBasic.triggerReactsWith.human;
                }
                bottom.ladderBottom = true;
                closet = Zone<TriggerCloset>("Closet", 3.5f, 1);
                closet.closetSpriteObj = new GameObject("ClosetSprite");
                tk2dAnimatedSprite sprite = closet.closetSpriteObj.AddComponent<tk2dAnimatedSprite>();
                sprite.Clip = new tk2dSpriteAnimationClip { frames = new[] { new tk2dSpriteAnimationFrame { spriteName = "closet_shut" }, new tk2dSpriteAnimationFrame { spriteName = "closet_open" } } };
            });

            Tilt(0.5f, 0, 1.2f);
            // Walking to the handle shows the lower-ladder prompt for the O button.
            Assert.Equal(ScreenMessages.getFormatedMessageWithColors("TRIGGER_LADDER_LOWER", "O"), Prompt);
            Click("AButton");
            Host.Step();
            Assert.True(Player.inputDisabled);
            Host.Advance(1.1f);
            // Once lowering ends, the ladder stands at height 0 and input is given back.
            Assert.Equal(0, Find("Ladder").transform.position.y, 3);
            Assert.False(Player.inputDisabled);

            Tilt(0, 1, 1);
            // Pressing up lines Elena up with the ladder's x of 2 and starts the Ladder clip, with
            // input held.
            Assert.Equal(2, ElenaX);
            Assert.InRange(ElenaY, 0.9f, 1.1f);
            Assert.Equal("Ladder", Clip);
            Assert.True(Player.inputDisabled);
            Click("BButton");
            Host.Step();
            Assert.Equal("Pause", LevelLoader.Current.ActiveScene.name);
            float paused = ElenaY;
            Tilt(0, 1, 0.5f);
            // While the pause scene is active, tilting does not move Elena, so her height stays
            // the same.
            Assert.Equal(paused, ElenaY);
            Click("BackButton");
            Tilt(0, 1, 2);
            Host.Advance(0.6f);
            Assert.Equal(3 - 0.011068f, ElenaY, 3);
            // After resuming, the climb finishes near the top and control comes back.
            Assert.False(Player.inputDisabled);

            Tilt(0, -1, 0.3f);
            // Pressing down at the top starts the Ladder_off_back clip and holds input; the
            // descent ends at height 0 with control back.
            Assert.Equal("Ladder_off_back", Clip);
            Assert.True(Player.inputDisabled);
            Tilt(0, -1, 3);
            Assert.Equal(0, ElenaY);
            Assert.False(Player.inputDisabled);

            Tilt(0.5f, 0, 1);
            Click("AButton");
            Host.Step();
            // Pressing A at the closet switches its sprite from the closet_shut frame to
            // closet_open.
            Assert.Equal("closet_open", closet.closetSpriteObj.GetComponent<tk2dSprite>().spriteName);

            // The ladder is the human's: the ghost pressing up at it flies, and the body stays where it is.
            float body = ElenaX;
            Host.Advance(0.6f);
            Click("XButton");
            Host.Step();
            Tilt(-0.5f, 0, 1);
            Tilt(0, 1, 0.4f);
            Assert.True(Player.ghostFormObject.transform.position.y > 0.5f);
            Assert.Equal(body, ElenaX);
            Assert.Equal(0, ElenaY);
            // The human body is not moved by the ghost's flight, and input stays free because no
            // ladder move starts.
            Assert.False(Player.inputDisabled);
        }

        /// <summary>
        /// Counts calls to perform, so the stairs test can check that the top-of-stairs action runs
        /// exactly once.
        /// </summary>
        class Count : WW_Game_Action
        {
            public int count;
            public override void perform() { count++; }
        }

        [Fact]
        public void ElenaCrawlsThroughALowSpaceClimbsTheStairsAndADresserAndHasControlBackAfterEach()
        {
            Count atTop = null;
            EnterLevel(() =>
            {
                // The test expects floorSoundType 2 after Elena walks past this edge.
                Zone<TriggerFloorSound>("FloorEdge", 1, 0.4f).groundRight = TriggerFloorSound.groundType.Grass;
                TriggerCrawl crawl = Zone<TriggerCrawl>("CrawlSpace", 3, 2);
                crawl.intoCrawlPosition = crawl.outoffCrawlPosition = crawl.audio;
                TriggerStairs bottom = Part<TriggerStairs>("StairsBottom", null, 5.5f, 0, 0.6f, 1);
                // The stairs run from (5.5, 0) up to (7.4, 1.5) with the top on the right; the
                // test expects Elena to end at height 1.5.
                TriggerStairs top = Part<TriggerStairs>("StairsTop", null, 7.4f, 1.5f, 0.6f, 1);
                foreach (TriggerStairs end in new[] { bottom, top })
                {
                    end.stairsBottTrigg = bottom;
                    end.stairsTopTrigg = top;
                    end.topOfStairsRight = true;
                    end.stairsTriggers = new GameObject[0];
                }
                bottom.stairsBottom = true;
                atTop = top.gameObject.AddComponent<Count>();
                // The action is attached to the top object but set on the bottom end, and the test
                // expects it to run once at the top.
                bottom.onReleaseAtTop = atTop;
                Transform dresser = new GameObject("Dresser").transform;
                dresser.gameObject.AddComponent<Rigidbody>();
                TriggerClimbUp climb = Part<TriggerClimbUp>("DresserClimb", dresser, 8.6f, 1.5f, 1, 1);
                climb.references = new[] { new GameObject("DresserLeft"), new GameObject("DresserRight"), new GameObject("DresserTop") };
                foreach (GameObject side in climb.references) side.AddComponent<BoxCollider>().isTrigger = true;
                // The dresser's top piece sits at height 2.3, the height the test expects Elena to
                // reach after climbing.
                climb.references[2].transform.position = new Vector3(8.6f, 2.3f, 0);
            });
            BoxCollider body = Player.humanFormObject.GetComponent<BoxCollider>();
            // The standing collider size is saved so the test can check it is restored after
            // crawling.
            Vector3 standing = body.size;

            Tilt(0.5f, 0, 1.3f);
            Assert.Equal(2, Player.floorSoundType);
            Tilt(0.5f, 0, 0.2f);
            Assert.Equal("CrouchDown", Clip);
            Assert.True(Player.inputDisabled);
            // Crouching starts the CrouchDown clip, holds input and lowers the collider's height
            // to 0.34.
            Assert.Equal(0.34f, body.size.y);
            Host.Advance(0.6f);
            float x = ElenaX;
            Tilt(0.5f, 0, 1);
            // While crawling, Elena covers only 0.5 to 0.7 units in a second of tilting.
            Assert.InRange(ElenaX - x, 0.5f, 0.7f);
            Tilt(0.5f, 0, 2.5f);
            Host.Advance(0.6f);
            Assert.Equal(Player.FORM_HUMAN, Player.activeForm);
            // Leaving the crawl space restores the human form, the saved collider size and walking
            // speed, and gives control back.
            Assert.Equal(standing, body.size);
            Assert.Equal(Player.speed_walk, Player.speed);
            Assert.False(Player.inputDisabled);

            Tilt(0.5f, 0, 1);
            Tilt(0, 1, 1);
            Assert.Equal("Stairclimb_up", Clip);
            Assert.True(Player.inputDisabled);
            Assert.InRange(ElenaY, 0.5f, 0.7f);
            Click("BButton");
            Host.Step();
            // Pausing partway up the stairs opens the Pause scene; after going back, the climb
            // carries on to the top.
            Assert.Equal("Pause", LevelLoader.Current.ActiveScene.name);
            Host.Advance(0.3f);
            Click("BackButton");
            Tilt(0, 1, 2);
            Assert.Equal(1.5f, ElenaY);
            Assert.Equal(1, atTop.count);
            Assert.False(Player.inputDisabled);

            Tilt(0.5f, 0, 0.8f);
            Tilt(0, 1, 0.2f);
            // Pressing up at the dresser starts the ClimbUp clip, holds input, and ends with Elena
            // on top at height 2.3.
            Assert.Equal("ClimbUp", Clip);
            Assert.True(Player.inputDisabled);
            Host.Advance(0.6f);
            Assert.Equal(2.3f, ElenaY);
            Assert.False(Player.inputDisabled);
        }

        [Fact]
        public void OnlyTheGhostSqueezesThroughAWallCrackAsAWhispAndIsAGhostAgainBeyondIt()
        {
            EnterLevel(() =>
            {
                TriggerWallCrack crack = Zone<TriggerWallCrack>("WallCrack", 2, 1);
                crack.wallCrackFX = new GameObject("CrackGlow");
                crack.toWhispSnd = crack.toGhostSnd = crack.audio;
                // Only the ghost form reacts to the crack.
                crack.triggerCollider = TriggerBasic.triggerReactsWith.ghost;
            });
            CapsuleCollider ghostBody = Player.ghostFormObject.GetComponent<CapsuleCollider>();

            Tilt(0.5f, 0, 2);    // the crack is the ghost's: the human walks past it
            Assert.Equal(Player.FORM_HUMAN, Player.activeForm);
            Assert.True(ElenaX > 2.5f);

            Click("XButton");
            Host.Step();
            Tilt(-1, 0, 0.5f);
            // Moving the ghost left into the crack turns it into a whisp, plays "towhisp" and
            // holds input.
            Assert.Equal(Player.FORM_WHISP, Player.activeForm);
            Assert.Equal("towhisp", Clip);
            Assert.True(Player.inputDisabled);
            Host.Advance(0.6f);
            // While it is a whisp, the ghost's capsule radius shrinks to 0.06, and it moves only
            // about half a unit per second of tilt.
            Assert.Equal(0.06f, ghostBody.radius);
            float x = Player.ghostFormObject.transform.position.x;
            Tilt(-1, 0, 1);
            Assert.InRange(x - Player.ghostFormObject.transform.position.x, 0.4f, 0.6f);
            Tilt(-1, 0, 1.5f);
            Host.Advance(0.6f);
            Assert.Equal(Player.FORM_GHOST, Player.activeForm);
            // Past the crack, the ghost form returns with its original capsule radius and control
            // back, and it keeps moving left.
            Assert.Equal(WindowEntrenchedSpace.origCapsColliderRadius, ghostBody.radius);
            Assert.False(Player.inputDisabled);
            Tilt(-1, 0, 0.4f);
            Assert.True(Player.ghostFormObject.transform.position.x < 0.5f);
        }

        [Fact]
        public void AWindowClosedAtAPressIsStillClosedWhenElenaComesBack()
        {
            EnterLevel(() =>
            {
                TriggerWindow window = Zone<TriggerWindow>("Window", 1, 1);
                window.windowOpenSpriteObj = new GameObject("WindowOpen");
                window.windowClosedSpriteObj = new GameObject("WindowClosed");
                window.windowBackgroundSpriteObj = new GameObject("WindowView");
                // UID 60 is the save key for this window's closed state.
                window.gameObject.AddComponent<SaveThisObject>().myUID = "60";
                window.gameObject.AddComponent<TriggerWIndow_save>();
                // This exit leads back to Room, so pressing it reloads the same level.
                Exit("Door", 3, 1, "Room", 1);
            });
            Assert.NotNull(Find("WindowOpen"));
            Tilt(0.5f, 0, 0.7f);
            Click("AButton");
            Host.Step();
            // Pressing A at the window removes the open-window object and leaves the closed one.
            Assert.Null(Find("WindowOpen"));
            Assert.NotNull(Find("WindowClosed"));

            Tilt(0.5f, 0, 1.3f);
            Click("AButton");
            Host.Advance(6);
            Assert.Equal("Room", Application.loadedLevelName);
            // After the reload, Elena appears at the exit's x of 3, and the window is still
            // closed.
            Assert.Equal(3, ElenaX);
            Assert.Null(Find("WindowOpen"));
            Assert.NotNull(Find("WindowClosed"));
        }
    }
}
