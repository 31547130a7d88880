/*
 * Sets up each scene in Awake. It requires a non-empty sceneName, and unless dontSavePointer is
 * set it stores sceneName and the loaded level name in per-player PlayerPrefs. It makes sure an
 * AudioListener exists, either by adding one to the camera or by pointing an existing
 * "_AudioListener" helper at the camera. It instantiates the input prefab when no
 * HandlePlayerInput is current and re-enables input otherwise. Finally it cancels input forces.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class WW_initScene : MonoBehaviour{ 
	[System.NonSerialized]
	public static WW_initScene linkToInstance = null;
	public string sceneName = string.Empty;
	
	public GameObject linkToInputPrefab = null;
	
	public virtual void  Awake (){
		// Returning here also leaves linkToInstance unset and skips all audio and input setup.
		if ( sceneName == string.Empty )
		{
			Debug.LogError ( "Scene or chapter name not set!" );
			return ;
		}
		Debug.Log (RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition ( ":GAME Loading WW_initScene. -> " , sceneName ), ", " ) ,  Application.loadedLevelName ), ", Quality:" ) ,   QualitySettings.GetQualityLevel ( ) ) ) ;
		
				if (SaveLoadObjectState.dontSavePointer)
				{
					Debug.Log(":SAVEDATA Not saving level name & scene, due to SaveLoadObjectState.dontSavePointer");
				}else{
					Debug.Log(":SAVEDATA Saving level name & scene.");
		    		// Keys join "Player", the player id and a suffix, so id 2 gives
		    		// "Player2_SceneName" and "Player2_SceneToLoad".
		    		PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Player", SavedSettings.PlayerId), "_SceneName"), sceneName);
		    		
	    			PlayerPrefs.SetString ( RuntimeServices.op_Addition ( RuntimeServices.op_Addition ( "Player", SavedSettings.PlayerId ), "_SceneToLoad" ), Application.loadedLevelName ) ;
				}
		linkToInstance = this;
        Camera cam = Camera.main;
        // Falls back to any camera when none is tagged main.
        if (cam == null) cam = FindObjectOfType(typeof(Camera)) as Camera;
		
		AudioListener audioListen = FindObjectOfType(typeof(AudioListener)) as AudioListener;
		if( audioListen == null ) {
			// With no camera at all, no listener is added.
			if( cam != null ) audioListen = cam.gameObject.AddComponent< AudioListener >();
		} else {
			GameObject selecABLobj = GameObject.Find( "_AudioListener" );
			if( selecABLobj != null )
			{
				WW_AudioListener ablScript = selecABLobj.GetComponent<WW_AudioListener>();
				if( ablScript != null ) ablScript.switchMainCam( cam );
			}
	
		}
		
		if( ! HandlePlayerInput.Current ) 
		{
			Debug.Log ( ":INPUT WW_initScene is enabling HandlePlayerInput." );
			// This branch runs on a first scene, and later scenes reuse the existing handler.
			Object.Instantiate ( linkToInputPrefab ) ;
		}
		else
		{
			Debug.Log ( ":INPUT WW_initScene is using 'old' HandlePlayerInput (no instantiation needed)." );
			HerhangiJoystickFix.EnableInput();
		}
		
		HandlePlayerInput.cancelForces ( );
	}
}
