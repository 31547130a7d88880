using UnityEngine;
using Steamworks;

/// <summary>
/// Starts Steam for the whole game and sets its achievements. The Steam scene holds it: once Steam
/// is started, it goes on to nextScene unless switchScene is off (the achievement test keeps it).
/// </summary>
public class SteamManager : MonoBehaviour
{
    public static bool Initialized;

    public bool switchScene = true;
    public string nextScene;

    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Initialized = SteamAPI.Init();
        Debug.Log(":STEAM Initialized: " + Initialized);
    }

    public void Start()
    {
        if (switchScene)
        {
            Application.LoadLevel(nextScene);
        }
    }

    public static void UnlockAchievement(string id)
    {
        UnlockAchievement(id, true);
    }

    /// <summary>
    /// Sets the achievement, or clears it when unlock is false. Without Steam nothing happens.
    /// </summary>
    public static void UnlockAchievement(string id, bool unlock)
    {
        if (!Initialized)
        {
            return;
        }
        if (unlock)
        {
            SteamUserStats.SetAchievement(id);
        }
        else
        {
            SteamUserStats.ClearAchievement(id);
        }
        SteamUserStats.StoreStats();
        Debug.Log(":STEAM Achievement " + id + (unlock ? " set" : " cleared"));
    }
}
