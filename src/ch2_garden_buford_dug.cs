/*
 * Keeps the vines hidden while this object is enabled and shows them again when it is disabled.
 * The check in OnDisable skips the call when the vines object no longer exists.
 */
using System;

[System.Serializable]
public class ch2_garden_buford_dug : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject vinesObject;
	
	public virtual void  OnEnable()
	{
		vinesObject.SetActive(false);
	}
	
	
	public virtual void  OnDisable()
	{
		if (vinesObject)
		{
			vinesObject.SetActive(true);
		}
	}
	
	
	public virtual void  Start()
	{
	}
	
	
	public virtual void  Update()
	{
	}
}
