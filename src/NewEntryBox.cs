using UnityEngine;

/// <summary>
/// The "new diary entry" or "new note" pop-up. Touched, it opens the in-game journal on the new
/// entry; left alone, it goes after showTime.
/// </summary>
public class NewEntryBox : MonoBehaviour
{
	public static int ENTRY_DIARY = 1;
	public static int ENTRY_NOTE = 2;
	
	public int typeOfEntry;
	public GameObject diaryLook;
	public GameObject noteLook;
	public float showTime = 4;
	
	public virtual void Start() {
		diaryLook.SetActive(typeOfEntry == ENTRY_DIARY);
		noteLook.SetActive(typeOfEntry == ENTRY_NOTE);
		Destroy(gameObject, showTime);
	}
	
	public virtual void OnClick() {
		if (typeOfEntry == ENTRY_DIARY) LevelLoader.Current.OpenPauseDiary();
		else LevelLoader.Current.OpenPauseNotes();
		Destroy(gameObject);
	}
}
