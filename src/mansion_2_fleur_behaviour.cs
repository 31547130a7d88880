/*
 * On the first Update, this sets up Fleur's dialog from its saved state and the inventory, and it
 * reacts when the dialog ends. A saved gavering state hides the ghost root. Holding the love
 * letter turns the dialog into FLEUR2, which needs that item. A null state marks a first talk and
 * disables the furniture until the talk ends. Finishing FLEUR2 saves gavering and runs
 * fleurLeaves, a timed sequence that uses the ring, checks both secret symbols, removes the ghost,
 * whisp and dialog, and starts Elena's dialog.
 */
using System;
using UnityEngine;

[Serializable]
public class mansion_2_fleur_behaviour : TriggerDialogFinished
{
    /// <summary>
    /// False until the first Update runs the setup, which needs the diag fetched in Start.
    /// </summary>
    private bool started;

    private TriggerDialog diag;

    public ItemPickup linkToWorthamRingItem;

    public TriggerSecretSymbol linkToSecretSym1;

    public TriggerSecretSymbol linkToSecretSym2;

    public GameObject clairGhostRoot;

    public TriggerGhost fleurTriggGhost;

    public GameObject fleurWhisp;

    public TriggerDialog fleurDialog;

    public TriggerAmulet fleurAmulet;

    public ParticleSystem fleurParticles;

    public GameObject fleurParticlesObj;

    public bool justGotRing;

    public bool haveReadMessage;

    public GameObject linkToWinePuzzle;
    
	public GameObject linkToNoteBeforeTunnel;
	
	public TriggerMovable linkToFurniture;
	
	public TriggerDialog elenaDialog;

    public virtual void Start()
    {
        diag = GetComponent<TriggerDialog>();
    }

    public virtual void Update()
    {
        if (!started)
        {
            started = true;

            if (diag.saveMe.getState() == "gavering")
            {
                clairGhostRoot.SetActive(false);
            }
            else if (Inventory.getInvItem(ItemPickup.itemType.LOVELETTER.ToString(), true))
            {
                diag.dialogID = "FLEUR2";
                diag.needItemToActivate = true;
                diag.itemUsedToActivate = ItemPickup.itemType.LOVELETTER.ToString();
                diag.FinishDiagItemYes = this;
            }
            else if (diag.saveMe.getState() == null)
            {
                //set didn't talk with fleur
                Debug.Log(":GAME First talk with Fleur.");
                linkToFurniture.isActive = false;
                diag.needItemToActivate = false;
                diag.FinishDiag = this;
            }
        }

        // After fleurLeaves sets justGotRing, each press of the form-change key or U shows a
        // reminder message, until haveReadMessage becomes true.
        if (justGotRing)
        {
            if (!haveReadMessage)
            {
                if (HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_CHANGEFORM || HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_U)
                {
                    ScreenMessages.showShortMessage("INSPECT_MANSION2_READSECRETFIRST_PLEASE");
                }
            }
        }
    }

    public override void dialogFinished()
    {
        if (diag.dialogID == "FLEUR2")
        {
            diag.saveMe.saveState("gavering");
            StartCoroutine(fleurLeaves());
        }
        else
        {
            // Only a first talk, with the state still null, saves dialoged_once and turns the
            // furniture back on. Later talks just return control to the player.
            if (diag.saveMe.getState() == null)
            {
                diag.saveMe.saveState("dialoged_once");
                linkToFurniture.isActive = true;
            }

            Player.disableInputAndCollision(false);
        }
    }

    /// <summary>
    /// The waits add up to 7.5 seconds (1 + 2.5 + 1.5 + 1 + 1.5). Unlike the other branch of
    /// dialogFinished, this path does not call Player.disableInputAndCollision(false).
    /// </summary>
    public virtual System.Collections.IEnumerator fleurLeaves()
    {
        yield return new WaitForSeconds(1f);
        linkToWorthamRingItem.humanUsesItem();
        linkToNoteBeforeTunnel.SetActive(true);
        linkToSecretSym1.checkIfGotRing();
        linkToSecretSym2.checkIfGotRing();
        yield return new WaitForSeconds(2.5f);
        fleurTriggGhost.deactivateTrigger();
        fleurTriggGhost.isActive = false;
        yield return new WaitForSeconds(1.5f);
        fleurWhisp.SetActive(false);
        fleurParticles.Play(true);
        fleurParticlesObj.audio.Play();
        yield return new WaitForSeconds(1f);
        fleurDialog.deactivateTrigger();
        fleurDialog.isActive = false;
 
        yield return new WaitForSeconds(1.5f);
        Player.canSwitchForm = false;
        justGotRing = true;
        linkToWinePuzzle.SetActive(true);

        elenaDialog.activateTrigger(); //activate last good dialog with Elena
        fleurAmulet.isActive = false; //deactivate "taking" Amulet script
        //gain achievement
        SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_9.ToString());
    }
}
