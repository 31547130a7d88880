/*
 * Saves the world position as x|y|z text and restores it one axis at a time on load.
 */
using UnityEngine;

[System.Serializable]
public class position_save : SavedData {
	
	public override void saveState() {
		// Example: position (1.5, -2, 0) saves as "1.5|-2|0".
		stringToSave = transform.position.x + "|";
		stringToSave += transform.position.y + "|";
		stringToSave += transform.position.z;
		
		base.saveState();
	}
	
	public override void loadMyState( string[] arr ) {
		// If a later field fails to parse, float.Parse throws after the earlier axes have already
		// moved.
		float x = float.Parse(arr[0]);
		Vector3 tempVec = transform.position;
		tempVec.x = x;
		transform.position = tempVec;
		
		float y = float.Parse(arr[1]);
		tempVec = transform.position;
		tempVec.y = y;
		transform.position = tempVec;

		float z = float.Parse(arr[2]);
		tempVec = transform.position;
		tempVec.z = z;
		transform.position = tempVec;
		
	}
}
