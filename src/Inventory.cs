using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items Elena holds, by ItemPickup.itemType name, kept in the profile's PlayerPrefs so they
/// last across scenes and loads; and the inventory window, which the HUD's Y button opens and
/// which holds input while it is open.
/// </summary>
public class Inventory : MonoBehaviour
{
	public static GameObject itemUsedPrefab;
	public static bool isAnimating;
	static Inventory Current;
	static bool visible;
	
	public GameObject itemUsedPrefabLink;
	public GameObject window;
	public UILabel itemsLabel;
	public AudioSource useSound;
	public float animationTime = 0.5f;
	float animationEnd;
	
	static string Key { get { return "Player" + SavedSettings.PlayerId + "_Inventory"; } }
	
	static List<string> items {
		get {
			string saved = PlayerPrefs.GetString(Key, string.Empty);
			return saved == string.Empty ? new List<string>() : new List<string>(saved.Split('|'));
		}
		set { PlayerPrefs.SetString(Key, string.Join("|", value.ToArray())); }
	}
	
	public virtual void Awake() {
		Current = this;
		itemUsedPrefab = itemUsedPrefabLink;
		visible = isAnimating = false;
		window.SetActive(false);
	}
	
	public virtual void Update() {
		if (isAnimating && Time.time >= animationEnd) {
			isAnimating = false;
			if (!visible) window.SetActive(false);
		}
		// Y closes the open window once the press that opened it is over.
		if (visible && !isAnimating && Time.time >= Player.nextTriggTime && HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_Y) {
			Player.nextTriggTime = Time.time + Player.nextTriggTimePause;
			makeVisible(false);
		}
	}
	
	public static void addInvItem(string itemId) {
		List<string> held = items;
		held.Add(itemId);
		items = held;
		Debug.Log(":INVENTORY added " + itemId);
	}
	
	/// <summary>Uses the item: true when it was held, and it is gone.</summary>
	public static bool getInvItem(string itemId) {
		return getInvItem(itemId, false, false);
	}
	
	public static bool getInvItem(string itemId, bool onlyCheck) {
		return getInvItem(itemId, onlyCheck, false);
	}
	
	/// <summary>Whether the item is held; unless only checking, it is taken, with the use sound unless silent.</summary>
	public static bool getInvItem(string itemId, bool onlyCheck, bool silent) {
		List<string> held = items;
		if (!held.Contains(itemId)) return false;
		if (onlyCheck) return true;
		held.Remove(itemId);
		items = held;
		Debug.Log(":INVENTORY used " + itemId);
		if (!silent && Current && Current.useSound) Current.useSound.Play();
		return true;
	}
	
	/// <summary>Opens or closes the window; input is held while it is open and given back when it closes.</summary>
	public static void makeVisible(bool flag) {
		if (!Current) return;
		visible = flag;
		isAnimating = true;
		Current.animationEnd = Time.time + Current.animationTime;
		if (flag) {
			Player.disableInputAndCollision(true);
			Current.window.SetActive(true);
			List<string> names = new List<string>();
			foreach (string item in items) names.Add(ScreenMessages.getFormatedMessageWithColors("INV_ITEM_" + item + "_NAME"));
			Current.itemsLabel.text = string.Join("\n", names.ToArray());
		}
		else Player.disableInputAndCollision(false);
	}
}
