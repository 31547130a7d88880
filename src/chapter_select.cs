/*
 * Lets the player step through saved chapters with left and right input and shows the matching
 * sprite. On the O key it clears object state, shows the loading object and loads the chosen save.
 */
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class chapter_select : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject loading;
	public tk2dSprite sprite;
	string[] saveGames;
	int cursor = -1;
	float lastAction = 0;
	int maxSelection;
	
	public chapter_select()
	{
		saveGames = new string[]{"-na-", "save1", "save2", "save3", "save4", "save5", "save6", "save7"};
	}

	public virtual void Start()
	{
		maxSelection = saveGames.Length;
	}
	
	public virtual void Update()
	{
		// Input is ignored for 0.3 s after each step.
		if (!(UnityEngine.Time.time >= this.lastAction))
		{
			return;
		}
		
		if (HandlePlayerInput.FORCE_LEFT_HUMAN != 0.0f || HandlePlayerInput.FORCE_LEFT_GHOST != 0.0f)
		{
			cursor--;
			this.lastAction = UnityEngine.Time.time + 0.3f;
		}
		else if (HandlePlayerInput.FORCE_RIGHT_HUMAN != 0.0f || HandlePlayerInput.FORCE_RIGHT_GHOST != 0.0f)
		{
			cursor++;
			this.lastAction = UnityEngine.Time.time + 0.3f;
		}
		// Keeps the cursor between 1 and 7, so the sprite shown runs from save1 to save7.
		if (cursor < 1) cursor = 1;
		if (cursor > maxSelection - 1) cursor = maxSelection - 1;
		
		sprite.SetSprite("save" + cursor);
		if (HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_O)
		{
			if (cursor != -1)
			{
				SaveLoadObjectState.deleteAll();
				loading.renderer.enabled=true;
				if (cursor == 0) UnityEngine.Application.LoadLevel("Catacombs_1");
				else WWManageGameStateLoad.loadState(saveGames[cursor], true);
					
			}
		}
	}
}
