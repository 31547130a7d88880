/*
 * At Start, shows the text asset's contents as the game version in the label and logs them.
 */
using UnityEngine;

public class GameVersionLoad : MonoBehaviour {

	public TextAsset textFile;
	public UILabel label;
	public void Start() {
		Debug.Log(":GAME Game version:" + textFile.text);
		label.text = textFile.text;
		label.MarkAsChanged();
	}
	
	public new void Update() {
	}
	
	public void Main() {
	}
}
