/*
 * Plays through story scenes and checks the dialogs, saved state, chapter changes and scene moves
 * they drive. Each scene is a GameScene.Build level with the scene's story objects added. The
 * shared base gives every test class the same helpers. They place objects, attach a SaveThisObject
 * with its UID next to saved data, build dialog zones, and start a new profile at a chosen level,
 * chapter and inventory. A corridor level leads straight back, so a test can leave a scene,
 * reenter it and see what its saves restored. Each class registers its levels in a static method
 * that StartAt or EnterLevel runs.
 */
using Example;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The story's scenes: game levels from the start's builder with each scene's story objects on top.</summary>
    public abstract class StoryTestBase : PlayTestBase
    {
        /// <summary>
        /// Looks the achievement up in SteamUserStats by the enum value's name. The call's own
        /// result is ignored, and only the out flag is returned.
        /// </summary>
        protected static bool Achieved(SteamStatsAndAchievements.Achievement_ID id)
        {
            SteamUserStats.GetAchievement(id.ToString(), out bool achieved);
            return achieved;
        }

        /// <summary>
        /// Position is set after parenting and is a world position. x is therefore a world
        /// coordinate even under a parent, and y and z are always 0.
        /// </summary>
        protected static GameObject Make(string name, float x = 0, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.position = new Vector3(x, 0, 0);
            return go;
        }

        /// <summary>
        /// The UID and the saved-data component T go on the same object, the one the component is
        /// on.
        /// </summary>
        protected static void Save<T>(Component on, string uid) where T : SavedData
        {
            on.gameObject.AddComponent<SaveThisObject>().myUID = uid;
            on.gameObject.AddComponent<T>();
        }

        /// <summary>A dialog zone with its save (TriggerDialog needs one) and the shared dialog box.</summary>
        protected static TriggerDialog Dialog(string name, float x, string id, string uid)
        {
            // The dialog zone is one unit wide, centred at x.
            TriggerDialog dialog = Zone<TriggerDialog>(name, x, 1);
            dialog.dialogID = id;
            dialog.dialogBoxPrefab = GameScene.DialogBoxPrefab;
            Save<TriggerDialog_save>(dialog, uid);
            return dialog;
        }


        /// <summary>The open dialog box's text, or null when none is open.</summary>
        protected static string DialogText
        {
            get
            {
                // Dialog boxes are instantiated from the prefab, so Unity gives them the (Clone)
                // suffix. Only the first one found is read.
                GameObject box = GameObject.Find("DialogBox(Clone)");
                return box == null ? null : box.GetComponent<DialogBox>().dialogText.text;
            }
        }

        /// <summary>A new profile whose game opens at the level, holding the items.</summary>
        protected void StartAt(System.Action registerLevels, string level, string chapter, params string[] items)
        {
            Boot();
            registerLevels();
            GameData.Current.CreateNewProfile();
            // The chapter and items are written into the fresh profile before the level opens, so
            // the level is built seeing them.
            SavedData.setChapter(chapter);
            foreach (string item in items) Inventory.addInvItem(item);
            LevelLoader.Current.OpenGame(level);
            Host.Step(2);
        }

        /// <summary>
        /// Hides the inherited PressO with new. It presses the A button and then lets 0.6 seconds
        /// run, so the press has taken effect before the next check.
        /// </summary>
        protected static new void PressO()
        {
            Click("AButton");
            Host.Advance(0.6f);
        }

        /// <summary>A level that only leads back: Elena arrives at its door and goes through at once.</summary>
        protected static void RegisterCorridor(string name, string back, int backDoor)
        {
            // The corridor's only exit stands at x 0 with door 1, which is the door the other
            // levels send Elena to. Pressing O on arrival therefore takes her back to backDoor in
            // the level named by back.
            Host.RegisterLevel(name, () => { GameScene.Build(); Exit(name + "Exit", 0, 1, back, backDoor); });
        }
    }

    public class ChapterZeroAndOneStoryTests : StoryTestBase
    {
        /// <summary>The overworld: the sky flower asks for the bouquet and keeps the garden door.</summary>
        static void RegisterOverworld()
        {
            Host.RegisterLevel("Overworld_0", () =>
            {
                GameScene.Build();
                GameObject plant = Make("SkyflowerPlant", 2);
                TriggerDialog flower = Dialog("Skyflower", 2, "SKYFLOWER", "280");
                // The flower's dialog object carries the change that opens the garden: the plant
                // to remove, the door sprite and its sound, the lock zone and the exit.
                ch0_over0_skyflowerchange change = flower.gameObject.AddComponent<ch0_over0_skyflowerchange>();
                change.skyflower = plant;
                change.gardenDoorSprite = Make("GardenDoor", 5).AddComponent<tk2dSprite>();
                change.gardenDoorSound = change.gardenDoorSprite.gameObject;
                change.gardenDoorSound.AddComponent<AudioSource>();
                change.triggerDoor = Zone<TriggerDoor>("GardenDoorLock", 5, 1);
                // GardenExit is door 2 at x 5, which the corridor returns to.
                change.changeSceneTrig = Exit("GardenExit", 5, 2, "Garden_0", 1);
            });
            RegisterCorridor("Garden_0", "Overworld_0", 2);
        }

        [Fact]
        public void TheSkyFlowerTakesTheBouquetAndTheGardenDoorStaysOpen()
        {
            StartAt(RegisterOverworld, "Overworld_0", "Chapter 1", "FLOWERBOUQUET");
            // Holding the bouquet is enough on arrival: the achievement is granted and the door is
            // already open before Elena speaks to the flower.
            Assert.True(Achieved(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_6));
            Assert.Equal("open", Find("GardenDoor").GetComponent<tk2dSprite>().spriteName);
            Assert.False(Find("GardenDoorLock").GetComponent<TriggerDoor>().isActive);

            Tilt(0.5f, 0, 1.4f);
            PressO();
            // Using the bouquet on the flower shows the used-item line and takes the bouquet from
            // the inventory.
            Assert.Equal("DIALOG_SKYFLOWER3_USEDITEM_TEXT", DialogText);
            Assert.False(Inventory.getInvItem("FLOWERBOUQUET", true));
            PressO();
            Assert.Null(DialogText);
            // Closing the dialog gives control back to the player.
            Assert.False(Player.inputDisabled);

            Tilt(0.5f, 0, 2);
            PressO();
            Host.Advance(6);
            Assert.Equal("Garden_0", Application.loadedLevelName);
            // The flower's dialog state is saved under UID 280 when the overworld is left.
            Assert.Equal("SKYFLOWER3", PlayerPrefs.GetString("pl_0_obj280"));
            PressO();
            Host.Advance(6);
            Assert.Equal("Overworld_0", Application.loadedLevelName);
            // Elena comes back through door 2 at x 5. The plant stays gone, the door stays open
            // and the exit stays active.
            Assert.Equal(5, ElenaX);
            Assert.Null(Find("SkyflowerPlant"));
            Assert.Equal("open", Find("GardenDoor").GetComponent<tk2dSprite>().spriteName);
            Assert.True(Find("GardenExit").GetComponent<TriggerChangeScene>().isActive);
        }

        [Fact]
        public void MarcusComesOnThroughTheCryptWhileNobodyIsInHisWay()
        {
            Ch1_scr2_marcus2 marcus = null;
            EnterLevel(() => marcus = Make("Marcus", -20).AddComponent<Ch1_scr2_marcus2>());
            // Elena is down in the crypt, beyond his rays' reach, when he is let loose.
            Player.humanFormObject.transform.position = new Vector3(0, -3, Player.humanFormObject.transform.position.z);
            marcus.transform.position = new Vector3(-20, -3, 0);
            // -1 as a layer mask covers every layer, so his rays test them all. He still advances
            // because Elena is below their reach.
            marcus.marcusHitMask = -1;
            marcus.gameObject.SetActive(true);
            Host.Advance(1);
            // Moving more than 0.5 in one second shows he kept coming and was not stopped.
            Assert.True(marcus.transform.position.x > -19.5f);
        }
    }

    public class GardenStoryTests : StoryTestBase
    {
        /// <summary>The garden: with the three flowers Elena digs at the spot, the wind rises and she gets the bouquet.</summary>
        static void RegisterGarden()
        {
            Host.RegisterLevel("Garden_1", () =>
            {
                GameScene.Build();
                Exit("GardenExit", -3, 1, "Garden_2", 1);
                weather_garden weather = Make("Weather").AddComponent<weather_garden>();
                weather.gameObject.AddComponent<AudioSource>();
                // The leaves, embers and wind hang under the weather object, and each test finds
                // them by name.
                weather.leaves = Make("WindLeaves", 0, weather.transform).AddComponent<ParticleSystem>();
                weather.emberPart = Make("Embers", 0, weather.transform).AddComponent<ParticleSystem>();
                weather.windObject = Make("Wind", 0, weather.transform);

                GameObject bouquetHolder = Make("Bouquet", 3);
                ItemPickup bouquet = Zone<ItemPickup>("BouquetItem", 3, 1);
                // The pickup is a child of the Bouquet holder, so the holder being gone covers the
                // pickup as well.
                bouquet.transform.parent = bouquetHolder.transform;
                bouquet.selectedInvItem = ItemPickup.itemType.FLOWERBOUQUET;
                bouquet.glowSpriteAniGO = Make("BouquetGlow", 3, bouquet.transform);
                bouquet.animationLink = Make("BouquetSprite", 3, bouquet.transform).AddComponent<Animation>();
                bouquet.soundPossess = bouquet.soundDepossess = bouquet.audio;
                // The pickup starts inactive, so the bouquet only reaches Elena through the dig.
                bouquet.isActive = false;
                Save<ItemPickup_save>(bouquet, "450");

                TriggerDoor digSpot = Zone<TriggerDoor>("Dig", 3, 1);
                digSpot.myButtonText = "Dig with {BUTTON}";
                digSpot.needItemToActivate = true;
                // The dig spot opens only when FLOWER3 is used. The test gives all three flowers.
                digSpot.itemUsedToActivate = "FLOWER3";
                ch2_garden_dig dig = digSpot.gameObject.AddComponent<ch2_garden_dig>();
                dig.leaves = Make("DigLeaves", 3, digSpot.transform).AddComponent<ParticleSystem>();
                dig.leavesSound = dig.leaves.gameObject.AddComponent<AudioSource>();
                dig.weatherSystem = weather;
                dig.bouqeutItem = bouquet;
                // Opening the dig spot runs the dig action. It plays the leaves, starts the wind
                // through the weather system and hands over the bouquet.
                digSpot.actionAfterOpen = dig;
                // The dig spot's active flag is saved under UID 451, which keeps it gone when the
                // garden is entered again.
                Save<active_save>(digSpot, "451");
            });
            RegisterCorridor("Garden_2", "Garden_1", 1);
        }

        [Fact]
        public void DiggingWithTheThreeFlowersGivesTheBouquetOnceAndTheDigSpotStaysGone()
        {
            StartAt(RegisterGarden, "Garden_1", "Chapter 2", "FLOWER1", "FLOWER2", "FLOWER3");
            Tilt(0.5f, 0, 2);
            // {BUTTON} in the message is shown as the coloured O marker.
            Assert.Equal("Dig with [FFCC00][O][-]", Prompt);
            PressO();
            Assert.True(Find("DigLeaves").GetComponent<ParticleSystem>().isPlaying);
            Assert.NotNull(Find("Wind"));
            Assert.True(Player.isScared);
            Host.Advance(3);
            // The inventory now holds only the bouquet, so the flowers were used up.
            Assert.Equal("FLOWERBOUQUET", PlayerPrefs.GetString("Player0_Inventory"));
            Assert.Equal("InvItemFLOWERBOUQUET_big", Object.FindObjectOfType<itemUsedPrefab>().itemSprite.spriteName);
            Assert.Null(Find("Bouquet"));
            // The dig spot stays for a while after the dig and is gone ten seconds later.
            Host.Advance(10);
            Assert.Null(Find("Dig"));

            // Goes left to GardenExit at x -3, through the corridor, and back to door 1.
            Tilt(-1, 0, 2);
            PressO();
            Host.Advance(6);
            PressO();
            Host.Advance(6);
            Assert.Equal("Garden_1", Application.loadedLevelName);
            Assert.Null(Find("Dig"));
            Assert.Null(Find("Bouquet"));
            // The garden comes back calm. The wind is not restored, while the dig spot, the
            // bouquet and the inventory keep their saved state.
            Assert.Null(Find("Wind"));
            Assert.Equal("FLOWERBOUQUET", PlayerPrefs.GetString("Player0_Inventory"));
        }
    }

    public class MansionStoryTests : StoryTestBase
    {
        /// <summary>
        /// The mansion in chapter 3: John stops Elena and sends her ghost on to Wortham, whose talk ends the chapter.
        /// In chapter 4 the chapter-3 scene is gone.
        /// </summary>
        static void RegisterMansion()
        {
            Host.RegisterLevel("Mansion3_0", () =>
            {
                GameScene.Build();
                // Every chapter-3 trigger is moved under this object at the end of the builder, so
                // removing it takes the whole chapter-3 scene away.
                Transform chapter3 = Make("Chapter3").transform;
                TriggerMessage hint = Zone<TriggerMessage>("LeaveBodyHint", -15, 1);
                hint.myMsg = "Leave your body with {BUTTON}";
                // The hint reacts to the U button, the one its prompt shows.
                hint.activeButton = TriggerMessage.buttonActivatesTrigger.U;
                TriggerDialog john = Dialog("JohnDialog", 6, "JOHN1", "300");
                // When John's dialog finishes, it brings up the leave-body hint.
                john.FinishDiag = john.gameObject.AddComponent<mansion3_wortham2_go_ghost_dialogFinished>();
                ((mansion3_wortham2_go_ghost_dialogFinished)john.FinishDiag).messageTrigger = hint;
                // Crossing x 2 stops Elena and opens John's dialog.
                mansion3_wortham1_stopelena stopElena = Zone<mansion3_wortham1_stopelena>("WorthamStopElena", 2, 1);
                stopElena.john_dialog1 = john;
                TriggerDialog wortham = Dialog("WorthamDialog", 8, "WORTHAM1", "301");
                mansion3_wortham4_cutscene_dialogFinished end = wortham.gameObject.AddComponent<mansion3_wortham4_cutscene_dialogFinished>();
                change_chapter chapter = wortham.gameObject.AddComponent<change_chapter>();
                chapter.switchFrom = "3";
                chapter.switchTo = "4";
                end.changeChapter = chapter;
                // The chapter end saves door 3 as the spawn door, which the test reads from
                // Player0_DoorId.
                end.overworldSpawnDoor = 3;
                wortham.FinishDiag = end;
                mansion3_wortham3_stopElenaGhost stopGhost = Zone<mansion3_wortham3_stopElenaGhost>("WorthamStopGhost", 4, 1);
                // Set to react with the ghost, the form Elena takes after leaving her body, which
                // then meets Wortham at x 4.
                stopGhost.triggerCollider = TriggerBasic.triggerReactsWith.ghost;
                stopGhost.wortham_dialog1 = wortham;
                foreach (Component c in new Component[] { hint, john, stopElena, wortham, stopGhost }) c.transform.parent = chapter3;

                GameObject chapter4 = Make("Chapter4");
                // The test shows the two parts: Chapter4 is absent in chapter 3, and in chapter 4
                // the listed chapter-3 object is gone.
                chapter4.AddComponent<DisableIfNotCH4>();
                chapter4.AddComponent<mansion3_chapter4_wortham>().chapter3Elements = new[] { chapter3.gameObject };
            });
            // The corridor returns to door 3, the same spawn door the chapter end saves.
            RegisterCorridor("MidCutscene", "Mansion3_0", 3);
        }

        [Fact]
        public void JohnAndWorthamStopElenaAndHerGhostThenTheChapterEndsAndChapterThreeIsGone()
        {
            StartAt(RegisterMansion, "Mansion3_0", "Chapter 3");
            Assert.Null(Find("Chapter4"));
            Tilt(0.5f, 0, 1.4f);
            // Input is disabled as soon as Elena is stopped, and John's dialog only appears a
            // second later.
            Assert.True(Player.inputDisabled);
            Assert.Null(DialogText);
            Host.Advance(1);
            Assert.Equal("DIALOG_JOHN1_TEXT", DialogText);

            PressO();
            Assert.Equal("Leave your body with [FFCC00][U][-]", Prompt);
            Tilt(1, 0, 0.5f);
            // She can walk again but stays between x 1.4 and 2.5.
            Assert.InRange(ElenaX, 1.4f, 2.5f);
            // X switches Elena to the ghost. The hint prompt clears, and switching form is locked.
            Click("XButton");
            Host.Step();
            Assert.Equal(Player.FORM_GHOST, Player.activeForm);
            Assert.Equal("", Prompt);
            Assert.False(Player.canSwitchForm);

            Tilt(0.5f, 0, 1.8f);
            Host.Advance(1);
            Assert.Equal("DIALOG_WORTHAM1_TEXT", DialogText);
            PressO();
            Host.Advance(2);
            // Wortham's dialog ends chapter 3, and the chapter and door are saved before the
            // cutscene level loads.
            Assert.Equal("Chapter 4", SavedData.getChapter());
            Assert.Equal(3, PlayerPrefs.GetInt("Player0_DoorId"));
            Host.Advance(2);
            Assert.Equal("MidCutscene", Application.loadedLevelName);

            PressO();
            Host.Advance(6);
            Assert.Equal("Mansion3_0", Application.loadedLevelName);
            Assert.NotNull(Find("Chapter4"));
            // On return in chapter 4, the chapter-4 object is present and the chapter-3 group is
            // gone.
            Assert.Null(Find("Chapter3"));
        }
    }

    public class DreamStoryTests : StoryTestBase
    {
        /// <summary>A sprite animator with one-shot clips of two frames each.</summary>
        static tk2dSpriteAnimator Animated(GameObject go, params string[] clips)
        {
            go.AddComponent<tk2dSprite>();
            tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
            // Each clip plays its two frames once at 8 fps, a quarter of a second.
            animator.Library = new tk2dSpriteAnimation { clips = System.Array.ConvertAll(clips, c => new tk2dSpriteAnimationClip
            {
                name = c, fps = 8, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once,
                frames = new[] { new tk2dSpriteAnimationFrame { spriteName = c + "_0" }, new tk2dSpriteAnimationFrame { spriteName = c + "_1" } }
            }) };
            return animator;
        }

        /// <summary>A lever the ghost possesses, under its object (the camera follows that), with its glow and sounds.</summary>
        static TriggerSwitch Switch(string name, float x, TriggerSwitchUse action)
        {
            GameObject holder = Make(name, x);
            TriggerSwitch lever = Zone<TriggerSwitch>(name + "Switch", x, 1);
            // The lever is a child of the holder, and the camera follows the holder while the
            // lever is possessed.
            lever.transform.parent = holder.transform;
            lever.sprite = lever.gameObject.AddComponent<tk2dSprite>();
            // The lever starts in the off sprite. The table test expects A_switch_on once it is
            // worked.
            lever.sprite.SetSprite("A_switch_off");
            lever.glowSpriteAniGO = Make(name + "Glow", x, lever.transform);
            lever.glowSpriteAniGO.AddComponent<tk2dSprite>();
            lever.soundPossess = lever.soundDepossess = Make(name + "Sound", x, lever.transform).AddComponent<AudioSource>();
            lever.switchAction = action;
            return lever;
        }

        /// <summary>
        /// Dream 2: the dream's dialog, its movie the first time, then the ghost moves Wortham's table, a cup falls,
        /// Wortham turns and speaks, and the next dream follows.
        /// </summary>
        static void RegisterDream()
        {
            Host.RegisterLevel("Dream2_0", () =>
            {
                GameScene.Build();
                // The active flag under UID 400 records whether the movie has been shown. Once it
                // is saved inactive, reentering the dream skips the movie.
                GameObject notSeen = Make("CutsceneNotSeen");
                notSeen.AddComponent<SaveThisObject>().myUID = "400";
                notSeen.AddComponent<active_save>();
                dream_move_elena_msg hint = Zone<dream_move_elena_msg>("MoveHint", 0, 2);
                hint.myMsg = "Walk with the stick";
                hint.activeButton = TriggerMessage.buttonActivatesTrigger.NA;
                // The walking hint starts hidden, and the end of the dream's dialog turns it on.
                hint.gameObject.SetActive(false);

                tk2dSpriteAnimator wortham = Animated(Make("Wortham", 5), "Wortham_Idle", "Wortham_Turn");
                TriggerDialog worthamDialog = Dialog("WorthamDialog", -15, "WORTHAM_DREAM2", "401");
                // Wortham's finished dialog goes through the DreamEnd exit to Dream3_0.
                worthamDialog.FinishDiag = worthamDialog.gameObject.AddComponent<nextDreamScene>();
                ((nextDreamScene)worthamDialog.FinishDiag).nextScene = Exit("DreamEnd", -20, 1, "Dream3_0", 1);

                dream2_movedTable table = Make("TableAction").AddComponent<dream2_movedTable>();
                TriggerSwitch lever = Switch("Table", 3, table);
                table.trigger = lever;
                lever.msgGhost = "Move the table with {BUTTON}";
                table.moveTableSound = table.gameObject.AddComponent<AudioSource>();
                // The table animation sits on the lever's holder, the Table object the test
                // checks.
                table.tableAnimation = lever.transform.parent.gameObject.AddComponent<Animation>();
                table.cup1_ani = Animated(Make("Cup1", 3), "cup1");
                table.cup1_ani.gameObject.AddComponent<Animator>();
                table.cupfall1 = table.cup1_ani.gameObject.AddComponent<cup_fall1>();
                // After the cup falls, Wortham's animator is switched to Wortham_Turn.
                table.changeAnimation = wortham.gameObject.AddComponent<changeAnimationTo>();
                table.changeAnimation.animator = wortham;
                table.changeAnimation.aniName = "Wortham_Turn";
                table.worthamDialog = worthamDialog;

                start_dream_dialog start = Make("DreamStart").AddComponent<start_dream_dialog>();
                start.cameraObject = Make("DreamCamera", 4);
                start.disablePossessableObjs = new[] { lever };
                TriggerDialog dreamDialog = Dialog("DreamDialog", -15, "DREAM2", "402");
                start.dialogLink = dreamDialog;
                dreamToCutsceneOr after = dreamDialog.gameObject.AddComponent<dreamToCutsceneOr>();
                after.checkObject = notSeen;
                // While CutsceneNotSeen is active, the dialog's end moves to Dream2_video. Once it
                // is gone, the dialog hands over to the walking hint.
                after.videoScene = "Dream2_video";
                after.dreamTriggers = start;
                after.elenaMoveMsg = hint.gameObject;
                dreamDialog.FinishDiag = after;
            });
            Host.RegisterLevel("Dream2_video", () =>
            {
                play_video video = new GameObject("Video").AddComponent<play_video>();
                video.movieFileName = "dream2";
                // The video level plays dream2 and then loads Dream2_0 again, which now skips the
                // movie.
                video.nextScene = "Dream2_0";
            });
        }

        [Fact]
        public void TheDreamShowsItsMovieOnceThenTheGhostMovesTheTableAndWorthamSpeaks()
        {
            StartAt(RegisterDream, "Dream2_0", "Chapter 3");
            Host.Advance(1.5f);
            Assert.True(Player.inputDisabled);
            // During the intro the camera follows DreamCamera and input stays off.
            Assert.Equal("DreamCamera", MyCamera.objectToFollow.name);
            Host.Advance(2.1f);
            Assert.Equal("DIALOG_DREAM2_TEXT", DialogText);
            PressO();
            Assert.True(Player.inputDisabled);
            Host.Advance(4.4f);
            // The not-seen flag is saved before the movie level loads.
            Assert.Equal("n", PlayerPrefs.GetString("pl_0_obj400"));
            Host.Advance(1);
            Assert.Equal("Dream2_0", Application.loadedLevelName);
            // The movie played is the one named by movieFileName, and it has played exactly once.
            Assert.Equal(new[] { "ouya/dream2.mp4" }, Host.PlayedMovies);

            Assert.Null(Find("CutsceneNotSeen"));
            Host.Advance(3.5f);
            Assert.Equal("DIALOG_DREAM2_TEXT", DialogText);
            PressO();
            Host.Advance(2);
            Assert.False(Player.inputDisabled);
            Assert.Single(Host.PlayedMovies);
            // The second time through, the dialog ends with control back and the walking hint
            // showing, with no second movie.
            Assert.Equal("Walk with the stick", Prompt);

            // X leaves the body as a ghost. The lever's prompt then uses the O button.
            Click("XButton");
            Host.Step();
            Tilt(0.5f, 0, 2);
            Assert.Equal("Move the table with [FFCC00][O][-]", Prompt);
            Click("AButton");
            Host.Step(2);
            Assert.Same(Find("Table"), MyCamera.objectToFollow);
            Host.Advance(0.6f);
            // Pushing the stick up while possessing the lever works it and starts the table sound,
            // then the table animation and the cup's fall.
            Tilt(0, 1, 0.3f);
            Assert.Equal("A_switch_on", Find("TableSwitch").GetComponent<tk2dSprite>().spriteName);
            Assert.True(Find("TableAction").GetComponent<AudioSource>().isPlaying);
            Host.Advance(0.2f);
            Assert.True(Find("Table").GetComponent<Animation>().isPlaying);
            Assert.Equal("cup1", Find("Cup1").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
            // 2.4 seconds later Wortham has turned, and two seconds after that his dialog is open.
            Host.Advance(2.4f);
            Assert.Equal("Wortham_Turn", Find("Wortham").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
            Host.Advance(2);
            Assert.Equal("DIALOG_WORTHAM_DREAM2_TEXT", DialogText);
            PressO();
            // Leaving a possessed object at once is blocked during the closing dialog and allowed
            // again after the next dream loads.
            Assert.False(Player.canLeavePossessedImmediately);
            Host.Advance(8);
            Assert.Equal("Dream3_0", Application.loadedLevelName);
            Assert.True(Player.canLeavePossessedImmediately);
        }

        /// <summary>Dream 1: the ghost closes the cupboard and stays in it while Fleur and then Wortham speak, and the next dream follows.</summary>
        [Fact]
        public void InDreamOneTheGhostStaysInTheCupboardWhileFleurAndWorthamSpeakThenTheDreamEnds()
        {
            StartAt(() => Host.RegisterLevel("Dream1_0", () =>
            {
                GameScene.Build();
                dream1_cupboard cupboard = Make("CupboardAction").AddComponent<dream1_cupboard>();
                // The lever is built by Switch and wired to the cupboard action, which it runs
                // when worked.
                cupboard.trigger = Switch("Cupboard", 3, cupboard);
                cupboard.openCupboardSound = cupboard.gameObject.AddComponent<AudioSource>();
                cupboard.closedCupboard = Make("ClosedCupboard", 3);
                cupboard.openCupboardSprite = Make("OpenCupboard", 3);
                GameObject wortham = Make("Wortham", 5);
                cupboard.fleurDiag = Dialog("FleurDialog", -15, "FLEUR_DREAM1", "410");
                startGoodMartha turn = cupboard.fleurDiag.gameObject.AddComponent<startGoodMartha>();
                cupboard.fleurDiag.FinishDiag = turn;
                turn.worthamSprite = wortham.AddComponent<tk2dSprite>();
                turn.nextWorthamDialog = Dialog("WorthamDialog", -15, "WORTHAM_DREAM1", "411");
                wortham_void_woosh woosh = turn.nextWorthamDialog.gameObject.AddComponent<wortham_void_woosh>();
                turn.nextWorthamDialog.FinishDiag = woosh;
                woosh.particlesObj = Make("Void", 5);
                woosh.particles = woosh.particlesObj.AddComponent<ParticleSystem>();
                woosh.particlesObj.AddComponent<AudioSource>();
                woosh.worthamObj = wortham;
                woosh.nextScene = Exit("DreamEnd", -20, 1, "Dream2_0", 1);
            }), "Dream1_0", "Chapter 3");

            Click("XButton");
            Host.Step();
            Tilt(0.5f, 0, 2);
            Click("AButton");
            Host.Advance(0.6f);
            // Working the lever closes the cupboard at once, and Fleur's dialog opens five seconds
            // later.
            Tilt(0, 1, 0.3f);
            Assert.True(Find("ClosedCupboard").activeSelf);
            Host.Advance(5);
            Assert.Equal("DIALOG_FLEUR_DREAM1_TEXT", DialogText);
            PressO();
            Host.Advance(1);
            // Control returns after Fleur's dialog ends.
            Assert.False(Player.inputDisabled);
            // Pressing O here does not take the ghost out: the camera still follows the cupboard
            // when Wortham's dialog opens.
            PressO();
            Host.Advance(1.4f);
            Assert.Same(Find("Cupboard"), MyCamera.objectToFollow);
            Assert.Equal("DIALOG_WORTHAM_DREAM1_TEXT", DialogText);
            PressO();
            Assert.Null(DialogText);
            // Wortham's dialog ends in the void effect and the DreamEnd exit to Dream2_0.
            Host.Advance(6);
            Assert.Equal("Dream2_0", Application.loadedLevelName);
        }
    }

    public class DemoEndTests : StoryTestBase
    {
        /// <summary>The level where the demo ends: its last door in the demo, the way on in the full game.</summary>
        static void RegisterDemoEnd()
        {
            Host.RegisterLevel("Catacombs_1", () =>
            {
                GameScene.Build();
                // Demo and FullGame are the two groups that demo_or_not_action keeps or removes,
                // depending on what CheckIfOuyaBought finds. The demo door and the way on share x
                // 2.
                GameObject demo = Make("Demo");
                demo_done door = Zone<demo_done>("DemoDoor", 2, 1);
                door.transform.parent = demo.transform;
                door.triggerMessage = "The demo ends here {BUTTON}";
                door.screen = Make("ThankYou", 0, demo.transform);
                door.screen.AddComponent<thank_you_for_playing>();
                // The thank-you screen starts hidden, and using the demo door shows it.
                door.screen.SetActive(false);
                GameObject full = Make("FullGame");
                Exit("WayOn", 2, 1, "Catacombs_2", 1).transform.parent = full.transform;
                demo_or_not_action action = Make("StoreCheck").AddComponent<demo_or_not_action>();
                action.demo = demo;
                action.fullGame = full;
                action.gameObject.AddComponent<CheckIfOuyaBought>().demoAction = action;
            });
        }

        [Fact]
        public void TheGameNotBoughtEndsAtTheDemoDoorAndQuitsWhileABoughtGameGoesOn()
        {
            StartAt(RegisterDemoEnd, "Catacombs_1", "Chapter 1");
            Assert.NotNull(Find("Demo"));
            Assert.Null(Find("FullGame"));
            Tilt(0.5f, 0, 1.4f);
            Assert.Equal("The demo ends here [FFCC00][O][-]", Prompt);
            PressO();
            Assert.True(Player.inputDisabled);
            Assert.NotNull(Find("ThankYou"));
            // Input is disabled after the door, so tilting leaves Elena between x 1.5 and 2.5.
            Tilt(1, 0, 1);
            Assert.InRange(ElenaX, 1.5f, 2.5f);
            // A quit is requested between 13 and 13.6 seconds after the door is used.
            Host.Advance(13);
            Assert.False(Host.QuitRequested);
            Host.Advance(0.6f);
            Assert.True(Host.QuitRequested);

            // The product is offered, marked bought and purchased before the level reopens.
            // CheckIfOuyaBought then finds the game bought and keeps the full-game path.
            OuyaSDK.Offer("KEY__GAME_IS_PURCHASED");
            OuyaSDK.MarkBoughtForTest("KEY__GAME_IS_PURCHASED");
            GameData.Current.Payment.PurchaseGame();
            LevelLoader.Current.OpenGame("Catacombs_1");
            Host.Step(2);
            Assert.Null(Find("Demo"));
            Assert.NotNull(Find("FullGame"));
        }
    }
}
