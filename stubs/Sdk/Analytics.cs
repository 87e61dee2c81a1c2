// Stand-ins for the analytics SDKs (Partytrack, Umeng, MAT): not rebuilt here; each call is written to the console.
using System;

public static class Partytrack
{
    public static void start(int appId, string appKey) { Console.WriteLine("[analytics] Partytrack.start " + appId); }
}

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Console.WriteLine("[analytics] Umeng.Start " + appKey + " " + channelId); }
        public static void Event(string eventId) { Console.WriteLine("[analytics] Umeng.Event " + eventId); }
    }
}

public static class MATPlugins
{
    public enum EventID { Open, Login, Purchase }
    public static void MATSetUserID(string userId) { Console.WriteLine("[analytics] MAT.SetUserID " + userId); }
    public static void MATtrackAction(EventID eventId, int value) { Console.WriteLine("[analytics] MAT.trackAction " + eventId); }
}
