/*
 * Deactivates this object on Awake unless the saved chapter is "Chapter 4".
 */
using UnityEngine;

public class DisableIfNotCH4 : MonoBehaviour {
	public void Awake() {
		if(SavedData.getChapter() != "Chapter 4")
			gameObject.SetActive(false);
	}
}
