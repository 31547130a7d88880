/*
 * Scales this object uniformly by scaleSize at Start, only when the saved language is Chinese;
 * Update and Main do nothing.
 */
using UnityEngine;

public class ChineseFontSize : MonoBehaviour {

	public float scaleSize;
	
	public void Start() {
		if (SavedSettings.Language != null && SavedSettings.Language.Equals("Chinese")) {
			gameObject.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
		}
	}
	
	public new void Update() {
	}
	
	public void Main() {
	}
}
