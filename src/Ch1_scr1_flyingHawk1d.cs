/*
 * When its dialog ends, this shows an instruction, blocks input and allows form switching. Update
 * then waits for the U or change-form key, or for ghost form to end, before it hides the
 * instruction and restores input; 2.5 seconds later it opens the diary note and unlocks an
 * achievement.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_flyingHawk1d : TriggerDialogFinished
{
	public TriggerBasic messageTrigger;
	public TriggerNote diaryEntry;

	private bool turnOn;

	public Ch1_scr1_flyingHawk1d() : base()
	{
	}
	public override void dialogFinished()
	{
		// This arms the check in Update, which clears it on the first match so the release runs
		// only once.
		turnOn = true;
		Player.inputDisabled = true;
		Player.canSwitchForm = true;
		ScreenMessages.showInstruction(messageTrigger, true);
	}
	public override void Update()
	{
		if (turnOn)
		{
			if (HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_U || HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_CHANGEFORM || !Player.ghostFormActive)
			{
				turnOn = false;
				Player.inputDisabled = false;
				ScreenMessages.showInstruction(messageTrigger, false);
				StartCoroutine(readNote());
			}
		}
	}
	public virtual IEnumerator readNote()
	{
		yield return new WaitForSeconds(2.5f);
		diaryEntry.activateTrigger();

		SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.THE_NEW_NEPHRIS.ToString());
	}
}
