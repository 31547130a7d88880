/*
 * Base component for one persistent object: on Awake it builds a root>name>level identity, takes
 * its UID from SaveThisObject if none was set, and registers with SaveLoadObjectState, which loads
 * it at once. State lives in PlayerPrefs under keys combining the player id and the UID, one key
 * holding the identity and one the '|'-separated payload. Subclasses override loadMyState to apply
 * the split fields, and fill stringToSave before a save.
 */
using System;
using UnityEngine;

//Class manages the data one of our objects has
// it needs a string to store, a uid to identify itself in the game and an event dispatcher
// to comunicate to itself everything that is happening in the game

[Serializable]
public class SavedData : MonoBehaviour {
	
	[HideInInspector]
	
	public string stringToSave = string.Empty;
	
	[HideInInspector]
	public string UIDToUse = string.Empty;
	
	[HideInInspector]
	public string ObjParentAndName = string.Empty;
	
	public virtual void Awake()
	{
		ObjParentAndName = gameObject.transform.root.gameObject.name + ">" + gameObject.name + ">" + Application.loadedLevelName;
		
		// A UID already set in the inspector or by a subclass wins; only an empty one is replaced
		// by SaveThisObject's myUID.
		if(UIDToUse==string.Empty) UIDToUse = gameObject.GetComponent<SaveThisObject>().myUID; //Code to set the UID... declared by the user.
		Debug.Log(":SAVEDATA Registering [" + UIDToUse + "] {"+ ObjParentAndName + "}!");
		SaveLoadObjectState.registerToScene(this);
	}
	
	
	public virtual void saveState()
	{
		// Nothing is written while stringToSave is empty, so any earlier save under this UID
		// stays.
		if(stringToSave.Length>0)
		{
			Debug.Log(":SAVEDATA Saving [" + UIDToUse + "]! >>" + stringToSave + "<< {"+ ObjParentAndName + "}");
			if(checkUIDAndObjectName())
			{	
				PlayerPrefs.SetString("pl_"+SavedSettings.PlayerId+"_objType"+UIDToUse, ObjParentAndName);
				PlayerPrefs.SetString("pl_"+SavedSettings.PlayerId+"_obj"+UIDToUse, stringToSave);
			}
		}
	}
	
	public virtual void loadState()
	{
		if(checkUIDAndObjectName())
		{
			string loadAndSplit = PlayerPrefs.GetString("pl_"+SavedSettings.PlayerId+"_obj"+UIDToUse,"NA");
			Debug.Log(":SAVEDATA Loading [" + UIDToUse + "]! >>" + loadAndSplit + "<< {"+ ObjParentAndName + "}"); 
			// "NA" marks a missing key; e.g. a stored "1|0|open" reaches loadMyState as three
			// fields.
			if(loadAndSplit=="NA") return;
			string[] stringSplit = loadAndSplit.Split("|"[0]);
			loadMyState(stringSplit);
		}
	}
	
	public virtual void dispatchEvent(string evt)
	{
		Debug.Log(":SAVEDATA Event dispatched..."+evt);
	}
	
	public virtual void loadMyState(string[] arr) //override this function when creating new Save Objects
	{
		Debug.Log("                                   [LOAD]This is default script, it desn't do anything. Extend it and attach a new one here." + gameObject.name + ">"+arr);
	}
	
	/// <summary>
	/// Reads a payload by numeric UID without needing a component; a missing key yields a
	/// one-element array holding "NA", so callers test element 0.
	/// </summary>
	public static string[] getSavedValue(int key)
	{
		string loadAndSplit = PlayerPrefs.GetString("pl_"+SavedSettings.PlayerId+"_obj"+key.ToString(),"NA");
		string[] stringSplit=null;
		if(loadAndSplit=="NA") {
			stringSplit = new string[1];
			stringSplit[0]=loadAndSplit;
		}
		else stringSplit = loadAndSplit.Split("|"[0]);
		
		return stringSplit;
	}
	
	public static string getChapter()
	{
		return PlayerPrefs.GetString("Player"+SavedSettings.PlayerId+"_Chapter","NA");
	}
	
	public static void setChapter(string chpt)
	{
		PlayerPrefs.SetString("Player"+SavedSettings.PlayerId+"_Chapter",chpt);
	}
	
	public virtual bool checkUIDAndObjectName()
	{
		// UID "1" skips the identity check; for any other UID, a stored identity that differs from
		// this object's blocks both load and save.
		if(UIDToUse=="1") return true;
		string objTypeFromMem = PlayerPrefs.GetString("pl_"+SavedSettings.PlayerId+"_objType"+UIDToUse,"NA");
		if(objTypeFromMem!="NA" && ObjParentAndName!=objTypeFromMem) {
			Debug.LogError("Found key UID ["+UIDToUse+"] that doesn't match. " + ObjParentAndName + " != "+ objTypeFromMem, gameObject);
			return false;
		}
		
		return true;
	}
}
