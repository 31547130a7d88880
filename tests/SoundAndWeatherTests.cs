/*
 * Tests the audio and weather components in a level entered through EnterLevel. A MusicManager
 * layers its stem sources as Elena crosses a music zone, and a sound area's volume follows her
 * distance from it. Rain depends on the chapter saved before the level is built. The garden
 * weather turns windy once a saved object says the scare happened. A guest-house arm tracks Elena
 * as she passes under it. Each test wires its objects in the level builder, moves Elena with Tilt,
 * lets time pass with Host.Advance and then reads the components' public fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SoundAndWeatherTests : PlayTestBase
    {
        static SettingsEventHandler Settings { get { return LevelLoader.Current.Settings.GetComponent<SettingsEventHandler>(); } }

        /// <summary>The mansion's music: a base stem and two more that the place brings in.</summary>
        static MusicManager MansionMusic()
        {
            GameObject music = new GameObject("_MusicManager");
            MusicManager manager = music.AddComponent<MusicManager>();
            manager.myGameArea = GameArea.Mansion;
            // stemAudioSources and stems are parallel arrays indexed by stem number.
            // respawnArrangement turns on stem 0 only, which is the only stem expected to play on
            // arrival.
            manager.stemAudioSources = new AudioSource[3];
            manager.stems = new Stem[3];
            for (int i = 0; i < 3; i++)
            {
                // Each stem source is a child of the manager object and loops its own clip.
                manager.stemAudioSources[i] = new GameObject("Stem" + i) { transform = { parent = music.transform } }.AddComponent<AudioSource>();
                manager.stemAudioSources[i].clip = Resources.Load<AudioClip>("Music/Mansion" + i);
                manager.stemAudioSources[i].loop = true;
                manager.stems[i] = new Stem();
            }
            manager.respawnArrangement = new[] { true, false, false };
            return manager;
        }

        [Fact]
        public void AMusicZoneBringsInAStemTheSettingsSetTheStemsVolumeAndASoundAreaIsLoudestAtItsSource()
        {
            MusicManager music = null;
            TriggerSoundArea fountain = null;
            EnterLevel(() =>
            {
                music = MansionMusic();
                TriggerMusicChange zone = Zone<TriggerMusicChange>("Hallway", 3, 1);
                // Reversable means crossing the zone again undoes its change, which the test
                // checks by walking back through it.
                zone.retriggerBehavior = TriggerMusicChange.MusicTriggerType.Reversable;
                // The two arrays pair up: stem 1 is set on. Stem 2 is never touched, so it must
                // stay silent throughout.
                zone.stemsToChange = new[] { 1 };
                zone.changesToMakeToStems = new[] { true };
                fountain = Zone<TriggerSoundArea>("Fountain", 8, 4);
                fountain.horizontalOnly = true;
                fountain.soundClips = new[] { Resources.Load<AudioClip>("Sounds/Fountain") };
            });
            // The builder lambda has run by now, so music refers to the manager in the loaded
            // level.
            AudioSource[] stems = music.stemAudioSources;
            Host.Advance(1.5f);
            Assert.True(stems[0].isPlaying);
            Assert.False(stems[1].isPlaying);

            Tilt(1, 0, 1);
            Host.Advance(1.5f);
            Assert.True(stems[1].isPlaying);
            Assert.InRange(stems[1].volume, 1, 1.02f);
            Assert.False(stems[2].isPlaying);

            LevelLoader.Current.OpenPause();
            Host.Advance(0.3f);
            Click("SettingsButton");
            // The music slider drives every stem's source, the one the zone brought in as well as
            // the base stem.
            Settings.MusicSlider.value = 0.4f;
            Assert.Equal(0.4f, stems[0].volume, 3);
            Assert.Equal(0.4f, stems[1].volume, 3);
            Click("BackButton");
            // Yes keeps the setting, and the second Back leaves the pause menu so play resumes.
            Click("YesButton");
            Click("BackButton");

            // Back through the zone: the stem it brought in goes.
            Tilt(-1, 0, 1);
            Tilt(1, 0, 1);
            Host.Advance(3);
            Assert.False(stems[1].isPlaying);
            Assert.True(stems[0].isPlaying);

            // Elena approaches the fountain zone at x 8. Its source plays once she is near and
            // must be at least 0.3 louder after she walks closer. It has stopped once she has
            // walked on past.
            Tilt(1, 0, 1.2f);
            Assert.True(fountain.audioSourceLink.isPlaying);
            float far = fountain.audioSourceLink.volume;
            Tilt(0.5f, 0, 0.6f);
            // The message reports both volumes if the check fails.
            Assert.True(fountain.audioSourceLink.volume > far + 0.3f, far + " then " + fountain.audioSourceLink.volume);
            Tilt(1, 0, 2);
            Assert.False(fountain.audioSourceLink.isPlaying);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void InChapterFourOutdoorsItRainsWithLightningAndThunderAndInChapterThreeItDoesNot()
        {
            // The builder lambda captures this local and reads it each time the level is built.
            // Changing it to Chapter 3 before the reload makes the second build save that chapter
            // instead.
            string chapter = "Chapter 4";
            EnterLevel(() =>
            {
                // The chapter the level is entered in, as the game saved it.
                PlayerPrefs.SetString("Player0_Chapter", chapter);
                new GameObject("_Weather").AddComponent<WW_Manage_rain>().isOutsideScene = true;
            });
            // The rain object is looked up under the game camera after the level starts.
            WW_rain rain = GameObject.Find("_GameCamera/Rain").GetComponent<WW_rain>();
            Assert.True(rain.rainAudioSource.isPlaying);
            Assert.True(rain.rainParticle.isPlaying);
            Assert.False(rain.l.enabled);
            float waited = 0;
            // Steps one frame at a time until the lightning light turns on. The wait is capped at
            // rain.offMax seconds so the loop always ends; if the light never comes on, the next
            // assert fails.
            while (!rain.l.enabled && waited < rain.offMax)
            {
                Host.Step();
                waited += Host.FrameTime;
            }
            Assert.True(rain.l.enabled);
            // 1.8 seconds later the flash is over, and exactly one sound, Thunder, has played.
            Host.Advance(1.8f);
            Assert.False(rain.l.enabled);
            Assert.Equal(new[] { "Thunder" }, Host.PlayedSounds);

            chapter = "Chapter 3";
            // Reloading reruns the builder with Chapter 3 saved, and then neither the rain audio
            // nor the particles play.
            Host.LoadLevel("Room");
            Host.Step();
            rain = GameObject.Find("_GameCamera/Rain").GetComponent<WW_rain>();
            Assert.False(rain.rainAudioSource.isPlaying);
            Assert.False(rain.rainParticle.isPlaying);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheGardenIsCalmUntilTheScareIsSavedThenWindyWithLeavesAndEmbers()
        {
            weather_garden weather = null;
            EnterLevel(() =>
            {
                weather = new GameObject("GardenWeather").AddComponent<weather_garden>();
                weather.gameObject.AddComponent<AudioSource>();
                weather.leaves = new GameObject("Leaves").AddComponent<ParticleSystem>();
                // The builder sets 30, but the first check expects 10. The calm garden sets its
                // own rate when the level starts.
                weather.leaves.emissionRate = 30;
                weather.emberPart = new GameObject("Embers").AddComponent<ParticleSystem>();
                weather.windObject = new GameObject("Wind");
            });
            Assert.Equal(10, weather.leaves.emissionRate);
            Assert.False(weather.windObject.activeSelf);
            Assert.False(Player.isScared);

            // Writing the saved value for UID 251 before the reload is what turns the garden
            // windy. The reloaded builder assigns weather again, so the asserts read the new
            // component.
            PlayerPrefs.SetString("pl_0_obj251", "y");
            Host.LoadLevel("Room");
            Host.Step();
            Assert.Equal(50, weather.leaves.emissionRate);
            Assert.True(weather.windObject.activeSelf);
            Assert.True(weather.emberPart.isPlaying);
            Assert.True(weather.audio.isPlaying);
            // The same saved value also makes Elena scared, as it does in the garden dig.
            Assert.True(Player.isScared);
        }

        [Fact]
        public void AGuestHouseArmFacesElenaAndRisesWhileSheIsUnderIt()
        {
            guesthouse_arm arm = null;
            EnterLevel(() =>
            {
                arm = new GameObject("Arm").AddComponent<guesthouse_arm>();
                // The arm hangs at x 3, 0.8 above the ground, with a trigger collider that notices
                // Elena underneath.
                arm.transform.position = new Vector3(3, 0.8f, 0);
                arm.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                arm.animator = arm.gameObject.AddComponent<tk2dSpriteAnimator>();
                // The library only needs clips named Reach0 to Reach3 for the arm to find.
                arm.animator.Library = new tk2dSpriteAnimation { clips = Enumerable.Range(0, 4).Select(i => new tk2dSpriteAnimationClip { name = "Reach" + i }).ToArray() };
            });
            float rest = arm.transform.position.y;
            // Before Elena passes, the arm is unflipped and tilted between 15 and 35 degrees.
            Assert.Equal(1, arm.transform.localScale.x);
            Assert.InRange(arm.transform.eulerAngles.z, 15, 35);
            // After a second of walking right, Elena is under the arm, which has risen by 0.32.
            Tilt(1, 0, 1);
            Assert.Equal(rest + 0.32f, arm.transform.position.y, 3);
            // Once she is past, the arm drops back to rest, flips its x scale to -1 and tilts the
            // other way, to between 325 and 345 degrees.
            Tilt(1, 0, 1);
            Assert.Equal(rest, arm.transform.position.y, 3);
            Assert.Equal(-1, arm.transform.localScale.x);
            Assert.InRange(arm.transform.eulerAngles.z, 325, 345);
            Assert.Empty(Host.Errors);
        }
    }
}
