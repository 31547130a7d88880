/*
 * On Awake, if saved slot 12 is not "NA", this disables the message trigger and its first
 * reference, shows the pulley as open and hides the ghost object if it is linked.
 */
using UnityEngine;

[System.Serializable]
public class Ch1_scr2_kryptdoor_save : MonoBehaviour
{
	
	public tk2dSprite pulleySprite;
	public GameObject mingGameObj;
	
	public Ch1_scr2_kryptdoor_save() : base()
	{
	}
	public virtual void Awake()
	{
		if (SavedData.getSavedValue(12)[0] != "NA")
		{
			TriggerMessage trig = GetComponent<TriggerMessage>();
			trig.isActive = false;
			trig.references[0].SetActive(false);
			this.pulleySprite.SetSprite("open");
			if (mingGameObj)
				mingGameObj.SetActive(false);
			else
				Debug.LogWarning("Ming ghost ref not set. 'ch1_scr2_kryptdoor_save'", gameObject);
		}
	}
}
