// The scenes a game reaches from the menu, built as the game's scenes would hold them: "StartVideo" (the intro movie),
// "TransitionScene" (the saving or loading text and the chapter title) and, for every other level, what each game level
// holds: the scene set-up and its input prefab, the game camera, Elena's two forms, the trigger manager, the save
// registry, the localizer and the HUD. A level's own triggers are the scene's part: tests build them on top of Build().
using UnityEngine;

namespace Example
{
    public static class GameScene
    {
        public const string StartVideoLevel = "StartVideo";
        public const string TransitionLevel = "TransitionScene";
        /// <summary>The prefabs every level's dialogs and notes share (the scenes' triggers link them).</summary>
        public static GameObject DialogBoxPrefab, NewEntryPrefab;

        /// <summary>Registers the scenes: the ones that hold nothing load empty, every other level is a game level.</summary>
        public static void Register()
        {
            Host.RegisterLevel(StartVideoLevel, BuildStartVideo);
            Host.RegisterLevel(TransitionLevel, BuildTransition);
            foreach (string empty in new[] { "EmptyScene", "Credits", "Finish_game" })
                Host.RegisterLevel(empty, () => { });
            Host.RegisterOtherLevels(Build);
        }

        static GameObject Make(string name, Transform parent, bool active = true) { return MenuScene.Make(name, parent, active); }

        static void BuildStartVideo()
        {
            play_video video = new GameObject("Video").AddComponent<play_video>();
            video.movieFileName = "intro";
            // The transition scene takes the scene New Game chose (the first one, or the presaved games' select
            // screen) and uses its name up.
            video.nextScene = TransitionLevel;
        }

        static void BuildTransition()
        {
            new GameObject("GameLocalizer").AddComponent<GameLocalizer>();
            GameCamera(null);
            GameObject title = new GameObject("ChapterTitle");
            title.AddComponent<Renderer>();
            WW_TransitionScene transition = title.AddComponent<WW_TransitionScene>();
            transition_scare scare = title.AddComponent<transition_scare>();
            scare.continueTransition = transition;
            scare.chapterTitle = new Material[7];
            for (int i = 0; i < scare.chapterTitle.Length; i++) scare.chapterTitle[i] = new Material { name = "Chapter" + (i + 1) };
        }

