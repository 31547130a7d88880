/*
 * Starts one download of the news feed on Awake. Only a request that succeeds writes the text into
 * the current game data.
 */
using UnityEngine;
using System.Collections;

public class NewsfeedScript : MonoBehaviour {

	// Use this for initialization
	public void Awake () {
		StartCoroutine(GetData());
	}
	
	public System.Collections.IEnumerator GetData() {
		WWW www = new WWW("http://studio.example/ouyafeed/news.json");
		
		yield return www;
		
		// A failed request leaves the stored news text as it was.
		if (www.error == null) {
			GameData.Current.CurrentNewsText = www.text;
		}
	}
	
	public void Main() {
	}
}
