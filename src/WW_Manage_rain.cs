/*
 * On scene load, fetches the rain component under "_GameCamera/Rain". Only when the saved chapter
 * is "Chapter 4" and the scene is outside or set to hear rain does it restart the rain sound.
 * Outside scenes also get lightning and raindrops. Inside scenes that hear rain get the sound at
 * half volume.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class WW_Manage_rain : MonoBehaviour{ 
	[System.NonSerialized]
	public static bool isRainOn = false;
	
	[System.NonSerialized]
	public static bool chapter4 = false;
	public WW_rain rainScript = null;
	public  bool isOutsideScene = false;
	public  bool insideButCanHearRain =false;
	
	
	public virtual void  Awake (){
                
			
		Debug.Log (RuntimeServices.op_Addition (
			RuntimeServices.op_Addition (
				RuntimeServices.op_Addition (
					":SAVEDATA Rain awake() Loading scene. Rain on: ",  SavedData.getChapter()),  ", "), 
				isOutsideScene ) );
		
		// GameObject.Find returns null if the path is absent, so every scene using this needs that
		// object.
		GameObject rainObj = GameObject.Find( "_GameCamera/Rain" );
		rainScript = rainObj.GetComponent<WW_rain>();
	
		
		if ( SavedData.getChapter () == "Chapter 4" )
		if ( isOutsideScene || insideButCanHearRain )
		{
			if( isOutsideScene )
			{
				
				rainScript.makeLighting ( );
				rainScript.makeRainDrops ( );
			}
			// Stop before Play restarts the clip from its beginning.
			rainScript.rainAudioSource.Stop();
			rainScript.rainAudioSource.Play();
			
			if( insideButCanHearRain )
				rainScript.rainAudioSource.volume = rainScript.rainAudioSource.volume / 2;
		}
	}
}
