/*
 * Plays CreatureX and the ghost characters inside small built rooms and checks their movement,
 * animation clips, visibility, sounds and effect on Elena as game time advances. Animated builds
 * tk2d animators from a list of clip names. Creature assembles the creature's body, sound sources,
 * sound zone and rally points, and each test places it inside EnterLevel's setup. The assertions
 * read positions and clip names after fixed spans of time, so they depend on the speeds and
 * timings in the game code.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CreatureTests : PlayTestBase
    {
        /// <summary>An animator with four-frame clips; a name ending in "!" plays once.</summary>
        static tk2dSpriteAnimator Animated(GameObject go, params string[] clips)
        {
            tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
            animator.Library = new tk2dSpriteAnimation
            {
                clips = clips.Select(c => new tk2dSpriteAnimationClip
                {
                    name = c.TrimEnd('!'),
                    wrapMode = c.EndsWith("!") ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop,
                    fps = 8,
                    frames = Enumerable.Range(0, 4).Select(i => new tk2dSpriteAnimationFrame()).ToArray()
                }).ToArray()
            };
            animator.DefaultClip = animator.Library.clips[0].name;
            return animator;
        }

        /// <summary>
        /// Creature X: its body at x, walking right, between rally points at the given x, with its sounds. The body has no
        /// collider: nothing in these rooms turns it, and it finds Elena by its rays.
        /// </summary>
        static CreatureX Creature(float x, params float[] points)
        {
            CreatureX creature = new GameObject("CreatureX").AddComponent<CreatureX>();
            // The hit mask is built from Elena's layer, so Elena must already exist when this
            // runs, as she does inside EnterLevel's setup.
            creature.creatureHitMask = 1 << GameObject.Find("Elena").layer;
            GameObject body = new GameObject("Body");
            body.transform.parent = creature.transform;
            body.transform.position = new Vector3(x, 0, 0);
            // The body starts on the CreatureX layer; the light test expects it to move to
            // CreatureXVisible when it is lit.
            body.layer = LayerMask.NameToLayer("CreatureX");
            body.AddComponent<Rigidbody>();
            creature.creatureObj = body;
            creature.creatureSprite = body.AddComponent<tk2dSprite>();
            // The three turn clips and falling play once, while walk, walk_fast and hide loop;
            // walk is the default clip.
            creature.creatureSpriteAni = Animated(body, "walk", "walk_fast", "turn_front_out!", "turn_front_in!", "turn_out!", "hide", "falling!");
            creature.moveDirection = new Vector2(1, 0);
            CreatureX_obj sounds = body.AddComponent<CreatureX_obj>();
            sounds.creatureParent = creature;
            sounds.creatureWalkIdle = body.AddComponent<AudioSource>();
            sounds.creatureWalkRun = body.AddComponent<AudioSource>();
            sounds.creatureKillElena = body.AddComponent<AudioSource>();
            sounds.creatureInsideWall = body.AddComponent<AudioSource>();
            // The sound zone is centred on the body's x and parented to the body, so it follows
            // the creature.
            sounds.linkToSoundArea = Zone<TriggerSoundArea>("CreatureSound", x, 6);
            sounds.linkToSoundArea.transform.parent = body.transform;
            sounds.linkToSoundArea.soundClips = new AudioClip[1];
            // Rally points are made in the order given and named RP0, RP1 and so on, so
            // rallyPoints[0] sits at the first x passed.
            creature.rallyPoints = points.Select((p, i) =>
            {
                GameObject point = new GameObject("RP" + i);
                point.transform.parent = creature.transform;
                point.transform.position = new Vector3(p, 0, 0);
                return point.AddComponent<CreatureX_RP>();
            }).ToArray();
            return creature;
        }

        [Fact]
        public void TheCreaturePatrolsShowsInTheLightAndKillsElenaOnSightWhoComesBackAtHerDoor()
        {
            CreatureX creature = null;
            EnterLevel(() =>
            {
                TriggerChangeScene door = Zone<TriggerChangeScene>("BackDoor", -3, 1);
                door.myDoorId = 2;
                door.sceneToLoad = "Hall";
                // The body starts at x 6 and patrols between rally points at 9 and 1; the lamp is
                // at 5 and the back door at -3.
                creature = Creature(6, 9, 1);
                CreatureXTriggerShine light = new GameObject("Lamp").AddComponent<CreatureXTriggerShine>();
                light.transform.position = new Vector3(5, 0, 0);
                light.transform.localScale = new Vector3(2, 2, 1);
                light.horizontalOnly = true;
            });
            // Door id 2 matches the back door, so after dying Elena comes back at x -3.
            PlayerPrefs.SetInt("Player0_DoorId", 2);
            Transform body = creature.creatureObj.transform;
            Host.Advance(2);
            // After 2 s walking right from 6, the body is between 7.2 and 7.6, roughly 0.7 units a
            // second.
            Assert.InRange(body.position.x, 7.2f, 7.6f);
            Assert.Equal("walk", creature.creatureSpriteAni.CurrentClip.name);
            // Outside the light the sprite is fully opaque.
            Assert.Equal(1, creature.creatureSprite.color.a);

            // At the far point it turns and walks back into the lamp's light.
            Host.Advance(3.5f);
            // The turn shows both as a mirrored x scale and as a reversed move direction.
            Assert.Equal(-1, body.localScale.x);
            Assert.Equal(-1, creature.moveDirection.x);
            Host.Advance(4.5f);
            Assert.InRange(body.position.x, 5, 6);
            Assert.Equal("walk", creature.creatureSpriteAni.CurrentClip.name);
            // Inside the lamp's area the body is on the visible layer and its sprite is partly
            // transparent.
            Assert.Equal(LayerMask.NameToLayer("CreatureXVisible"), body.gameObject.layer);
            Assert.InRange(creature.creatureSprite.color.a, 0.01f, 0.8f);

            // Two seconds of tilting right brings Elena into the creature's rays, which kills her
            // and stops the creature.
            Tilt(0.5f, 0, 2);
            Host.Advance(1);
            Assert.True(Player.isDead);
            Assert.False(creature.isActive);
            Assert.True(creature.creatureX_component.creatureKillElena.isPlaying);
            // Waiting Player.dieTime respawns Elena at the back door. The creature is then looked
            // up again by name instead of through the reference held from before.
            Host.Advance(Player.dieTime);
            Assert.Equal(-3, ElenaX);
            Assert.False(Player.isDead);
            Assert.True(GameObject.Find("CreatureX").GetComponent<CreatureX>().isActive);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheCreatureStaysInItsHoleWhileElenaHoldsTheFloorSwitchDownAndComesOutWhenSheStepsOff()
        {
            CreatureX creature = null;
            GameObject crate = null;
            EnterLevel(() =>
            {
                // Rally points are at 9 and then 3; the first, at 9, gets the hole action, which
                // runs when the creature arrives there.
                creature = Creature(6, 9, 3);
                TriggerFloorSwitch plate = Zone<TriggerFloorSwitch>("Plate", 0, 2);
                plate.graphics = new GameObject("PlateUp");
                crate = new GameObject("Crate");
                crate.AddComponent<Animation>();
                crate.AddComponent<AudioSource>();
                creatureX_man25_rp0_arrive hole = creature.rallyPoints[0].gameObject.AddComponent<creatureX_man25_rp0_arrive>();
                hole.triggerFloorSwitch = plate;
                hole.crateWithAnimation = crate;
                creature.rallyPoints[0].actionOnArrive = hole;
            });
            // After 5.5 s the creature has reached point 9 and hidden: it is inactive, plays hide,
            // and its sound zone has switched to the inside-wall source.
            Host.Advance(5.5f);
            Assert.Equal("hide", creature.creatureSpriteAni.CurrentClip.name);
            Assert.False(creature.isActive);
            Assert.Same(creature.creatureX_component.creatureInsideWall, creature.creatureX_component.linkToSoundArea.audioSourceLink);
            // Eight more seconds with Elena standing on the plate at 0: the creature stays hidden
            // and the crate's sound keeps playing.
            Host.Advance(8);
            Assert.Equal("hide", creature.creatureSpriteAni.CurrentClip.name);
            Assert.True(crate.audio.isPlaying);

            // Stepping off the plate to the right stops the crate sound and lets the creature out,
            // walking left from 9 towards point 3.
            Tilt(1, 0, 1);
            Host.Advance(1);
            Assert.False(crate.audio.isPlaying);
            Assert.True(creature.isActive);
            Assert.Equal(-1, creature.moveDirection.x);
            Assert.True(creature.creatureObj.transform.position.x < 9);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AGhostShowsAsElenaComesTheBooHidesWhenFacedAndChasesBehindAndTheWalkingGhostTurnsOnItsEvent()
        {
            TriggerGhost npc = null;
            boo_script boo = null;
            Transform walker = null;
            EnterLevel(() =>
            {
                // The ghost zone is at x 3 with width 2; the whisp sprite idles until Elena comes
                // in.
                npc = Zone<TriggerGhost>("Ghost", 3, 2);
                // The nested initializer sets the new object's transform parent, which keeps the
                // sprite under the trigger.
                npc.ghostSpriteGhost = new GameObject("GhostSprite") { transform = { parent = npc.transform } };
                Animated(npc.ghostSpriteGhost, "New Clip");
                npc.ghostSpriteWhisp = new GameObject("WhispSprite") { transform = { parent = npc.transform } };
                Animated(npc.ghostSpriteWhisp, "Animation_Whisp_Idle", "Animation_Whisp_Flash!");
                npc.whispToGhostSnd = npc.ghostSpriteGhost.AddComponent<AudioSource>();
                npc.ghostToWhispSnd = npc.ghostSpriteWhisp.AddComponent<AudioSource>();

                // Boo sits at x 9, ahead of Elena, with Idle, Hide and Chase clips.
                boo = new GameObject("Boo").AddComponent<boo_script>();
                boo.transform.position = new Vector3(9, 0, 0);
                boo.animator = Animated(boo.gameObject, "Idle", "Hide", "Chase");
                boo.gameObject.AddComponent<tk2dSprite>();

                // The walking ghost's trigger is far to the left at -10, out of Elena's path, and
                // is saved under UID 70.
                ch1_gh2_moving_ghost_dialog talker = Zone<ch1_gh2_moving_ghost_dialog>("Wanderer", -10, 1);
                talker.gameObject.AddComponent<SaveThisObject>().myUID = "70";
                talker.gameObject.AddComponent<TriggerDialog_save>();
                walker = talker.ghost = new GameObject("WandererSprite").transform;
                walker.position = new Vector3(-10, 0, 0);
                walker.gameObject.AddComponent<ghost_walkingaround_script>().ghostTrigg = talker;
                // The new Animation's walk state gets an event at 1 s that calls turn on the
                // walker.
                walker.gameObject.AddComponent<Animation>()["walk"].clip.AddEvent(new AnimationEvent { functionName = "turn", time = 1 });
                walker.animation.Play();    // the walk clip plays automatically; its event turns the ghost
            });
            Host.Advance(1);
            // The walker moves right for one second, from -10 to about -9.5. The event then turns
            // it, and one more second brings it back to -10 facing left.
            Assert.InRange(walker.position.x, -9.6f, -9.4f);
            Host.Advance(1);
            Assert.InRange(walker.position.x, -10.1f, -9.9f);
            Assert.Equal(-1, walker.localScale.x);

            // Tilting into the ghost zone starts the whisp's flash clip. After 0.6 s, past that
            // half-second clip, the ghost sprite shows and its sound plays.
            Tilt(0.5f, 0, 1.5f);
            Assert.Equal("Animation_Whisp_Flash", npc.ghostSpriteWhisp.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
            Host.Advance(0.6f);
            Assert.True(npc.ghostSpriteGhost.activeSelf);
            Assert.False(npc.ghostSpriteWhisp.activeSelf);
            Assert.True(npc.whispToGhostSnd.isPlaying);
            // Walking on out of the zone hides the ghost and plays the back-to-whisp sound at
            // once.
            Tilt(1, 0, 1);
            Assert.False(npc.ghostSpriteGhost.activeSelf);
            Assert.True(npc.ghostToWhispSnd.isPlaying);
            Host.Advance(0.6f);
            Assert.Equal("Animation_Whisp_Idle", npc.ghostSpriteWhisp.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);

            // After X is pressed, walking right towards Boo while facing it makes it hide. Turning
            // away for 0.1 s and waiting a second then makes it chase, moving left after Elena.
            Click("XButton");
            Tilt(1, 0, 0.5f);
            Assert.Equal("Hide", boo.animator.CurrentClip.name);
            float x = boo.transform.position.x;
            Tilt(-1, 0, 0.1f);
            Host.Advance(1);
            Assert.Equal("Chase", boo.animator.CurrentClip.name);
            Assert.True(boo.transform.position.x < x);
            Assert.Empty(Host.Errors);
        }
    }
}
