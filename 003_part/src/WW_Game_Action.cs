using UnityEngine;

public class WW_Game_Action : MonoBehaviour {

	/// <summary>
	/// Does nothing by default; ItemPickup calls this after a pickup when one is assigned.
	/// </summary>
	public virtual void perform () {
	
	}
}
