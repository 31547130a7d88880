using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;

[Serializable]
public class Ch1_scr2_marcus1 : TriggerBasic
{

    public tk2dSprite linkToCrypt; // to activate matches and to switch door sprite (change sprites)
    public GameObject linkToMarcus;

    public GameObject linkToMarcusLight;
    public tk2dSprite linkToMarcusSprite;
    public TriggerAmulet linkToMArcusAmulet;

    public TriggerSwitch doorSwitch;
    public Ch1_scr2_marcus1_switch_use doorSwitchUse;

    public AudioSource marcusApproachLoop;
    public AudioSource cryptOpenSound;
    public AudioSource endSound;
    public AudioSource escapeSound;

    public TriggerChangeScene respawnDoorAfterDeath; // door to change opened door status on death

    // close fog of war on escape
    public FogOfWar_element fogOfWarCrypt;

    // show dialog after escape
    public TriggerDialog flyingHawkDialog;

    // EQ effect
    public ParticleSystem marcusEarthquakeFX;

    // Marcus grave after EQ
    public GameObject marcusGraveAfterEQ;

    #region STANDARD TRIGGER: START, TRIGGER ENTER
    public override void Start()
    {
        // No button is needed: the scene starts on walking in, so no prompt text is shown.
        myButton = HandlePlayerInput.KEY_TRIGGER_NA;
        myButtonMsg = string.Empty;
    }

    public override bool triggerEnter()
    {
        // check trigger is NOT active, and player has amulet
        if (base.triggerEnter() && Inventory.getInvItem(ItemPickup.itemType.KEYCRESCENT.ToString(), true))
        {
            // remember to respown at this door
            PlayerPrefs.SetInt("Player" + SavedSettings.PlayerId + "_DoorId", respawnDoorAfterDeath.myDoorId);

            // Saved before the scene plays, so reloading after a death skips this trigger instead
            // of replaying the opening.
            this.GetComponent<SavedData>().dispatchEvent("done");
            this.destroy();

            audioSourceLink.Play();

            // Closing the door switch while markAsMarcusChasingMe is set makes the switch script
            // drop possession at once, without its usual half-second wait. The flag is set first:
            // the switch's possession check reads it at once, in the coroutine's first step.
            doorSwitchUse.markAsMarcusChasingMe = true;
            doorSwitch.TriggerSwitchDown();

            // Input stays off until fadeAndGoAway or death; the later steps only run as
            // coroutines.
            Player.disableInputAndCollision(true);
            Player.changeAnimation("Idle");

            MyCamera.shakeCamera(0.02f, 2, 0);
            MyCamera.darkenCamera(0.4f, 0.2f, 0.5f, 0.3f, 1);
            StartCoroutine(startGhostAni());

            return true;
        }
        return false;
    }
    #endregion STANDARD TRIGGER: START, TRIGGER ENTER

    #region OPEN DOOR & GHOST START
    /// <summary>
    /// Timeline: 2 s of shaking, 2 s more, crypt sound and single music track, 3 s later the door
    /// opens and the ghost appears.
    /// </summary>
    public virtual IEnumerator startGhostAni()
    {
        yield return new WaitForSeconds(2);

        MyCamera.shakeCamera(0.03f, 2, 0);
        MyCamera.darkenCamera(1, 4.7f, 0.2f, 0.5f, 1);

        yield return new WaitForSeconds(2);

        cryptOpenSound.Play();

        // SET ARRANGEMENT - SINGLE MUSIC TRACK
        GameObject theMusicManagerObj = GameObject.FindGameObjectWithTag("MusicManager");
        // The music manager may be absent from the scene, so the track change is skipped rather
        // than failing.
        if (theMusicManagerObj)
        {
            MusicManager theMusicManager = (MusicManager)theMusicManagerObj.GetComponent(typeof(MusicManager));
            theMusicManager.ChangeArrangement(1, false);
        }

        yield return new WaitForSeconds(3);

        linkToCrypt.SetSprite("open");

        fogOfWarCrypt.isActive = false;

        // Duration 2000 keeps the shake and darkening on for the whole chase; both are ended by
        // shakeCameraStop on capture or escape.
        MyCamera.shakeCamera(0.017f, 2000, 0);
        MyCamera.darkenCamera(0.15f, 2000, 0.01f, 0.01f, 0.01f);

        linkToMarcus.SetActive(true);

        marcusApproachLoop.Play();

        // Forced running is how the player flees; both flags are cleared only in fadeAndGoAway.
        Player.isScared = true;
        Player.isForcedToRunNow = true;

        yield return new WaitForSeconds(0.5f);

        // Abs makes the flip work whichever way she faced; negating x turns her left toward the
        // ghost for the startle, then the original facing is restored after 1.3 s.
        float elenasScale = Mathf.Abs(Player.humanFormObject.transform.localScale.x);
        float elenasLeftScale = -elenasScale;
        Player.humanFormObject.transform.localScale = new Vector3(elenasLeftScale, Player.humanFormObject.transform.localScale.y, Player.humanFormObject.transform.localScale.z);
        Player.changeAnimation("Startle", true, true);

        yield return new WaitForSeconds(1.3f);

        Player.humanFormObject.transform.localScale = new Vector3(elenasScale, Player.humanFormObject.transform.localScale.y, Player.humanFormObject.transform.localScale.z);
    }
    #endregion OPEN DOOR & GHOST START

