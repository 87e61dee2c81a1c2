// Test helper: one client run on the engine stand-in, as the Player starts it, against the stand-in server on
// a free loopback port serving the shipped data with the test's own files laid over it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    public readonly StandInServer Server;
    private readonly string m_strDir;

    public Game(string config = null)
    {
        ResetStatics();
        m_strDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        CopyDir(Path.Combine(AppContext.BaseDirectory, "data"), Path.Combine(m_strDir, "data"));
        Directory.CreateDirectory(Path.Combine(m_strDir, "assets"));
        File.WriteAllText(Path.Combine(m_strDir, "assets", "config.cfg"),
            config ?? "{\"Channel\":\"spp\",\"Passport\":\"http://127.0.0.1:8077/\",\"UmengKey\":\"K\",\"UmengChannel\":\"standin\"}");
        Application.streamingAssetsPath = Path.Combine(m_strDir, "assets");
        Server = new StandInServer(Path.Combine(m_strDir, "data"), 0);
        Environment.SetEnvironmentVariable("WWW_PROXY", Server.Url);
    }

    /// <summary>Lays a data file over the shipped ones: "maze.php/Info" or "log.php".</summary>
    public Game Put(string name, string json)
    {
        string file = Path.Combine(m_strDir, "data", name + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, json);
        return this;
    }

    /// <summary>Starts the client as the Player does and runs it until idle.</summary>
    public Game Start()
    {
        Program.Start();
        return Run();
    }

    public Game Run(float horizon = 5f)
    {
        PlayerLoop.RunUntilIdle(horizon);
        return this;
    }

    public Game Act(string line)
    {
        Program.Act(line);
        return Run();
    }

    public Game Open(string layer) { return Act("open " + layer); }

    public GameObject Top { get { return Program.TopMost(); } }
    public string Screen { get { return Program.Screen(); } }
    public T Layer<T>() where T : Component { return UnityEngine.Object.FindObjectOfType(typeof(T)) as T; }

    public string[] Requests(string part) { return Server.Requests.Where(r => r.Contains(part)).ToArray(); }

    /// <summary>The text of the top message box's label, as the player sees it.</summary>
    public string Text(string child)
    {
        Transform t = Top.transform.Find(child);
        return t == null ? null : t.GetComponent<UILabel>().text;
    }

    public static string S(string id) { return Singleton<LanguageSystem>.Instance.IDTable.GetUIString(id); }

    public void Dispose()
    {
        PlayerLoop.Reset();
        Server.Dispose();
        Environment.SetEnvironmentVariable("WWW_PROXY", null);
        try { Directory.Delete(m_strDir, true); } catch (IOException) { }
    }

    private static Dictionary<FieldInfo, object> s_dicInitial;

    // A fresh process for the client: every static of the client and the SDK stand-ins back to its start value.
    private static void ResetStatics()
    {
        PlayerLoop.Reset();
        lock (AndroidJavaObject.Calls) AndroidJavaObject.Calls.Clear();
        if (s_dicInitial == null)
        {
            IEnumerable<Type> types = new[] { typeof(GameClient).Assembly, typeof(SdkStandIn).Assembly }
                .SelectMany(a => a.GetTypes())
                .Where(t => t.Namespace != "UnityEngine" && !t.IsGenericTypeDefinition && !t.IsDefined(typeof(CompilerGeneratedAttribute)));
            s_dicInitial = types.Concat(types.Select(t => t.BaseType).Where(b => b != null && b.IsConstructedGenericType)).Distinct()
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .ToDictionary(f => f, f => Copy(f.GetValue(null)));
        }
        foreach (KeyValuePair<FieldInfo, object> field in s_dicInitial) field.Key.SetValue(null, Copy(field.Value));
    }

    private static object Copy(object value)
    {
        if (value is Array array) return array.Clone();
        if (value is System.Collections.ICollection) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    private static void CopyDir(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string dest = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            File.Copy(file, dest);
        }
    }
}

public static class GameExtensions
{
    /// <summary>Runs n frames, whatever is pending.</summary>
    public static Game Frames(this Game game, int n)
    {
        for (int i = 0; i < n; i++) PlayerLoop.RunFrame();
        return game;
    }

    /// <summary>What the client logs from here on (the test's log callback takes the client's place).</summary>
    public static List<string> Log(this Game game)
    {
        List<string> lines = new List<string>();
        Application.RegisterLogCallback((text, stack, type) => lines.Add(text));
        return lines;
    }

    /// <summary>The open message boxes of a kind.</summary>
    public static T[] Boxes<T>(this Game game) where T : Component
    {
        return UISystem.Instance.uiRoot.GetComponentsInChildren<T>();
    }
}
