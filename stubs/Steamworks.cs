// Stand-in for Steamworks.NET and its SteamManager helper: Steam counts as started, and each
// achievement set is kept and printed; nothing reaches Steam.
using System.Collections.Generic;

public static class SteamManager
{
    public static bool Initialized => true;
}

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static readonly List<string> Achievements = new List<string>();

        public static bool SetAchievement(string pchName)
        {
            Achievements.Add(pchName);
            UnityEngine.Engine.Print("achievement " + pchName);
            return true;
        }
    }
}
