// Stand-in for the OUYA SDK: game data, the in-app purchase store and its JSON mapper. The store offers the product
// ids the host gives it and answers every purchase unpaid; only a test's own call marks a product bought.
using System.Collections.Generic;
using System.Linq;

public static class OuyaSDK
{
    static readonly Dictionary<string, string> gameData = new Dictionary<string, string>();
    static readonly List<string> offered = new List<string>();
    static readonly HashSet<string> bought = new HashSet<string>();

    internal static void Reset() { gameData.Clear(); offered.Clear(); bought.Clear(); }

    public static bool isIAPInitComplete() { return true; }
    public static string getGameData(string key) { return gameData.TryGetValue(key, out string v) ? v : string.Empty; }
    public static void putGameData(string key, string value) { gameData[key] = value; }

    /// <summary>The products the store offers.</summary>
    public static List<string> requestProductList() { return offered.ToList(); }

    /// <summary>True only for a product that a test has marked bought.</summary>
    public static bool requestPurchase(string identifier)
    {
        UnityEngine.Debug.Log("OUYA purchase asked: " + identifier + (bought.Contains(identifier) ? " (bought)" : " (not paid)"));
        return offered.Contains(identifier) && bought.Contains(identifier);
    }

    /// <summary>The host names the products the store offers.</summary>
    public static void Offer(params string[] identifiers) { offered.AddRange(identifiers); }

    /// <summary>For a test's own call only: the store will report this product as bought.</summary>
    public static void MarkBoughtForTest(string identifier) { bought.Add(identifier); }
}

namespace OuyaSDK_LitJson
{
    public static class JsonMapper
    {
        public static T ToObject<T>(string json) { return LitJson.JsonMapper.ToObject<T>(json); }
    }
}
