// Stand-ins for the client's native plugins (MiniPlugin, Connector): not rebuilt here; each call is written
// to the console.
using System;

public static class MiniPlugin
{
    public static void UpdateApp(string url) { Console.WriteLine("[plugin] MiniPlugin.UpdateApp " + url); }
}

namespace Connector
{
    public class Connector { }
}
