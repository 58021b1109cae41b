// Stand-ins for the platform services that the game reports to: the analytics service behind
// SDKManager, and the player-stats and achievements service behind AchievementLogic. They record
// what they are sent and log it, nothing more.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PlatformServices
{
    public static class Analytics
    {
        public static string appName { get; private set; }

        public static List<string> events { get; } = new List<string>();

        public static void Start(string name)
        {
            appName = name;
            Debug.Log("[analytics] start " + name);
        }

        public static void Event(string eventId, IDictionary<string, string> values = null)
        {
            string line = eventId + (values == null ? "" : " " + string.Join(",", values.Select(v => v.Key + "=" + v.Value)));
            events.Add(line);
            Debug.Log("[analytics] " + line);
        }
    }

    public static class Achievements
    {
        public static bool started { get; private set; }

        public static Dictionary<string, int> stats { get; } = new Dictionary<string, int>();

        public static List<string> unlocked { get; } = new List<string>();

        public static void Start()
        {
            started = true;
            Debug.Log("[achievements] start");
        }

        public static void SetStat(string statName, int value)
        {
            stats[statName] = value;
            Debug.Log(string.Format("[achievements] stat {0}={1}", statName, value));
        }

        public static bool IsUnlocked(string achievementName) => unlocked.Contains(achievementName);

        public static void Unlock(string achievementName)
        {
            unlocked.Add(achievementName);
            Debug.Log("[achievements] unlock " + achievementName);
        }
    }
}
