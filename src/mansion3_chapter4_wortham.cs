/*
 * Hides every object in chapter3Elements when Start runs, and other scripts can call Start
 * directly to hide them again.
 */
using System;
using UnityEngine;

[Serializable]
public class mansion3_chapter4_wortham : MonoBehaviour
{
	// 1 
	public GameObject[] chapter3Elements;
	
	
	public virtual void Start ()
	{
		Debug.Log ( ":GAME CHAPTER 4 Wortham.", gameObject );

		// 1.1
		foreach(GameObject element in chapter3Elements)
		{
			element.SetActive(false);
		}
	}
	

	public virtual void Update ()
	{
		
	}
	
	public virtual void Main ()
	{
		
	}
}
