/*
 * Play tests that build a small level, drive the player through the base class's input helpers and
 * check possession, pushing, lighting and saving against the components' public fields. Each test
 * builds its objects inside the EnterLevel callback and keeps them in locals the lambda captures.
 * It then moves with Tilt, presses buttons, lets time pass with Host.Advance or Host.Step, and
 * asserts on prompts, messages and component state. Possessable, Lever and Crate give every item
 * the same shape: the item on top and its trigger as a child, which the tests reach again through
 * transform.parent. Tests that save call saveAllAndClean, reload "Room" and check that state kept
 * under each SaveThisObject UID came back with no errors logged.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PossessionTests : PlayTestBase
    {
        /// <summary>
        /// Keeps the last switch call as a string, so a test can tell a move made while possessed
        /// ("up") from one replayed on load ("up, forced").
        /// </summary>
        class LeverUse : TriggerSwitchUse
        {
            public string last;
            public override void SwitchUp(bool forced) { last = forced ? "up, forced" : "up"; }
            public override void SwitchDown(bool forced) { last = forced ? "down, forced" : "down"; }
        }

        /// <summary>A possessable object as a scene holds one: the object, its trigger as a child with the glow, the possess sounds.</summary>
        internal static T Possessable<T>(string name, float x) where T : TriggerPossess
        {
            // The item stands at x on the ground line. Its trigger sits at the item's origin as a
            // child, scaled to 2 in y, and the glow hangs under the trigger.
            GameObject item = new GameObject(name);
            item.transform.position = new Vector3(x, 0, 0);
            GameObject zone = new GameObject(name + "Trigger");
            zone.transform.parent = item.transform;
            zone.transform.localPosition = Vector3.zero;
            zone.transform.localScale = new Vector3(1, 2, 1);
            zone.AddComponent<AudioSource>();
            T trigger = zone.AddComponent<T>();
            trigger.glowSpriteAniGO = new GameObject("Glow");
            trigger.glowSpriteAniGO.transform.parent = zone.transform;
            trigger.glowSpriteAniGO.AddComponent<tk2dSprite>();
            // The possess and depossess sounds are on the item, not on the trigger object. The
            // first test checks soundPossess.isPlaying right after a possession.
            trigger.soundPossess = item.AddComponent<AudioSource>();
            trigger.soundDepossess = item.AddComponent<AudioSource>();
            // The {BUTTON} placeholder stays in the message. The first test expects the shown
            // prompt to read "[FFCC00][O][-] Possess" once it is filled in.
            trigger.msgGhost = "{BUTTON} Possess";
            return trigger;
        }

        static TriggerSwitch Lever(string name, float x)
        {
            // The lever's sprite sits on the trigger object and starts as "A_switch_off". Its
            // switchAction is a LeverUse on the item, which the tests cast back to read last.
            TriggerSwitch lever = Possessable<TriggerSwitch>(name, x);
            lever.sprite = lever.gameObject.AddComponent<tk2dSprite>();
            lever.sprite.SetSprite("A_switch_off");
            lever.switchAudioClips = new[] { Resources.Load<AudioClip>("Sounds/Lever") };
            lever.switchAction = lever.transform.parent.gameObject.AddComponent<LeverUse>();
            return lever;
        }

        static TriggerMovable Crate(string name, float x)
        {
            // The Rigidbody and the BoxCollider child both sit under the item, so physics moves
            // the item. That is why the tests read crate.transform.parent.position and not the
            // trigger's.
            TriggerMovable crate = Possessable<TriggerMovable>(name, x);
            GameObject item = crate.transform.parent.gameObject;
            item.AddComponent<Rigidbody>();
            GameObject body = new GameObject(name + "Body");
            body.transform.parent = item.transform;
            body.transform.localPosition = Vector3.zero;
            body.AddComponent<BoxCollider>();
            crate.draggFloorAudio = item.AddComponent<AudioSource>();
            crate.draggFloorAudio.clip = Resources.Load<AudioClip>("Sounds/Drag");
            crate.msgHuman = "A heavy crate.";
            // Makes O the human's button for this trigger. msgHuman is the prompt the first test
            // expects when the human stands at the crate.
            crate.interactBtnHuman = TriggerMessage.buttonActivatesTrigger.O;
            return crate;
        }

        [Fact]
        public void TheHumanPushesACrateOntoAFloorPlateButCannotPossessAndTheGhostWorksALever()
        {
            // Declared outside the lambda and set inside it, so the asserts can reach the objects
            // that EnterLevel's callback creates.
            TriggerSwitch lever = null, other = null;
            TriggerMovable crate = null;
            TriggerFloorSwitch plate = null;
            EnterLevel(() =>
            {
                lever = Lever("Lever", 2);
                // The lever saves its state under UID "50" and the lever pair under "51". These
                // are the keys the reload at the end of the test relies on.
                lever.gameObject.AddComponent<SaveThisObject>().myUID = "50";
                lever.gameObject.AddComponent<TriggerSwitchUse_save>();
                other = Lever("OtherLever", 4);
                // OtherLever starts up while Lever starts down. Trigger2Switch links the two, and
                // after the ghost leaves neither of them stays active.
                other.startWithSwitchUp = true;
                GameObject pair = new GameObject("LeverPair");
                Trigger2Switch both = pair.AddComponent<Trigger2Switch>();
                both.linkToPrimary = lever;
                both.linkToSecondary = other;
                pair.AddComponent<SaveThisObject>().myUID = "51";
                pair.AddComponent<Trigger2SwitchSave>();
                crate = Crate("Crate", -2);
                // The plate is at x -4 and the crate at -2, so pushing the crate 2 units left puts
                // it on the plate.
                plate = Zone<TriggerFloorSwitch>("Plate", -4, 1);
                plate.graphics = new GameObject("PlateUp");
                plate.showMessage = true;
            });

            // The human walks left at half speed for 1.4 s to reach the crate. O there does not
            // possess it, because possession needs the ghost form.
            Tilt(-0.5f, 0, 1.4f);
            Assert.Equal("A heavy crate.", Prompt);
            PressO();
            Assert.False(crate.isPossessed);
            // Pushing left for 2.5 s takes the crate onto the plate, which shows "Something
            // clicked.". The test then waits 0.6 s and presses O a second time before walking
            // away.
            Tilt(-1, 0, 2.5f);
            Assert.Equal("Something clicked.", ShortMessage);
            Host.Advance(0.6f);
            PressO();
            Tilt(1, 0, 0.67f);
            // The crate must stay at x -4 to one decimal place after the human walks off right,
            // and the plate must stay pushed with its "PlateUp" graphics hidden.
            Assert.Equal(-4, crate.transform.parent.position.x, 1);
            Assert.True(plate.isBeingPushed() && !plate.graphics.activeSelf);

            // After XButton the player moves right 1.6 s to the lever at x 2, and the prompt
            // becomes the lever's msgGhost.
            Click("XButton");
            Tilt(1, 0, 1.6f);
            Assert.Equal("[FFCC00][O][-] Possess", Prompt);
            // Two frames after AButton the ghost is hidden, the camera follows the lever's item
            // and the possess sound plays.
            Click("AButton");
            Host.Step(2);
            Assert.False(Player.ghostFormObject.activeSelf);
            Assert.Same(lever.transform.parent.gameObject, MyCamera.objectToFollow);
            Assert.True(lever.soundPossess.isPlaying);
            // Tilting up while possessing flips the lever on and calls SwitchUp without force.
            Tilt(0, 1, 0.8f);
            Assert.Equal("A_switch_on", lever.sprite.spriteName);
            Assert.Equal("up", ((LeverUse)lever.switchAction).last);
            Host.Advance(0.6f);
            // Pressing AButton again ends the possession. The ghost comes back at the lever's x of
            // 2 with input enabled, and the pair has left both levers inactive.
            Click("AButton");
            Host.Step(2);
            Assert.True(Player.ghostFormObject.activeSelf);
            Assert.Equal(2, Player.ghostFormObject.transform.position.x);
            Assert.False(Player.inputDisabled);
            Assert.False(lever.isActive || other.isActive);

            // After a save and reload the lever state is replayed with forced set to true. The
            // sprite stays on and LeverUse records "up, forced".
            SaveLoadObjectState.saveAllAndClean(true);
            Host.LoadLevel("Room");
            Assert.Equal("A_switch_on", lever.sprite.spriteName);
            Assert.Equal("up, forced", ((LeverUse)lever.switchAction).last);
            Assert.False(lever.isActive || other.isActive);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheGhostLightsACandleAndTurnsAPaintingThatOpensTheDoorsAndStaysTurned()
        {
            TriggerSwitch candle = null;
            candle_possess_use lighting = null;
            possess_painting painting = null;
            EnterLevel(() =>
            {
                // The candle is built as a lever, but its switchAction becomes a
                // candle_possess_use on the trigger object. The other two candles stand far right
                // at x 12 and 14.
                candle = Lever("Candle", 2);
                candle.switchAction = lighting = candle.gameObject.AddComponent<candle_possess_use>();
                lighting.candleLight = candle.gameObject.AddComponent<ParticleSystem>();
                lighting.candleLightSnd = candle.transform.parent.gameObject.AddComponent<AudioSource>();
                lighting.triggerMe = lighting.candle1Trigg = candle;
                lighting.candle2Trigg = Lever("Candle2", 12);
                lighting.candle3Trigg = Lever("Candle3", 14);

                // The two doors at x 6 and 8 start with "A_closed". The painting holds them as
                // leftDoor and rightDoor and opens both.
                TriggerDoor left = Zone<TriggerDoor>("LeftDoor", 6, 1), right = Zone<TriggerDoor>("RightDoor", 8, 1);
                foreach (TriggerDoor door in new[] { left, right })
                {
                    door.doorSprite = door.gameObject.AddComponent<tk2dSprite>();
                    door.doorSprite.SetSprite("A_closed");
                }
                painting = Possessable<possess_painting>("Painting", -2);
                painting.transform.parent.gameObject.AddComponent<Animation>();
                painting.pictureRotateSnd = painting.transform.parent.gameObject.AddComponent<AudioSource>();
                painting.leftDoor = left;
                painting.rightDoor = right;
                // The trapdoor's crawl trigger starts inactive, and the test expects the painting
                // to activate it.
                painting.crawlTrigger = Zone<TriggerCrawl>("Trapdoor", 10, 1);
                painting.crawlTrigger.isActive = false;
                painting.trapdoorMessage = Zone<TriggerMessage>("TrapdoorShut", 10, 1);
                painting.gameObject.AddComponent<SaveThisObject>().myUID = "52";
                // The save component is pointed at the painting explicitly and saves it under UID
                // "52".
                painting.gameObject.AddComponent<possess_painting_save>().triggerPossesPainting = painting;
            });

            // As ghost, the player moves right 0.8 s to the candle at x 2, possesses it and tilts
            // up. After 1.5 s the candle is lit and inactive, and the ghost is back without a
            // second press.
            Click("XButton");
            Tilt(1, 0, 0.8f);
            Click("AButton");
            Tilt(0, 1, 0.8f);
            Host.Advance(1.5f);
            Assert.True(lighting.candleLight.isPlaying);
            Assert.False(candle.isActive);
            Assert.True(Player.ghostFormObject.activeSelf);
            Assert.False(Player.inputDisabled);

            // Back left at the painting (x -2), tilting right while possessing starts the item's
            // Animation. Four seconds later both doors are open, the crawl trigger is active and
            // the ghost is free.
            Tilt(-1, 0, 1.6f);
            Click("AButton");
            Host.Step(2);
            Tilt(1, 0, 0.3f);
            Assert.True(painting.transform.parent.GetComponent<Animation>().isPlaying);
            Host.Advance(4);
            Assert.True(painting.leftDoor.doorOpened && painting.rightDoor.doorOpened);
            Assert.True(painting.crawlTrigger.isActive);
            Assert.True(Player.ghostFormObject.activeSelf);
            Assert.False(Player.inputDisabled);

            SaveLoadObjectState.saveAllAndClean(true);
            Host.LoadLevel("Room");
            // After reload the doors are still open and the painting's trigger is off, so it
            // cannot be turned again.
            Assert.True(painting.leftDoor.doorOpened && painting.rightDoor.doorOpened);
            Assert.False(painting.isActive);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AVasePushedPastTheEdgeFallsBreaksAndShowsTheKeyAlsoOnTheNextLoad()
        {
            TriggerMovable crate = null;
            vase_fall vase = null;
            EnterLevel(() =>
            {
                // The vase is a Crate whose item carries a "vase_wobble" clip. An AnimationEvent
                // at 1 s sends "falling" to the item's components, vase_fall among them.
                crate = Crate("Vase", -2.5f);
                GameObject item = crate.transform.parent.gameObject;
                item.AddComponent<Animation>()["vase_wobble"].clip.AddEvent(new AnimationEvent { functionName = "falling", time = 1 });
                vase = item.AddComponent<vase_fall>();
                vase.triggMovable = crate;
                vase.triggMov = crate.gameObject;
                vase.vaseObj = new GameObject("BrokenVase");
                vase.vaseObj.AddComponent<tk2dSprite>();
                // Each clip has one empty frame. The test only reads CurrentClip.name:
                // "vase_break" when the vase falls and "vase_broken" after a reload.
                vase.vaseObj.AddComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation { clips = new[] {
                    new tk2dSpriteAnimationClip { name = "vase_break", frames = new[] { new tk2dSpriteAnimationFrame() } },
                    new tk2dSpriteAnimationClip { name = "vase_broken", frames = new[] { new tk2dSpriteAnimationFrame() } } } };
                vase.vaseObj.SetActive(false);
                // The key is created active, yet the first assert expects it hidden once the level
                // has started.
                vase.keyItem = new GameObject("Key");
                vase.soundWobble = item.AddComponent<AudioSource>();
                vase.soundCrash = item.AddComponent<AudioSource>();
                item.AddComponent<SaveThisObject>().myUID = "53";
                // position_save keeps the item under UID "53", which is what the check after the
                // reload reads back.
                item.AddComponent<position_save>();
            });
            Assert.False(vase.keyItem.activeSelf);

            Click("XButton");
            // The ghost moves left 1 s to the vase, possesses it and pushes right 2 s past the
            // edge. The possession then ends by itself and the wobble sound starts.
            Tilt(-1, 0, 1);
            Click("AButton");
            Tilt(1, 0, 2);
            Assert.False(crate.isPossessed || crate.isActive);
            Assert.True(Player.ghostFormObject.activeSelf);
            Assert.False(Player.inputDisabled);
            Assert.True(vase.soundWobble.isPlaying);
            Host.Advance(1); // the event at the end of the wobble
            Assert.Equal("vase_break", vase.vaseObj.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
            Assert.True(vase.keyItem.activeSelf);

            SaveLoadObjectState.saveAllAndClean(true);
            Host.LoadLevel("Room");
            // One frame is stepped after the load before the asserts. By then the vase item is
            // inactive, the key is shown and the broken clip is current.
            Host.Step();
            Assert.False(vase.gameObject.activeSelf);
            Assert.True(vase.keyItem.activeSelf);
            Assert.Equal("vase_broken", vase.vaseObj.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        }

        [Fact]
        public void ATorchLightsElenaWhileSheIsInItsZoneAndNotBehindAWall()
        {
            TriggerLight torch = null;
            EnterLevel(() =>
            {
                // The torch zone is centred at x 2. The pillar at 2.6 is on the "Shadows" layer,
                // and shadowLayer is a mask with only that bit set: if "Shadows" were layer n, the
                // mask would be 2^n.
                torch = Zone<TriggerLight>("Torch", 2, 2);
                torch.myLight = torch.gameObject.AddComponent<Light>();
                torch.syncWithTorch = torch.gameObject.AddComponent<tk2dSpriteAnimator>();
                torch.shadowLayer = 1 << LayerMask.NameToLayer("Shadows");
                GameObject wall = new GameObject("Pillar");
                wall.layer = LayerMask.NameToLayer("Shadows");
                wall.transform.position = new Vector3(2.6f, 0, 0);
                wall.transform.localScale = new Vector3(0.2f, 2, 1);
                wall.AddComponent<BoxCollider>();
            });
            Assert.False(torch.myLight.enabled);
            // Walking right at half speed for 1.5 s enters the zone with nothing in the way, which
            // turns the light on.
            Tilt(0.5f, 0, 1.5f);
            Assert.True(torch.myLight.enabled);
            // The flicker's factors are read alike on a device whose decimal separator is a comma.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // A single event frame whose eventInfo carries two factors joined by 'x'. Read
                // under a comma-decimal culture, the asserts still expect intensity 0.5 and range
                // 15 from the 1.5.
                torch.syncWithTorch.Play(new tk2dSpriteAnimationClip { frames = new[] { new tk2dSpriteAnimationFrame { triggerEvent = true, eventInfo = "0.5x1.5" } } });
                Host.Step();
            }
            finally
            {
                // Restored in finally so that a failing step cannot leave the German culture set
                // for other tests.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(0.5f, torch.myLight.intensity);
            Assert.Equal(15f, torch.myLight.range);
            // Another 0.6 s to the right puts the pillar between torch and player, and the light
            // turns off.
            Tilt(0.5f, 0, 0.6f);
            Assert.False(torch.myLight.enabled);
        }

        [Fact]
        public void AFloorPlateStaysDownOnceWhileACrateOrElenaIsOnIt()
        {
            TriggerFloorSwitch plate = null;
            TriggerZoneTests.CountAction pushed = null;
            EnterLevel(() =>
            {
                // The crate at x 3 already rests on the plate at x 3, so the plate is pushed
                // before the player moves. FarCrate at x 10 is outside the zone.
                Crate("Crate", 3);
                Crate("FarCrate", 10);
                plate = Zone<TriggerFloorSwitch>("Plate", 3, 2);
                plate.graphics = new GameObject("PlateUp");
                // CountAction counts how often the plate fires pushedAction.
                pushed = plate.gameObject.AddComponent<TriggerZoneTests.CountAction>();
                plate.pushedAction = pushed;
            });
            Assert.True(plate.isBeingPushed() && !plate.graphics.activeSelf);
            Tilt(0.5f, 0, 1.5f);
            // The count is taken once the player stands on the already pushed plate. Half a second
            // later flooredbByPlayer is set but the count has not changed, so the second weight
            // does not fire the action again.
            int count = pushed.count;
            Host.Advance(0.5f);
            Assert.True(plate.flooredbByPlayer);
            Assert.Equal(count, pushed.count);
            // When the player walks off, the crate alone keeps the plate down with its graphics
            // hidden.
            Tilt(-1, 0, 1);
            Assert.True(plate.isBeingPushed() && !plate.graphics.activeSelf);
        }
    }
}
