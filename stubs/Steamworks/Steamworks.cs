// Stand-in for the Steamworks API: no Steam client runs here; it records the achievements it is asked to set.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() { return true; }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();
        internal static void Reset() { achieved.Clear(); }

        public static bool SetAchievement(string name) { achieved.Add(name); return true; }
        public static bool ClearAchievement(string name) { achieved.Remove(name); return true; }
        public static bool GetAchievement(string name, out bool isAchieved)
        {
            isAchieved = achieved.Contains(name);
            return true;
        }
        public static bool StoreStats() { return true; }
    }
}
