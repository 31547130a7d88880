/*
 * endGame ends play as a coroutine: it disables player input and collision, darkens the camera,
 * waits two seconds, then loads the "Finish_game" scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WW_Finish_game : MonoBehaviour{ 
	public static IEnumerator endGame (){
		Player.disableInputAndCollision ( true );
		MyCamera.darkenCamera ( 1 ,  999 ,  2 ,  1 ,  0 );
		// The wait gives the darkening time to show before the scene is replaced.
		yield return new WaitForSeconds ( 2f ) ;
		Application . LoadLevel ( "Finish_game" );
	}
	public virtual void  Start (){
	}
	public virtual void  Update (){
	}
}
