/*
 * Quits the application 0.3 seconds after its coroutine starts. Awake hides the object, so Update
 * does nothing until something reactivates it. Because timer holds the Awake time, the coroutine
 * then starts on the next frame, once only.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class startPurchaseVideoOuya : MonoBehaviour{
	public float timer = 0;
	private bool  videoStarted = false;

	public void  Awake()
	{
		timer = Time.time;
		gameObject.SetActive (false);
	}
	public void  Update()
	{
		if ( gameObject . activeInHierarchy )
		if ( Time . time > timer )
		if ( ! videoStarted )
		{
			videoStarted = true;
			StartCoroutine (startVideo());
		}
	}
	public IEnumerator startVideo (  )
	{
		Debug . Log ( ":DEMO !GAME BOUGHT! Playing Thank you video on OUYA" );
		yield return new WaitForSeconds ( 0.3f ) ;
		Application.Quit ( ) ;
	}
}
