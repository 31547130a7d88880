/*
 * Holds the UID read by SavedData and logs an error when no SavedData is attached.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveThisObject : MonoBehaviour
{
	
	public string myUID = string.Empty;
	
	
	public virtual void Start()
	{
		if(!gameObject.GetComponent<SavedData>())
		{
			Debug.LogError("SavedData without corresponding script @ [" + gameObject.name + "]");
		}
	}
}
