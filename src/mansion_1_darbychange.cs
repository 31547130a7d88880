/*
 * Sets up a Darby dialog from saved progress and runs scripted events when that dialog ends. On
 * the first Update after started is set, it reads the saved state of the attached TriggerDialog,
 * plus one SavedData slot and the inventory. It then rewrites the dialog ID, the item requirement
 * and the finish callback. dialogFinished opens the trophy room stairs and branches on the dialog
 * ID to save progress, cue the skyflower dialog or start darbyGone. skyflowerGone is started from
 * another script; it saves "skyflowerGONE" and re-arms started, so the next Update switches to
 * DARBY4.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mansion_1_darbychange : TriggerDialogFinished {
	
	/// <summary>
	/// One-shot flag. Update runs the state check only on a frame where it is true, and clears it
	/// at once.
	/// </summary>
	bool started;
	/// <summary>
	/// This is the TriggerDialog on the same GameObject. Update rewrites its dialogID, item fields
	/// and finish callbacks.
	/// </summary>
	TriggerDialog diag;
	
	//skyflower stuff
	public GameObject skyflower;
	public ParticleSystem skyflowerParticle;
	public TriggerGhost skyflowerTriggGhost;
	public GameObject skyflowerWhisp;
	
	//darby stuff
	public GameObject darby;
	public ParticleSystem darbyParticle;
	public TriggerGhost darbyTriggGhost;
	public TriggerDialog darbyDialog;
	public GameObject darbyWhisp;
	public TriggerAmulet darbyAmulet;
	
	//elevator stuff
	public TriggerChangeScene elevatorDoorChScene;
	public tk2dSpriteAnimator elevDoorAniL;
	public tk2dSpriteAnimator elevDoorAniR;
	
	//notes
	public TriggerNote darbyIntroductionNote;
	public TriggerNote darbyGotShirtNote;
	
	
	public GameObject enableTropyRoomStairObj1;
	public GameObject disableTrophyRoomBlockTrigger1;
	public GameObject enableTropyRoomStairObj2;
	public GameObject disableTrophyRoomBlockTrigger2;
	
	//skyflower
	public TriggerDialog skyflowerDialog;
	public TriggerDialog elenaSkyflowerDialog;
	public TriggerDialog darbyElenaDialog;

	public override void Start() {
		started = true;
		diag = GetComponent<TriggerDialog>();
		// The elevator scene change stays off until the darbyGONE state is loaded or darbyGone
		// reaches it.
		elevatorDoorChScene.isActive = false;
	}
	
	public override void Update() {
		
		if(started == true)
		{
			started = false;
			// The checks run in this order, and only the first match applies. If none matches,
			// diag keeps its scene settings.
			if(diag.saveMe.getState() == "darbyGONE")
			{
				Debug.LogWarning("darbyGONE");
				elevatorDoorChScene.isActive = true;
				elevDoorAniL.Play("door_open");
				elevDoorAniR.Play("door_open");
				darby.SetActive(false);
			}
			else if(diag.saveMe.getState() == "skyflowerGONE")
			{
				Debug.LogWarning("skyflowerGONE");
				diag.dialogID = "DARBY4";
				diag.needItemToActivate = false;
				Destroy(GetComponent<mansion_giveback_worthamnote_afterdialog>());
				// Registering this component makes dialogFinished run with DARBY4, which starts
				// darbyGone.
				diag.FinishDiag = this;
			}
			else if(SavedData.getSavedValue(280)[0] == "SKYFLOWER3")
			{
				skyflower.SetActive(true);
				diag.dialogID = "DARBY3";
				diag.needItemToActivate = false;
				Destroy(GetComponent<mansion_giveback_worthamnote_afterdialog>());
				diag.FinishDiag = this;
			}
			else if(diag.saveMe.getState() == "skyflower")
			{
				diag.dialogID = "DARBY2";
				diag.needItemToActivate = false;
				Destroy(GetComponent<mansion_giveback_worthamnote_afterdialog>());
			}
			else if(Inventory.getInvItem(ItemPickup.itemType.BLOODYSHIRT.ToString(), true) == true)
			{
				Debug.LogWarning("GOT SHIRT");
				diag.dialogID = "DARBY2";
				// Only this branch requires the shirt. It hooks FinishDiagItemYes instead of
				// FinishDiag.
				diag.needItemToActivate = true;
				diag.itemUsedToActivate = ItemPickup.itemType.BLOODYSHIRT.ToString();
				Destroy(GetComponent<mansion_giveback_worthamnote_afterdialog>());
				diag.FinishDiagItemYes = this;
				Debug.LogWarning(diag.itemUsedToActivate);
			}
		}
	}
	
	public override void dialogFinished() {
		
		// This is done for every finished dialog, whatever its ID.
		enableTropyRoomStairObj1.SetActive(true);
		disableTrophyRoomBlockTrigger1.SetActive(false);
		enableTropyRoomStairObj2.SetActive(true);
		disableTrophyRoomBlockTrigger2.SetActive(false);
		
		Debug.LogWarning("GO TO "+diag.dialogID);
		
		if(diag.dialogID == "DARBY")
		{
			darbyIntroductionNote.isActive = true;
			Player.disableInputAndCollision(false);
		}
		if(diag.dialogID == "DARBY2")
		{
			// Saving "skyflower" makes the next load take the DARBY2 branch that needs no item.
			diag.saveMe.saveState("skyflower");
			Player.disableInputAndCollision(false);
			darbyGotShirtNote.isActive = true;
		}
		else if(diag.dialogID == "DARBY3")
		{
			StartCoroutine(callSkyFlowerDialog());
		}
		else if(diag.dialogID == "DARBY4")
		{
			Debug.LogWarning("PARTICLE TIME DARBY!");
			StartCoroutine(darbyGone());
		}
	}
	
	public IEnumerator callSkyFlowerDialog() {
		yield return new WaitForSeconds(1f);
		skyflowerDialog.activateTrigger();
	}
	
	public IEnumerator skyflowerGone() {
		
		skyflowerTriggGhost.deactivateTrigger();
		skyflowerTriggGhost.isActive = false;
		
		yield return new WaitForSeconds(1.5f);
		skyflowerParticle.Play(true);
		skyflowerParticle.gameObject.audio.Play();
		
		yield return new WaitForSeconds(1.5f);
		skyflowerWhisp.SetActive(false);
		
		yield return new WaitForSeconds(1f);
		skyflower.SetActive(false);
		
		diag.saveMe.saveState("skyflowerGONE");
		// Re-arms the Update check, which now finds "skyflowerGONE" and moves diag to DARBY4.
		started = true;
		
		elenaSkyflowerDialog.activateTrigger();
	}
	
	/// <summary>
	/// The timed sequence takes about 8.1 s. Particles start at 1.5 s and the whisp is hidden at 3
	/// s. At 4 s the dialog and amulet are disabled and the state is saved. The elevator becomes
	/// usable at 6 s, with the doors starting 0.1 s apart. darbyElenaDialog and the achievement
	/// follow at 8.1 s.
	/// </summary>
	public IEnumerator darbyGone() {
		
		darbyTriggGhost.deactivateTrigger();
		darbyTriggGhost.isActive = false;
		
		yield return new WaitForSeconds(1.5f);
		darbyParticle.Play(true);
		darbyParticle.gameObject.audio.Play();
		
		yield return new WaitForSeconds(1.5f);
		darbyWhisp.SetActive(false);
		
		yield return new WaitForSeconds(1f);
		darbyDialog.deactivateTrigger();
		darbyDialog.isActive = false;
		darbyAmulet.isActive = false;
		
		diag.saveMe.saveState("darbyGONE");
		yield return new WaitForSeconds(2f);
		elevatorDoorChScene.isActive = true;
		
		elevDoorAniL.Play("door_opening");
		yield return new WaitForSeconds(0.1f);
		elevDoorAniR.Play("door_opening");
		
		yield return new WaitForSeconds(2f);
		
		darbyElenaDialog.activateTrigger();
		
		SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.AC_DARBYGONE.ToString());
	}
}
