// Stand-in for the HTML engine's set-up surface (HtEngine, HtLogLevel, the Unity3D logger and the NGUI device):
// it keeps what it is given. Not the HTML engine's code.
namespace HTMLEngine
{
    public enum HtLogLevel { Debug, Info, Warning, Error }

    public static class HtEngine
    {
        public static object Logger { get; private set; }
        public static object Device { get; private set; }
        public static HtLogLevel LogLevel = HtLogLevel.Debug;
        public static string DefaultFontFace = string.Empty;
        public static int DefaultFontSize;

        public static void RegisterLogger(object logger) { Logger = logger; }
        public static void RegisterDevice(object device) { Device = device; }
    }
}

namespace HTMLEngine.Unity3D
{
    public class Unity3DLogger { }
}

namespace HTMLEngine.NGUI
{
    public class NGUIDevice { }
}
