using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD's texts: one prompt per button, shown while its trigger is entered, and a short
/// message that goes after shortMessageTime. Texts come from GameLocalizer, where "{BUTTON}"
/// stands for the button's label.
/// </summary>
public class ScreenMessages : MonoBehaviour
{
	static ScreenMessages Current;
	static Dictionary<string, string> instructions = new Dictionary<string, string>();
	static Dictionary<string, TriggerBasic> owners = new Dictionary<string, TriggerBasic>();
	static string shortMessage = string.Empty;
	static float shortMessageUntil;
	
	public UILabel instructionsLabel;
	public UILabel shortMessageLabel;
	public static float shortMessageTime = 3;
	
	public virtual void Awake() {
		Current = this;
		removeMessages();
	}
	
	public virtual void Update() {
		if (shortMessage != string.Empty && Time.time >= shortMessageUntil) shortMessage = string.Empty;
		if (instructionsLabel) instructionsLabel.text = string.Join("\n", new List<string>(instructions.Values).ToArray());
		if (shortMessageLabel) shortMessageLabel.text = shortMessage;
	}
	
	public static string getFormatedMessageWithColors(string key) {
		return getFormatedMessageWithColors(key, null);
	}
	
	/// <summary>The text of the key (an unknown key is its own text), the button label in colour.</summary>
	public static string getFormatedMessageWithColors(string key, string button) {
		if (string.IsNullOrEmpty(key)) return string.Empty;
		string text = GameLocalizer.GetText(key);
		if (!string.IsNullOrEmpty(button) && text.Contains("{BUTTON}"))
			text = text.Replace("{BUTTON}", "[FFCC00]" + HandlePlayerInput.getAssignedKey(button) + "[-]");
		return text;
	}
	
	public static void showInstruction(TriggerBasic t, bool show) {
		// A slot is the button's: hiding leaves a prompt another trigger has put there since.
		TriggerBasic owner;
		if (show && !string.IsNullOrEmpty(t.myButtonMsg)) {
			instructions[t.myButton] = t.myButtonMsg;
			owners[t.myButton] = t;
		}
		else if (owners.TryGetValue(t.myButton, out owner) && owner == t) {
			instructions.Remove(t.myButton);
			owners.Remove(t.myButton);
		}
		if (Current) Current.Update();
	}
	
	/// <summary>A text key shows its text; any other text shows as itself.</summary>
	public static void showShortMessage(string text) {
		shortMessage = getFormatedMessageWithColors(text);
		shortMessageUntil = Time.time + shortMessageTime;
		if (Current) Current.Update();
	}
	
	public static void removeMessages() {
		instructions.Clear();
		owners.Clear();
		shortMessage = string.Empty;
		if (Current) Current.Update();
	}
}
