using UnityEngine;

/// <summary>
/// The dialog window TriggerDialog opens: the speaker's name and thumbnail and the text, a page at
/// a time. O shows the next page; after the last, onDialogFinished runs (a follow-up may keep
/// input held), or else input comes back, and the box goes.
/// </summary>
public class DialogBox : MonoBehaviour
{
	public tk2dTextMesh dialogName;
	public tk2dSprite dialogThumb;
	public tk2dTextMesh dialogText;
	[HideInInspector]
	public string dialogWholeText = string.Empty;
	[HideInInspector]
	public TriggerDialogFinished onDialogFinished;
	[HideInInspector]
	public bool haveNeededItem;
	[HideInInspector]
	public bool hasBeenRead;
	public int charsPerPage = 160;
	
	int shown;
	
	public virtual void Start() {
		showPage();
	}
	
	public virtual void Update() {
		if (SavedSettings.IsGamePaused || Time.time < Player.nextTriggTime) return;
		string button = HandlePlayerInput.CURRENT_BUTTON_DOWN;
		if (button == HandlePlayerInput.KEY_O) {
			Player.nextTriggTime = Time.time + Player.nextTriggTimePause;
			if (shown < dialogWholeText.Length) showPage();
			else close();
		}
	}
	
	/// <summary>The next page: up to charsPerPage characters, broken at a space.</summary>
	void showPage() {
		int length = Mathf.Min(charsPerPage, dialogWholeText.Length - shown);
		if (shown + length < dialogWholeText.Length) {
			int space = dialogWholeText.LastIndexOf(' ', shown + length, length);
			if (space > shown) length = space - shown + 1;
		}
		dialogText.text = dialogWholeText.Substring(shown, length).Trim();
		dialogText.Commit();
		shown += length;
	}
	
	void close() {
		if (onDialogFinished) onDialogFinished.dialogFinished();
		else Player.disableInputAndCollision(false);
		Destroy(gameObject);
	}
}
