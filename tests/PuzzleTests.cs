/*
 * Play tests for puzzle triggers: a clock, a knight statue with a weapon slot, a telescope
 * unlocked by a hatch, a wine rack and a symbol that needs a ring. Scenes are built in EnterLevel
 * callbacks or the Observatory builder. Part gives every piece a Renderer so that visibility can
 * be checked, and Chime gives an action an AudioSource whose isPlaying shows the action ran. Nudge
 * drives single cursor steps and Turn drives held rotation, with Host.Advance gaps between O
 * presses. Tests that save reload "Room" and look their objects up again by name with
 * GameObject.Find.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PuzzleTests : PlayTestBase
    {
        /// <summary>A sound the scene plays when the puzzle is answered: the puzzle's action.</summary>
        static playAudioSourceAction Chime(GameObject on, string name)
        {
            // The sound object is a named child of on, which lets a path such as "Symbol/Read"
            // find it after a reload.
            GameObject go = new GameObject(name);
            go.transform.parent = on.transform;
            playAudioSourceAction chime = go.AddComponent<playAudioSourceAction>();
            chime.audioSource = go.AddComponent<AudioSource>();
            return chime;
        }

        /// <summary>
        /// The angle is a z rotation in degrees, for example 30 for the knight's weapon. A null
        /// parent leaves the object at the scene root, as with SecretDoor.
        /// </summary>
        static GameObject Part(string name, Transform parent, float angle = 0)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.AddComponent<Renderer>();
            go.transform.eulerAngles = new Vector3(0, 0, angle);
            return go;
        }


        /// <summary>A short push of the joystick, as a puzzle's cursor takes it.</summary>
        static void Nudge(float x, float y)
        {
            // The stick is held for two frames and released before the 0.3 s wait, so a call moves
            // the cursor once and not repeatedly.
            Stick.horizontal = x;
            Stick.vertical = y;
            Host.Step(2);
            Stick.horizontal = Stick.vertical = 0;
            Host.Advance(0.3f);
        }

        /// <summary>Holds the joystick for a number of frames: a clock's hands turn by the frame.</summary>
        static void Turn(float x, int frames)
        {
            // The stick is held for frames frames and then released for two more. The turn is
            // counted in frames, so Turn(1, 30) and Turn(-1, 32) net out at 2 frames backwards.
            Stick.horizontal = x;
            Host.Step(frames);
            Stick.horizontal = 0;
            Host.Step(2);
        }

        [Fact]
        public void TheClockSetToItsHourRunsItsActionAndAWrongHourTheOther()
        {
            TriggerClock clock = null;
            EnterLevel(() =>
            {
                // The parts are face, hours, minutes and pin in that order. The asserts read index
                // 2, the minute hand, to see whether the clock view is open.
                clock = Zone<TriggerClock>("Clock", 1.5f, 2);
                // The face and its hands at twelve, the goal.
                clock.clockParts = new[] { Part("Face", clock.transform), Part("Hours", clock.transform), Part("Minutes", clock.transform), Part("Pin", clock.transform) };
                // The goal is twelve o'clock, which the parts already show before any turn.
                clock.hrsGoal = 12;
                clock.correctTimeAudio = clock.gameObject.AddComponent<AudioSource>();
                clock.clockActionCorrect = Chime(clock.gameObject, "Right");
                clock.clockActionIncorrect = Chime(clock.gameObject, "Wrong");
            });
            AudioSource right = clock.clockActionCorrect.GetComponent<AudioSource>(), wrong = clock.clockActionIncorrect.GetComponent<AudioSource>();
            Tilt(0.5f, 0, 1);
            Assert.Equal(ScreenMessages.getFormatedMessageWithColors("TRIGGER_CLOCK_USE", "O"), Prompt);
            // The first O opens the clock: the minute hand's Renderer turns on and the prompt
            // changes to the how-to text.
            PressO();
            Assert.True(clock.clockParts[2].GetComponent<Renderer>().enabled);
            Assert.Equal(ScreenMessages.getFormatedMessageWithColors("TRIGGER_CLOCK_HOWTOUSE", "O"), Prompt);

            // Half past twelve is wrong; two to twelve is near enough.
            Turn(1, 30);
            Host.Advance(0.6f);
            // O checks the time: the wrong Chime plays, the clock parts hide and input comes back.
            PressO();
            Assert.True(wrong.isPlaying);
            Assert.False(clock.clockParts[2].GetComponent<Renderer>().enabled);
            Assert.False(Player.inputDisabled);
            Host.Advance(0.6f);
            PressO();
            // Thirty frames forward and then thirty-two back leave the hands two frames short of
            // twelve. O then accepts this, playing correctTimeAudio at once and the correct action
            // within 0.8 s.
            Turn(-1, 32);
            Host.Advance(0.6f);
            PressO();
            Assert.True(clock.correctTimeAudio.isPlaying);
            Assert.False(right.isPlaying);
            Host.Advance(0.8f);
            Assert.True(right.isPlaying);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheKnightTakesItsWeaponTurnedToItsAngleItOpensTheDoorAndAllStaysOnReload()
        {
            TriggerKnightWeapon slot = null;
            TriggerKnightPuzzle puzzle = null;
            TriggerDoor door = null;
            EnterLevel(() =>
            {
                // The door starts closed and saves under UID "61", and the puzzle's correct action
                // opens it.
                door = Zone<TriggerDoor>("Door", 6, 1);
                door.doorSprite = door.gameObject.AddComponent<tk2dSprite>();
                door.doorSprite.spriteName = "A_closed";
                door.gameObject.AddComponent<SaveThisObject>().myUID = "61";
                door.gameObject.AddComponent<TriggerDoor_save>();

                // The weapon starts at 30 degrees and the goal rotation is 0. Both the puzzle and
                // the slot use O.
                puzzle = Zone<TriggerKnightPuzzle>("KnightPuzzle", 2, 2);
                puzzle.myButton = HandlePlayerInput.KEY_O;
                puzzle.weaponObj = Part("Weapon", puzzle.transform, 30);
                puzzle.rotatingGloveSnd = puzzle.gameObject.AddComponent<AudioSource>();
                puzzle.destRotation = 0;
                mansion4_knight1_use opens = puzzle.gameObject.AddComponent<mansion4_knight1_use>();
                opens.doorToOpen = door;
                puzzle.actionCorrect = opens;

                // The slot shares the puzzle's zone and draws on the puzzle's weapon object, so
                // putting the weapon in changes the same sprite the puzzle turns. It needs
                // KNIGHTWEAPON3 and saves under UID "60".
                slot = Zone<TriggerKnightWeapon>("KnightSlot", 2, 2);
                slot.myButton = HandlePlayerInput.KEY_O;
                slot.needItemToActivate = true;
                slot.itemUsedToActivate = "KNIGHTWEAPON3";
                slot.linkToKnightPuzzle = puzzle;
                slot.weaponSprite = puzzle.weaponObj.AddComponent<tk2dSprite>();
                slot.gameObject.AddComponent<SaveThisObject>().myUID = "60";
                slot.gameObject.AddComponent<TriggerKnightPuzzle_save>();
            });
            Tilt(0.5f, 0, 1.5f);
            Assert.Equal(ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTPUZZLE_NO_WEAPON_INSPECT", "O"), Prompt);
            // Without the item, O only shows the inspected text and the weapon sprite stays
            // "KNIGHTWEAPON0".
            PressO();
            Assert.Equal(GameLocalizer.GetText("TRIGGER_KNIGHTPUZZLE_NO_WEAPON_INSPECTED"), ShortMessage);
            Assert.Equal("KNIGHTWEAPON0", slot.weaponSprite.spriteName);

            // With the weapon, back at the statue: it goes into the slot and the puzzle opens.
            Inventory.addInvItem("KNIGHTWEAPON3");
            // Leaving and re-entering the zone after the item is added brings up the "yes weapon"
            // prompt.
            Tilt(-1, 0, 1);
            Tilt(1, 0, 1);
            Assert.Equal(ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTPUZZLE_YES_WEAPON", "O"), Prompt);
            Host.Advance(0.6f);
            PressO();
            Assert.Equal("KNIGHTWEAPON3", slot.weaponSprite.spriteName);
            // O uses the item: the weapon sprite becomes "KNIGHTWEAPON3" and the item leaves the
            // inventory.
            Assert.False(Inventory.getInvItem("KNIGHTWEAPON3", true));
            Assert.Equal(ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTPUZZLE_USE", "O"), Prompt);

            // Left as it is, the weapon is wrong; turned down to 0 degrees, it is right.
            Host.Advance(0.6f);
            // The first O opens the puzzle and the second checks the weapon at 30 degrees. That
            // check fails, and the door stays shut with input restored.
            PressO();
            Assert.Equal(ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTSPUZZLE_HOWTOUSE", "O"), Prompt);
            Host.Advance(0.6f);
            PressO();
            Assert.False(door.doorOpened);
            Assert.False(Player.inputDisabled);
            Host.Advance(0.6f);
            PressO();
            // The next O reopens the puzzle, and 64 frames to the right bring the weapon from 30
            // degrees to about 0. The O after that opens the door.
            Turn(1, 64);
            Host.Advance(0.6f);
            PressO();
            Assert.Equal("A_open", door.doorSprite.spriteName);

            SaveLoadObjectState.saveAllAndClean(true);
            Host.LoadLevel("Room");
            Host.Step();
            Assert.Equal("A_open", GameObject.Find("Door").GetComponent<tk2dSprite>().spriteName);
            Assert.Equal("KNIGHTWEAPON3", GameObject.Find("KnightPuzzle/Weapon").GetComponent<tk2dSprite>().spriteName);
            // eulerAngles.z lies in 0 to 360, so an angle just below zero reads as about 359. Both
            // sides within 5 degrees are accepted.
            float angle = GameObject.Find("KnightPuzzle/Weapon").transform.eulerAngles.z;
            Assert.True(angle < 5 || angle > 355, "angle " + angle);
            // After the reload the puzzle is still active and the slot is not, so the weapon
            // cannot be put in twice.
            Assert.True(GameObject.Find("KnightPuzzle").GetComponent<TriggerKnightPuzzle>().isActive);
            Assert.False(GameObject.Find("KnightSlot").GetComponent<TriggerKnightWeapon>().isActive);
            Assert.Empty(Host.Errors);
        }

        /// <summary>The observatory: a hatch that unlocks the telescope, which opens the secret door to an exit.</summary>
        static void Observatory()
        {
            // The telescope at x 3 starts inactive. Only the hatch's telescope_unlock, run after
            // the hatch opens, turns it on.
            TriggerTelescope telescope = Zone<TriggerTelescope>("Telescope", 3, 1);
            telescope.isActive = false;
            telescope.background = Part("Background", telescope.transform);
            // Five buttons start with the "telescope_mech_off" sprite, each with a hidden star
            // overlay at the same index.
            telescope.btnArray = new GameObject[5];
            telescope.solutions = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                telescope.btnArray[i] = Part("Button" + i, telescope.transform);
                telescope.btnArray[i].AddComponent<tk2dSprite>().spriteName = "telescope_mech_off";
                telescope.solutions[i] = Part("Stars" + i, telescope.transform);
                telescope.solutions[i].GetComponent<Renderer>().enabled = false;
            }
            telescope.highlight = Part("Highlight", telescope.transform);
            telescope.starsBackground = Part("Sky", telescope.transform);
            telescope.stars = new GameObject("Glow");
            telescope.cloudsParticles = new GameObject("Clouds");
            telescope.rainParticles = new GameObject("Rain");
            // All four telescope sounds use whatever AudioSource the zone object carries.
            telescope.toggleButton = telescope.successSound = telescope.cursorMove = telescope.telescopePopupSnd = telescope.GetComponent<AudioSource>();

            TriggerDoor hatch = Zone<TriggerDoor>("Hatch", 1, 1);
            hatch.actionAfterOpen = hatch.gameObject.AddComponent<telescope_unlock>();
            ((telescope_unlock)hatch.actionAfterOpen).telescopeLink = telescope;

            // The secret door at x 8 has no parent. Its clip sends doorOpened at 1 s, and the exit
            // at the same x stays inactive until then. It saves under UID "62".
            GameObject wall = Part("SecretDoor", null);
            wall.transform.position = new Vector3(8, 0, 0);
            wall.AddComponent<tk2dClippedSprite>();
            wall.AddComponent<Animation>()["secret_door_open"].clip.AddEvent(new AnimationEvent { functionName = "doorOpened", time = 1 });
            wall.AddComponent<AudioSource>();
            secret_door_open door = wall.AddComponent<secret_door_open>();
            door.cameraFocus = wall;
            door.telescopeLink = telescope;
            door.changeSceneLink = Zone<TriggerChangeScene>("SecretExit", 8, 1);
            door.changeSceneLink.myDoorId = 3;
            door.changeSceneLink.isActive = false;
            wall.AddComponent<SaveThisObject>().myUID = "62";
            wall.AddComponent<secret_door_save>();
            telescope_success success = telescope.gameObject.AddComponent<telescope_success>();
            success.doorStartOpenScript = door;
            telescope.actionCorrect = success;

            // The clouds message stands at x -10, away from the path the test walks.
            // telescope_fail shows its text when the stars are wrong.
            TriggerMessage clouds = Zone<TriggerMessage>("CloudsMessage", -10, 1);
            clouds.triggerMessage = "Only clouds.";
            telescope_fail fail = telescope.gameObject.AddComponent<telescope_fail>();
            fail.triggMsg = clouds;
            telescope.actionInorrect = fail;
        }

        [Fact]
        public void TheTelescopeUnlockedByTheHatchOpensTheSecretDoorOnItsStarsWhichStaysOpenOnReload()
        {
            EnterLevel(Observatory);
            TriggerTelescope telescope = GameObject.Find("Telescope").GetComponent<TriggerTelescope>();
            secret_door_open door = GameObject.Find("SecretDoor").GetComponent<secret_door_open>();
            // Locked until the hatch is opened.
            Tilt(1, 0, 1);
            Assert.Equal("", Prompt);
            Tilt(-0.5f, 0, 1.35f);
            PressO();
            Assert.True(telescope.isActive);

            Tilt(1, 0, 0.7f);
            Assert.Equal(ScreenMessages.getFormatedMessageWithColors("TRIGGER_TELESCOPE_USE", "O"), Prompt);
            Host.Advance(0.6f);
            // The first O opens the view with its background shown. The second O, with no button
            // changed, is the wrong answer and shows "Only clouds." without starting the door.
            PressO();
            Assert.True(telescope.background.GetComponent<Renderer>().enabled);
            Host.Advance(0.8f);
            PressO();
            Assert.Equal("Only clouds.", ShortMessage);
            Assert.False(door.animation.isPlaying);
            Assert.False(Player.inputDisabled);

            // Stars 1, 3 and 4 on.
            Host.Advance(0.6f);
            PressO();
            Host.Advance(0.6f);
            // Each Nudge moves the cursor one step along this seven-step path, and the assert
            // checks that button 3 ended up on.
            foreach (Vector2 move in new[] { new Vector2(0, -1), new Vector2(1, 0), new Vector2(0, -1), new Vector2(0, -1), new Vector2(1, 0), new Vector2(0, -1), new Vector2(1, 0) })
                Nudge(move.x, move.y);
            Assert.Equal("telescope_mech_on", telescope.btnArray[3].GetComponent<tk2dSprite>().spriteName);
            Host.Advance(0.6f);
            PressO();
            Assert.False(telescope.background.GetComponent<Renderer>().enabled);
            // After the right answer the view closes. 3.1 s later the camera follows the door
            // while its clip plays, and after the doorOpened event the camera returns to the human
            // with the exit active.
            Host.Advance(3.1f);
            Assert.Same(door.gameObject, MyCamera.objectToFollow);
            Assert.True(door.animation.isPlaying);
            // The door's clip ends with its doorOpened event.
            Host.Advance(4.5f);
            Assert.Same(Player.humanFormObject, MyCamera.objectToFollow);
            Assert.False(Player.inputDisabled);
            Assert.True(door.changeSceneLink.isActive);

            SaveLoadObjectState.saveAllAndClean(true);
            Host.LoadLevel("Room");
            Host.Step();
            // After the reload the door's Renderer is off, the exit is active and the telescope is
            // inactive.
            Assert.False(GameObject.Find("SecretDoor").GetComponent<Renderer>().enabled);
            Assert.True(GameObject.Find("SecretExit").GetComponent<TriggerChangeScene>().isActive);
            Assert.False(GameObject.Find("Telescope").GetComponent<TriggerTelescope>().isActive);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheWineRackWithItsBottlesInRunsItsActionAndOtherwiseClinks()
        {
            TriggerWinePuzzle rack = null;
            EnterLevel(() =>
            {
                rack = Zone<TriggerWinePuzzle>("WineRack", 2, 2);
                // Bottles are named "row-column" over 4 rows and 3 columns. The solution holds one
                // digit per row, read against those names.
                rack.solution = "2133";
                rack.bottlesObj = new GameObject("Bottles");
                // All bottles share one library whose three clips play once.
                var clips = new tk2dSpriteAnimation { clips = new[] { "start", "slide_in", "slide_out" }.Select(n => new tk2dSpriteAnimationClip { name = n, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once }).ToArray() };
                for (int row = 1; row <= 4; row++)
                    for (int column = 1; column <= 3; column++)
                    {
                        GameObject bottle = new GameObject(row + "-" + column);
                        bottle.transform.parent = rack.bottlesObj.transform;
                        bottle.AddComponent<tk2dSpriteAnimator>().Library = clips;
                    }
                rack.rackSprite = new GameObject("Rack");
                rack.cursor = new GameObject("Cursor");
                // The three rack sounds share the zone's AudioSource, and the bottle clips are
                // three empty slots.
                rack.noSuccessSFX = rack.newRowSFX = rack.cursorChangeSFX = rack.GetComponent<AudioSource>();
                rack.moveBottleSFX = new AudioClip[3];
                rack.bottlesActionCorrect = Chime(rack.gameObject, "Right");
            });
            AudioSource right = rack.bottlesActionCorrect.GetComponent<AudioSource>();
            Tilt(0.5f, 0, 1.5f);
            Assert.Equal(ScreenMessages.getFormatedMessageWithColors("TRIGGER_WINEPUZZLE_USE", "O"), Prompt);
            // The first O opens the rack and shows the bottles. The second O, with no bottle
            // moved, plays noSuccessSFX, skips the action and hides the rack.
            PressO();
            Assert.True(rack.bottlesObj.activeSelf);
            Host.Advance(0.6f);
            PressO();
            Assert.True(rack.noSuccessSFX.isPlaying);
            Assert.False(right.isPlaying);
            Assert.False(rack.bottlesObj.activeSelf);

            // Row 1 column 2, row 2 column 1, rows 3 and 4 column 3.
            Host.Advance(0.6f);
            PressO();
            Host.Advance(0.3f);
            // Each move waits 0.3 s and then nudges one step. The assert checks that bottle 4-1
            // last played "slide_out".
            foreach (Vector2 move in new[] { new Vector2(1, 0), new Vector2(0, 1), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(-1, 0), new Vector2(0, 1) })
            {
                Host.Advance(0.3f);
                Nudge(move.x, move.y);
            }
            Assert.Equal("slide_out", GameObject.Find("Bottles/4-1").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
            Host.Advance(0.3f);
            // O with the right bottles runs the correct action and gives input back.
            PressO();
            Assert.True(right.isPlaying);
            Assert.False(Player.inputDisabled);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheSecretSymbolIsReadOnlyWithTheRing()
        {
            TriggerSecretSymbol symbol = null;
            EnterLevel(() =>
            {
                symbol = Zone<TriggerSecretSymbol>("Symbol", 2, 2);
                symbol.glowSprite = symbol.gameObject.AddComponent<tk2dSprite>();
                symbol.myMsg = "A faint mark.";
                symbol.triggerMessage = "It reads: W.";
                symbol.onReadAction = Chime(symbol.gameObject, "Read");
            });
            // Without the ring the symbol shows no prompt, and O shows no message.
            Tilt(0.5f, 0, 1.5f);
            Assert.Equal("", Prompt);
            PressO();
            Assert.Equal("", ShortMessage);

            Inventory.addInvItem("WORTHAMRING");
            // The level is reloaded after the ring is added, and only then does the symbol give
            // its myMsg prompt. On O it reads triggerMessage and runs onReadAction.
            Host.LoadLevel("Room");
            Host.Step();
            Tilt(0.5f, 0, 1.5f);
            Assert.Equal("A faint mark.", Prompt);
            PressO();
            Assert.Equal("It reads: W.", ShortMessage);
            Assert.True(GameObject.Find("Symbol/Read").GetComponent<AudioSource>().isPlaying);
            Assert.Empty(Host.Errors);
        }
    }
}
