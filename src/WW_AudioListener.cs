using UnityEngine;

public class WW_AudioListener : MonoBehaviour {
	
	public Camera myCam;
	
	public void Start() {
		if ( myCam != null ) //override in editor
			switchMainCam( myCam );
	}
	
	/// <summary>
	/// The listener is reparented under the camera so it moves with it.
	/// </summary>
	public void switchMainCam( Camera cam ) { //need to change the transform of the audioListener as it's supposed to be in a camera
		Debug.Log("Switch Camera (audio listener)!" + cam);
		
		myCam = cam;
		transform.parent = myCam.transform;
	}
	
	public void Main() {
	}
}
