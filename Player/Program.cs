// The host's part, as Unity plays it: makes the GameClient object and the UI root, loads scene "login",
// runs frames, and takes one action a line from standard input, printing the top layer after each.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Start();
        PlayerLoop.RunUntilIdle();
        Console.WriteLine(Screen());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            if (!Act(line)) break;
            PlayerLoop.RunUntilIdle();
            Console.WriteLine(Screen());
        }
    }

    /// <summary>The scene's objects: the client and the UI root with its camera; then scene "login".</summary>
    public static void Start()
    {
        new GameObject("GameClient").AddComponent<GameClient>();
        GameObject root = new GameObject("UIRoot");
        new GameObject("Camera").transform.parent = root.transform;
        root.transform.Find("Camera").gameObject.AddComponent<Camera>();
        root.AddComponent<UISystem>();
        Application.LoadLevelAsync("login");
    }

    /// <summary>One action; false when the application quits.</summary>
    public static bool Act(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : null;
        switch (parts[0])
        {
            case "open": UISystem.Instance.CreateLayer(arg); return true;
            case "pause": PlayerLoop.SendToAll("OnApplicationPause", true); return true;
            case "resume": PlayerLoop.SendToAll("OnApplicationPause", false); return true;
            case "quit": PlayerLoop.SendToAll("OnApplicationQuit", null); return false;
            case "device": Device(arg); return true;
        }
        GameObject top = TopMost();
        if (top == null) { Console.WriteLine("(no layer open)"); return true; }
        if (parts[0] == "type") { Type(top, arg); return true; }
        Transform named = arg == null ? null : Find(top.transform, arg);
        if (named != null) named.gameObject.SendMessage(parts[0], null, SendMessageOptions.DontRequireReceiver);
        else top.BroadcastMessage(parts[0], Convert(top, parts[0], arg), SendMessageOptions.DontRequireReceiver);
        return true;
    }

    // type <object> <text>: what typing leaves in the named input of the top layer, or the item picked in a popup list.
    private static void Type(GameObject top, string arg)
    {
        string[] parts = (arg ?? string.Empty).Split(new[] { ' ' }, 2);
        Transform named = Find(top.transform, parts[0]);
        string text = parts.Length > 1 ? parts[1] : string.Empty;
        if (named == null) { Console.WriteLine("(no " + parts[0] + " in the top layer)"); return; }
        foreach (UIInput input in named.gameObject.GetComponents<UIInput>()) input.text = text;
        foreach (UIPopupList popup in named.gameObject.GetComponents<UIPopupList>()) popup.selection = text;
    }

    // device <object> <method> [argument]: the device's UnitySendMessage to a root object (its argument a string).
    private static void Device(string arg)
    {
        string[] parts = (arg ?? string.Empty).Split(new[] { ' ' }, 3);
        GameObject target = GameObject.Find(parts[0]);
        if (target == null || parts.Length < 2) Console.WriteLine("(no object " + parts[0] + ", or no method)");
        else target.SendMessage(parts[1], parts.Length > 2 ? parts[2] : string.Empty, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The top layer or message box: the UI root's last active child.</summary>
    public static GameObject TopMost()
    {
        Transform root = UISystem.Instance.uiRoot.transform;
        for (int i = root.childCount - 1; i >= 0; i--)
        {
            GameObject child = root.GetChild(i).gameObject;
            if (child.activeSelf && child.GetComponents<Camera>().Length == 0) return child;
        }
        return null;
    }

    private static Transform Find(Transform t, string name)
    {
        foreach (Transform child in t)
        {
            if (child.gameObject.name == name) return child;
            Transform found = Find(child, name);
            if (found != null) return found;
        }
        return null;
    }

    // The argument as the receiving method takes it (a menu index as int, a stage id as string).
    private static object Convert(GameObject top, string method, string arg)
    {
        if (arg == null) return null;
        foreach (MonoBehaviour mb in top.GetComponentsInChildren<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
            if (m != null) return System.Convert.ChangeType(arg, m.GetParameters()[0].ParameterType);
        }
        return arg;
    }

    /// <summary>The top layer as text: its active objects with label texts, sprite names and textures.</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        GameObject top = TopMost();
        sb.Append("== scene ").Append(Application.loadedLevelName);
        if (UISystem.Instance.InLoading) sb.Append(" [loading]");
        sb.AppendLine();
        if (top != null) Print(top.transform, 0, sb);
        return sb.ToString().TrimEnd();
    }

    private static void Print(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        string shown = string.Join(" ", t.gameObject.GetComponents<Component>().Select(Describe).Where(s => s.Length > 0));
        sb.Append(new string(' ', depth * 2)).Append(t.gameObject.name);
        if (shown.Length > 0) sb.Append(": ").Append(shown);
        sb.AppendLine();
        foreach (Transform child in t) Print(child, depth + 1, sb);
    }

    private static string Describe(Component c)
    {
        if (c is UILabel label && label.text.Length > 0) return "\"" + label.text.Replace("\n", "\\n") + "\"";
        if (c is UISprite sprite && sprite.spriteName.Length > 0) return "[" + sprite.spriteName + "]";
        if (c is UITexture tex && tex.mainTexture != null) return "<" + tex.mainTexture.name + ">";
        if (c is UIInput input && input.text.Length > 0) return "\"" + input.text + "\"";
        if (c is UIPopupList popup && popup.items.Count > 0) return "{" + string.Join(" ", popup.items) + "}" + (popup.selection.Length > 0 ? " \"" + popup.selection + "\"" : "");
        return string.Empty;
    }
}
