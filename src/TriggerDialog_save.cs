using UnityEngine;

[System.Serializable]
public class TriggerDialog_save : SavedData {
	
	static public string ITEM_USED = "Item used";//the only event possible, called on diactivate
	static public string ITEM_SHOWED_ONCE = "Item showed once";//trigger dialog of TriggerGroupItemManipulator
	
	private string myState;
	
	/// <summary>
	/// Every event is stored as is; ITEM_USED and ITEM_SHOWED_ONCE are the expected values.
	/// </summary>
	public override void dispatchEvent( string evt ) {
		base.dispatchEvent(evt);
		
		stringToSave = evt;
	}
	
	/// <summary>
	/// arr must hold at least one element.
	/// </summary>
	public override void loadMyState( string[] arr ) { //an array of params
		myState = arr[0];
	}
	
	public virtual string getState() {
		return myState;
	}
	
	public virtual void saveState( string state ) {
		myState = state;
		dispatchEvent(state);
	}
}
