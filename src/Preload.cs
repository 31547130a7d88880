/*
 * Optionally applies the saved Fullscreen preference (default 1, meaning on), then waits waitTime
 * seconds in a coroutine and loads the loadScene level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Preload : MonoBehaviour
{
	public float waitTime;
	public string loadScene;
	public bool setFullScreen;
	public virtual void  Awake (){
		if (setFullScreen) Screen.fullScreen = PlayerPrefs.GetFloat("Fullscreen", 1) == 1;
	}
	public virtual void  Start (){
		StartCoroutine(waitThenLoad());
	}
	public virtual IEnumerator waitThenLoad (){
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(loadScene);
	}
}
