/*
 * Reads save slot 240 on start and moves this object to y -0.04368335 only when the first field is
 * "n"; "NA" or any other value leaves it in place.
 */
using System;

[System.Serializable]
public class ch2_garden_buford_screen2_spot1 : UnityEngine.MonoBehaviour
{
	
	public virtual void  Start()
	{
		string[] savedValue = SavedData.getSavedValue(240);
		if (!(savedValue[0] == "NA"))
		{
			if (savedValue[0] == "n")
			{
				float hiddenY = -0.04368335f;
				UnityEngine.Vector3 position = gameObject.transform.position;
				position.y = hiddenY;
				gameObject.transform.position = position;
			}
		}
	}
}
