using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[System.Serializable]
public class GameLocalizer : MonoBehaviour
{
	static private System.Collections.Generic.Dictionary<string, string> mDictionary = new Dictionary<string,string>();
	static public string mLanguage = "none";
	public TextAsset[] languages = null;
	static public GameLocalizer Current;
	public bool awaken = false;
	public virtual void  Awake (){
		Current = this;
		LoadLanguage();
	}
	
	// Change the language to a new one
	public virtual bool  LoadLanguage (){
		
		string newLanguage = null;
		// we'll be pulling the language from the player prefs
		string thisLanguage = PlayerPrefs.GetString("Language", "English");
		// Only the first two letters are used, so "English" becomes "en" and the asset name
		// "WW_en_game"; a stored name shorter than two characters throws.
		string lang = thisLanguage.Substring(0,2).ToLower();


		newLanguage = "WW_" + lang + "_game";
		Debug.Log(":GAME Loading language..." + newLanguage);
		
		
		// It's the same language -- no need to continue
		if (mLanguage != newLanguage)
		{
			// Try to extract this language from previously loaded data
			if (!RuntimeServices.EqualityOperator(languages, null))
			{
				for (int i = 0; i < languages.Length; ++i)
				{
					TextAsset asset = languages[i];
					
					// Assets assigned in the inspector win over Resources and return false, while
					// a Resources load returns true.
					if (asset != null && asset.name == newLanguage)
					{
						Load(asset);
						return false;
					}
				}
			}
			
			// Try to load this language
			TextAsset txt = Resources.Load(newLanguage, typeof(TextAsset)) as TextAsset;
			
			if (txt != null)
			{
				Load(txt);
				return true;
			}
			
			// No localization found -- clear the dictionary
			
			Debug.LogError ("Either the language is null, or it wasn't found. '" + newLanguage + "'");
			
			// With no asset found the dictionary is emptied, so GetText then returns every key
			// unchanged.
			mDictionary.Clear();
			PlayerPrefs.DeleteKey("GameLanguage");
		}
		return false;
	}
	
	// Returns the localized value for the specified key
	static public string GetText(string key)
	{
		// An unknown key comes back as itself, so missing translations show the raw key rather
		// than nothing.
		if (key != string.Empty)
		{
			// If the key is found, return its translation
			if (mDictionary.ContainsKey(key)) return mDictionary[key];
			
			return key;
		}
		else return string.Empty;
	}
	// Load the specified asset
	public virtual  void  Load ( TextAsset asset  ){
		// mLanguage is set before parsing, so a later call for the same language skips all
		// loading.
		mLanguage = asset.name;
		// Remember this language and the preference
		PlayerPrefs.SetString("GameLanguage", mLanguage);
		
		// Parse the data after it was loaded
		ByteReader reader = new ByteReader(asset);
		mDictionary = reader.ReadDictionary();
	}
}
