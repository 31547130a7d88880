using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Start run in the editor too, so the isPlaying check keeps it from
/// loading scenes outside play mode.
/// </summary>
[ExecuteInEditMode]

public class ChooseStartScene : MonoBehaviour {

	public bool loadProperly = true; //send it to a game preload scene and forcefully fill Scenemanager
	public string orFromThisScene = "";
	
	public new void Start() {
		if ( Application.isPlaying ) {
			if ( loadProperly == true )
				Application.LoadLevel("Preload");
			else {
				// The scene name must be set before TransitionScene loads, because that scene
				// reads it.
				WW_TransitionScene.sceneName = orFromThisScene;
				Application.LoadLevel("TransitionScene");
			}
		}
	}
	
	public void Main() {}
}