        /// <summary>The game camera with its effects, the darkener, the saving text, and the walls it stays inside.</summary>
        static MyCamera GameCamera(GameObject walls)
        {
            GameObject camera = new GameObject("_GameCamera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<CC_BrightnessContrastGamma>();
            camera.AddComponent<Bloom>();
            camera.AddComponent<ListenerVolume>();
            MyCamera myCamera = camera.AddComponent<MyCamera>();
            myCamera.savingText = myCamera.savingMessageLink = Make("SavingText", camera.transform);
            myCamera.savingText.AddComponent<tk2dTextMesh>();
            myCamera.screenDarkener = Make("ScreenDarkener", camera.transform, false);
            myCamera.screenDarkener.AddComponent<Renderer>();
            myCamera.walls = walls;
            if (walls == null) return myCamera;
            // The rain of chapter 4: lightning, thunder, drops and its sound; WW_Manage_rain in a level turns it on.
            WW_rain rain = Make("Rain", camera.transform).AddComponent<WW_rain>();
            rain.l = Make("Lightning", rain.transform).AddComponent<Light>();
            rain.l.enabled = false;
            rain.Thunder = new[] { Resources.Load<AudioClip>("Sounds/Thunder") };
            rain.lightingAudioSource = Make("Thunder", rain.transform).AddComponent<AudioSource>();
            rain.rainAudioSource = Make("RainSound", rain.transform).AddComponent<AudioSource>();
            rain.rainAudioSource.clip = Resources.Load<AudioClip>("Sounds/Rain");
            rain.rainAudioSource.loop = true;
            rain.rainParticle = Make("Drops", rain.transform).AddComponent<ParticleSystem>();
            return myCamera;
        }

        /// <summary>A game level: what every game scene holds, and no story content.</summary>
        public static void Build()
        {
            new GameObject("_TriggersManager").AddComponent<WW_ManageTriggersEvents>();
            new GameObject("_SaveLoad").AddComponent<SaveLoadObjectState>();
            new GameObject("GameLocalizer").AddComponent<GameLocalizer>();

            // Prefabs: templates under an inactive holder, never live themselves.
            Transform prefabs = Make("_Prefabs", null, false).transform;
            WW_initScene init = new GameObject("_InitScene").AddComponent<WW_initScene>();
            init.sceneName = Application.loadedLevelName;
            init.linkToInputPrefab = InputPrefab(prefabs);

            GameObject listener = new GameObject("_AudioListener");
            listener.AddComponent<AudioListener>();
            listener.AddComponent<WW_AudioListener>();

            GameObject walls = new GameObject("Walls");
            walls.AddComponent<Renderer>();
            walls.transform.localScale = new Vector3(40, 12, 1);

            MenuScene.Music("Music/Game", GameArea.Catacombs);

            Elena(prefabs);
            GameCamera(walls);

            GameObject hud = new GameObject("HUD");
            ScreenMessages messages = hud.AddComponent<ScreenMessages>();
            messages.instructionsLabel = Make("Instructions", hud.transform).AddComponent<UILabel>();
            messages.shortMessageLabel = Make("ShortMessage", hud.transform).AddComponent<UILabel>();
            Inventory inventory = Make("Inventory", hud.transform).AddComponent<Inventory>();
            inventory.window = Make("InventoryWindow", inventory.transform);
            inventory.itemsLabel = Make("Items", inventory.window.transform).AddComponent<UILabel>();
            inventory.useSound = inventory.gameObject.AddComponent<AudioSource>();

            // The picture of a picked-up item, which slides in beside the camera.
            GameObject itemPicture = Make("ItemPicture", prefabs);
            itemUsedPrefab picture = itemPicture.AddComponent<itemUsedPrefab>();
            picture.itemName = Make("Name", itemPicture.transform).AddComponent<tk2dTextMesh>();
            picture.itemSprite = Make("Sprite", itemPicture.transform).AddComponent<tk2dSprite>();
            inventory.itemUsedPrefabLink = itemPicture;

            GameObject dialogBox = Make("DialogBox", prefabs);
            DialogBox box = dialogBox.AddComponent<DialogBox>();
            box.dialogName = Make("Name", dialogBox.transform).AddComponent<tk2dTextMesh>();
            box.dialogThumb = Make("Thumb", dialogBox.transform).AddComponent<tk2dSprite>();
            box.dialogText = Make("Text", dialogBox.transform).AddComponent<tk2dTextMesh>();
            DialogBoxPrefab = dialogBox;

            GameObject newEntry = Make("NewEntryBox", prefabs);
            newEntry.AddComponent<BoxCollider>();
            NewEntryBox entry = newEntry.AddComponent<NewEntryBox>();
            entry.diaryLook = Make("NewDiaryEntry", newEntry.transform);
            entry.noteLook = Make("NewNote", newEntry.transform);
            NewEntryPrefab = newEntry;
        }

        static tk2dSpriteAnimationClip Clip(string name, int frames, bool once, bool steps = false)
        {
            var clip = new tk2dSpriteAnimationClip { name = name, fps = 8, wrapMode = once ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop };
            clip.frames = new tk2dSpriteAnimationFrame[frames];
            for (int i = 0; i < frames; i++)
                clip.frames[i] = new tk2dSpriteAnimationFrame { spriteName = name + "_" + i, triggerEvent = steps && i % 2 == 0 };
            return clip;
        }

        static tk2dSpriteAnimator Animated(GameObject go, params tk2dSpriteAnimationClip[] clips)
        {
            go.AddComponent<tk2dSprite>();
            tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
            animator.Library = new tk2dSpriteAnimation { clips = clips };
            animator.DefaultClip = clips[0].name;
            animator.playAutomatically = true;
            return animator;
        }

        /// <summary>Elena's human form with the Player, her ghost, and the two effects of a form change.</summary>
        static void Elena(Transform prefabs)
        {
            GameObject ghost = new GameObject("ElenaGhost");
            ghost.transform.position = new Vector3(0, 0, WW_ZOrder.getZ(WW_ZOrder.Z.PLAYER_GHOST));
            Animated(ghost, Clip("Idle", 4, false), Clip("Fly", 4, false), Clip("towhisp", 4, true), Clip("outwhisp", 4, true));
            ghost.AddComponent<Rigidbody>();
            CapsuleCollider ghostCapsule = ghost.AddComponent<CapsuleCollider>();
            ghostCapsule.radius = WindowEntrenchedSpace.origCapsColliderRadius;
            ghostCapsule.height = WindowEntrenchedSpace.origCapsColliderHeight;

            GameObject human = new GameObject("Elena");
            human.transform.position = new Vector3(0, 0, WW_ZOrder.getZ(WW_ZOrder.Z.PLAYER_HUMAN));
            Animated(human, Clip("Idle", 4, false), Clip("Walk", 8, false, true), Clip("Run", 8, false, true), Clip("Crawl", 4, false),
                Clip("CrouchDown", 4, true), Clip("CrouchUp", 4, true), Clip("ClimbUp", 4, true), Clip("Ladder", 16, false),
                Clip("Ladder_off", 4, true), Clip("Ladder_off_back", 4, true), Clip("Stairclimb_up", 12, false),
                Clip("Stairclimb_down", 12, false), Clip("Inspect", 4, true), Clip("Startle", 4, true), Clip("Bucket", 4, true),
                Clip("Death", 8, true));
            human.AddComponent<Rigidbody>();
            // Her body is a box, which a crawl space flattens (the size Ch1_scr2_marcus1 sets back); the capsule is the ghost's.
            BoxCollider body = human.AddComponent<BoxCollider>();
            body.size = new Vector3(0.28f, 0.95625f, 8);
            body.center = new Vector3(0, -0.00625f, 0);
            Player player = human.AddComponent<Player>();
            player.ghostForm = ghost;
            player.emoteAudio = human.AddComponent<AudioSource>();
            player.glow = Make("Glow", human.transform).AddComponent<tk2dSprite>();
            player.floorAudio1 = Make("Foot1", human.transform).AddComponent<AudioSource>();
            player.floorAudio2 = Make("Foot2", human.transform).AddComponent<AudioSource>();
            player.floorClips = new AudioClip[24];
            string[] floors = { "Stone", "Indoor", "Grass" };
            for (int i = 0; i < player.floorClips.Length; i++)
                player.floorClips[i] = Resources.Load<AudioClip>("Sounds/Step" + floors[i / 8] + (i % 8));

            GameObject back = Make("AstralBackToBody", prefabs);
            Animated(back, Clip("BackToBody", 6, true));
            back.AddComponent<AniElenaAstralBackToBodyAni>();
            player.astralBackToBodyPrefab = back;
            GameObject flash = Make("WhispFlash", prefabs);
            Animated(flash, Clip("Flash", 4, true));
            flash.AddComponent<AniElenaWhispFlashAni>();
            player.whispFlashPrefab = flash;
        }

        static GameObject OnScreenButton(string name, Transform parent, GameObject controller, string message)
        {
            GameObject go = Make(name, parent);
            go.AddComponent<BoxCollider>();
            go.AddComponent<UIButton>();
            UIButtonMessage press = go.AddComponent<UIButtonMessage>();
            press.target = controller;
            press.functionName = message;
            return go;
        }

        /// <summary>
        /// The input prefab: HandlePlayerInput with the on-screen controller (joystick and the A, B, X, Y buttons, which
        /// the Moga pad's buttons also press), the gesture manager and the Moga plug-in's manager.
        /// </summary>
        static GameObject InputPrefab(Transform prefabs)
        {
            GameObject input = Make("_Input", prefabs);
            HandlePlayerInput handler = input.AddComponent<HandlePlayerInput>();
            GameObject controller = Make("VirtualController", input.transform, false);
            handler.VirtualController = controller;
            VirtualController vc = controller.AddComponent<VirtualController>();
            controller.AddComponent<HerhangiMogaToWW>();
            vc.TouchCollider = controller.AddComponent<BoxCollider>();
            vc.JoystickPanel = Make("JoystickPanel", controller.transform).AddComponent<UIPanel>();
            vc.MovementJoystick = Make("Joystick", vc.JoystickPanel.transform).AddComponent<CNAbstractController>();

            GameObject a = OnScreenButton("AButton", controller.transform, controller, "AButtonPressed");
            vc.InspectButton = a.AddComponent<Button_Use_StateController>();
            vc.InspectButton.Button = a.GetComponent<UIButton>();
            vc.InspectButton.Animation = a.AddComponent<UISpriteAnimation>();
            vc.InspectButton.Glow = Make("Glow", a.transform, false);

            OnScreenButton("BButton", controller.transform, controller, "BButtonPressed");

            GameObject x = OnScreenButton("XButton", controller.transform, controller, "XButtonPressed");
            vc.ChangeFormButton = x.AddComponent<Button_ChangeForm_StateController>();
            vc.ChangeFormButton.Button = x.GetComponent<UIButton>();
            vc.ChangeFormButton.Animation = x.AddComponent<UISpriteAnimation>();
            vc.ChangeFormButton.RedGlow = Make("RedGlow", x.transform).AddComponent<UISprite>();
            vc.ChangeFormButton.BlueGlow = Make("BlueGlow", x.transform).AddComponent<UISprite>();

            GameObject y = OnScreenButton("YButton", controller.transform, controller, "YButtonPressed");
            vc.InventoryButton = y.AddComponent<Button_Inventory_StateController>();
            vc.InventoryButton.Glow = Make("Glow", y.transform);
            FadeInFadeOut fade = vc.InventoryButton.Glow.AddComponent<FadeInFadeOut>();
            fade.WidgetToFade = vc.InventoryButton.Glow.AddComponent<UISprite>();
            fade.WidgetToFade.color = new Color(1, 1, 1, 0);

            Make("GestureManager", input.transform).AddComponent<HerhangiGestureManager>();
            Make("MogaControllerManager", input.transform).AddComponent<Moga_ControllerManager>();
            return input;
        }
    }
}
