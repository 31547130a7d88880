/*
 * Detaches the object from its parent on Awake and places it at the configured world position.
 */
using System;
using UnityEngine;

[Serializable]
public class PositionAndUnparent : MonoBehaviour
{
	
	public float positionx;
	
	public float positiony;
	
	public float positionz;
	
	public virtual void Awake()
	{
		this.transform.parent = null;
		this.transform.position = new Vector3(positionx,positiony,positionz);
	}

	
	public virtual void Main()
	{
	}
}
