/*
 * Keeps a static list of the SavedData components in the scene: each one registers as it wakes and
 * is loaded at once, saveAllAndClean writes them all unless the level opted out, and destroying
 * this component empties the list. deleteAll wipes every PlayerPrefs key.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class SaveLoadObjectState : MonoBehaviour {
	
	public bool dontSaveForThisLevel;
	
	[NonSerialized]
	private static List<SavedData> saveObjs = new List<SavedData>();
	[NonSerialized]
	public static bool dontSavePointer;

	
	/// <summary>
	/// Each level sets dontSavePointer for itself, so saving is off only in a level that asks.
	/// </summary>
	public virtual void Awake()
	{
		if(dontSaveForThisLevel)
		{
			Debug.Log(":SAVEDATA Not gonna save this level!");
		}
		dontSavePointer = dontSaveForThisLevel;
	}
	
	public virtual void OnDestroy()
	{
		Debug.Log(":SAVEDATA Cleaning scene... savedObjects clean");
		saveObjs.Clear();
	}
	
	public static void registerToScene(SavedData savedData)
	{
		saveObjs.Add(savedData);
		savedData.loadState();
	}
	
	public static void saveAllAndClean(bool clean)
	{
		if(dontSavePointer)
		{
			Debug.Log(":SAVEDATA Save all and clear... NOT SAVING because explicitly set via dontSavePointer.");
		}
		
		else
		{
		Debug.Log(":SAVEDATA Save all and clear...");
		for(int i=0;i<saveObjs.Count();i++)
		{
			saveObjs[i].saveState();
		}}
		// The list is cleared when asked, even if saving was skipped.
		if(clean) saveObjs.Clear();
	}
	
	public static void deleteAll()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}
