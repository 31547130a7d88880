/*
 * On start, moves this object to y -0.04368335 when save slot 534 holds any record, meaning any
 * first field other than "NA".
 */
using System;

[System.Serializable]
public class ch2_garden_buford3_load : UnityEngine.MonoBehaviour
{
	
	public virtual void  Start()
	{
		string[] savedValue = SavedData.getSavedValue(534);
		if (!(savedValue[0] == "NA"))
		{
			float hiddenY = -0.04368335f;
			UnityEngine.Vector3 position = transform.position;
			position.y = hiddenY;
			transform.position = position;
		}
	}
}
