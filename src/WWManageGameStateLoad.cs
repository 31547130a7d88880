/*
 * Restores a saved game by replacing all PlayerPrefs with the key/value pairs of an XML text
 * asset, rewritten for the current player slot, and can then open the scene the save names. Every
 * overload ends in the two-argument TextAsset one. Loading by file name reads from the savegame
 * resources folder and skips the scene by default.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class WWManageGameStateLoad : MonoBehaviour
{
    private static Dictionary<string, int> gw;

    public static void loadState(string fileName)
    {
        loadState(fileName, false);
    }

    public static void loadState(string fileName, bool loadScene)
    {
        TextAsset fileContent = (TextAsset)Resources.Load("savegame/" + fileName, typeof(TextAsset));

        loadState(fileContent, loadScene);
    }

    public static void loadState(TextAsset fileContent)
    {
        loadState(fileContent, true);
    }

    public static void loadState(TextAsset fileContent, bool loadScene)
    {
        Debug.Log(":EDITOR Loading state (PL_ID = " + SavedSettings.PlayerId + ") [" + fileContent.name + "]");

        //reset playerprefs regardless of what the save game has
        PlayerPrefs.DeleteAll();

        XmlDocument xmlDocument = new XmlDocument();
        // A null resolver stops the parser from fetching any external DTD or entity the file
        // refers to.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(fileContent.text);

        XmlNode node = xmlDocument.SelectSingleNode("//dict");

        // Children of the first dict element are read in pairs: a key node, then a node whose
        // element name gives the type and whose text gives the value.
        System.Collections.IEnumerator nodeEnumerator = node.GetEnumerator();
        while (nodeEnumerator.MoveNext())
        {
            XmlNode keyNode = (XmlNode)nodeEnumerator.Current;
            string key = keyNode.InnerText;

            nodeEnumerator.MoveNext();
            XmlNode valueNode = (XmlNode)nodeEnumerator.Current;

            string varType = valueNode.Name;
            string value = valueNode.InnerText;

            if (Application.isPlaying && SavedSettings.PlayerId != 0)
            {

                // Keys saved for player 0 are moved to the current slot; with PlayerId 3,
                // Player0_SceneToLoad becomes Player3_SceneToLoad and pl_0_x becomes pl_3_x.
                key = key.Replace("Player0", "Player" + SavedSettings.PlayerId);
                key = key.Replace("pl_0_", "pl_" + SavedSettings.PlayerId + "_");
            }

            if (key == "PlayerProfiles")
            {

                // The saved profile mask is replaced with ten digits marking only the current
                // slot; PlayerId 2 gives 0010000000, and an id outside 0 to 9 gives all zeros.
                value = string.Empty;
                for (int i = 0; i <= 9; i++)
                {
                    if (i == SavedSettings.PlayerId)
                    {

                        value += "1";
                    }
                    else
                    {

                        value += "0";
                    }
                }

            }

            switch (varType)
            {
                case "integer":
                    PlayerPrefs.SetInt(key, int.Parse(value));
                    break;

                case "string":
                    PlayerPrefs.SetString(key, value);
                    break;

                // Real values are floats, such as "GameVersion", which GameData compares at launch.
                case "real":
                    // Invariant culture makes a value such as 1.5 parse the same whatever the
                    // device locale.
                    PlayerPrefs.SetFloat(key, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
                    break;

                default:
                    Debug.LogError("Can't handle this type: " + varType + ". Please change WWManageGameStateLoad.cs script.");
                    break;

            }
        }

        PlayerPrefs.Save();

        Debug.Log(":EDITOR Loading state [" + fileContent.name + "] ... [DONE]");


        if (loadScene)
        {
            // This reads the prefs the loop just wrote, so it must come after the loop; a save
            // without this key yields NA.
            string sceneToLoad = PlayerPrefs.GetString("Player" + SavedSettings.PlayerId + "_SceneToLoad", "NA");

            System.GC.Collect();
            Application.LoadLevel(sceneToLoad);
            System.GC.Collect();
        }
    }
}