    #region GHOST TOUCHES PLAYER
    /// <summary>
    /// Called once by Ch1_scr2_marcus2, which then sets stopMarcus so it is never called again.
    /// </summary>
    public virtual void marcusCaughtMe()
    {
        marcusApproachLoop.Stop();
        MyCamera.shakeCameraStop();

        endSound.Play();

        StartCoroutine(Player.die());
    }
    #endregion GHOST TOUCHES PLAYER

    #region PLAYER RUNS AWAY
    // Marcus runs away EQ
    public virtual IEnumerator elenaRanAway()
    {
        MyCamera.shakeCameraStop();
        // Stop the long chase shake first so this short 2.5 s earthquake shake replaces it instead
        // of stacking.
        MyCamera.shakeCamera(0.09f, 2.5f, 0);

        // SHOW EQ
        marcusEarthquakeFX.Play();
        marcusEarthquakeFX.gameObject.audio.Play();

        // SHOW GRAVE
        marcusGraveAfterEQ.SetActive(true);

        // Input is locked while the earthquake plays and released in fadeAndGoAway.
        Player.disableInputAndCollision(true);

        yield return new WaitForSeconds(0.7f);

        // FOG OF WAR
        fogOfWarCrypt.isActive = true;

        // SHOW DIALOG
        flyingHawkDialog.isActive = true;

        // ESCAPE
        marcusApproachLoop.volume -= 0.4f;

        // Started as a separate coroutine so its waits do not hold this one open.
        StartCoroutine(fadeAndGoAway());
    }
    #endregion PLAYER RUNS AWAY

    #region FADE OUT MARCUS LIGHT & TRIGGER
    public virtual IEnumerator fadeAndGoAway()
    {
        // STOP MARCUS and FADE OUT
        linkToMarcusLight.animation.Stop();
        // Light and sprite alpha both tween to zero over 1 s, so the ghost fades before it is
        // deactivated 1.1 s later.
        HOTween.To(linkToMarcusLight.GetComponent<Light>(), 1f, "intensity", 0);
        HOTween.To(linkToMarcusSprite, 1f, "color", new Color(1f, 1f, 1f, 0f));

        yield return new WaitForSeconds(0.5f);

        Player.disableInputAndCollision(false);
        Player.isScared = false;
        Player.isForcedToRunNow = false;

        // SET PLAYER COLLIDER BACK TO NORMAL SIZE (ENLARGED AS TEST WHILE MARCUS IS IN EDITOR SCENE)
        BoxCollider plColl = Player.humanFormObject.GetComponent<BoxCollider>();
        // Fixed player collider values, written back here because the chase scene uses an enlarged
        // collider.
        plColl.center = new Vector3(0.0f, -0.006249994f, 0.0f);
        plColl.size = new Vector3(0.28f, 0.95625f, 8);

        // SOUND
        marcusApproachLoop.Stop();
        escapeSound.Play();

        yield return new WaitForSeconds(0.6f);

        // Disabled before triggerExit so leaving the amulet trigger shows no exit message.
        linkToMArcusAmulet.isActive = false; // not to show left message..
        linkToMArcusAmulet.triggerExit();

        // ELENA RAN AWAY
        linkToMarcus.SetActive(false);

        yield return new WaitForSeconds(1);

        // UNLOCK ACHIEVEMENT
        SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.ACH_NONREALITY.ToString());
    }
    #endregion #region FADE OUT MARCUS LIGHT & TRIGGER
}
