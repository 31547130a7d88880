using UnityEngine;

[System.Serializable]
public class active_save : SavedData {
	
	public bool startAsInactive = false;
	public bool loaded = false;
	
	public virtual void Start() {
		// A loaded state takes priority over startAsInactive, so an object the save shows as
		// active is not hidden again.
		if ( startAsInactive && ! loaded )//there can be a situation that this object will be switched as true later... do not do this if loaded
			gameObject.SetActive( false );
		
	}
	
	public override void saveState() {
		if ( gameObject.activeSelf )
			stringToSave = "y";
		else
			stringToSave = "n";
		
		base.saveState();
	}
	
	
	public override void loadMyState( string[] arr ) {
		// Only the first load can hide the object; later loads just keep the loaded flag set.
		if ( arr[0] != "y" && ! loaded ) {
			gameObject.SetActive( false );
		}
		
		loaded = true;
	}
}
