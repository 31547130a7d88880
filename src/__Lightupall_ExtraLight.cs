/// <summary>
/// Turns its own GameObject on in Awake only when showThisExtraLight or the private forceShowLights
/// is set, and off otherwise.
/// </summary>
[System.Serializable]
public class __Lightupall_ExtraLight : UnityEngine.MonoBehaviour
{
	bool forceShowLights = false;
	public bool showThisExtraLight = false;
	
	public virtual void Awake()
	{
		if (this.forceShowLights || this.showThisExtraLight) this.gameObject.SetActive(true);
		else this.gameObject.SetActive(false);
	}
	
	public virtual void Update()
	{
	}
}
