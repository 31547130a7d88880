using UnityEngine;

/// <summary>
/// A chapter-1 ghost who talks like any dialog trigger and walks to and fro meanwhile; the walk
/// clip's turn event (ghost_walkingaround_script) turns it round. It stands still while Elena's
/// input is held, as in a dialog.
/// </summary>
public class ch1_gh2_moving_ghost_dialog : TriggerDialog
{
	public Transform ghost;
	public float walkSpeed = 0.5f;
	float direction = 1;
	
	public override void Update() {
		if (!Player.inputDisabled && !SavedSettings.IsGamePaused)
			ghost.position += new Vector3(direction * walkSpeed * Time.deltaTime, 0, 0);
	}
	
	public virtual void moveGhost(bool turnAround) {
		if (!turnAround) return;
		direction = -direction;
		Vector3 scale = ghost.localScale;
		scale.x = -scale.x;
		ghost.localScale = scale;
	}
}
