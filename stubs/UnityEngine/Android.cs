// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject, playing the device side of the client's plugin
// com.raldarex.unityplugin.Platform: ReadFile reads the named file from StreamingAssets and sends its text back
// to the named object by SendMessage next frame, as the plugin does; Login (the Facebook sign-in, not rebuilt)
// answers "0", a signed-in user, to the named callback of the PlatformCallback object next frame; every other
// call is written to the console (and kept in Calls) and answers nothing, so a payment never succeeds.
// Not Unity's or the plugin's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every call that reached the plugin, as "Method(arg, arg)".</summary>
        public static readonly List<string> Calls = new List<string>();

        protected readonly string m_strClassName;

        public AndroidJavaObject(string className, params object[] args) { m_strClassName = className; }

        public void Call(string methodName, params object[] args)
        {
            string line = methodName + "(" + string.Join(", ", args.Select(Describe)) + ")";
            lock (Calls) Calls.Add(line);
            Console.WriteLine("[plugin] " + line);
            if (methodName == "ReadFile" && args.Length == 3) ReadFile((string)args[0], (string)args[1], (string)args[2]);
            if (methodName == "Login" && args.Length == 1) Answer("PlatformCallback", (string)args[0], "0");
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_strClassName + "." + fieldName);
            return default(T);
        }

        private static string Describe(object arg)
        {
            return arg is string[] arr ? "[" + string.Join(", ", arr) + "]" : Convert.ToString(arg);
        }

        private static void ReadFile(string fileName, string objGame, string callback)
        {
            string path = Path.Combine(Application.streamingAssetsPath, fileName);
            Answer(objGame, callback, File.Exists(path) ? File.ReadAllText(path) : null);
        }

        // The plugin's UnitySendMessage: the named object's callback gets the text next frame.
        private static void Answer(string objGame, string callback, string text)
        {
            PlayerLoop.Queue(() =>
            {
                GameObject target = GameObject.Find(objGame);
                if (target != null) target.SendMessage(callback, text, SendMessageOptions.DontRequireReceiver);
            });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
