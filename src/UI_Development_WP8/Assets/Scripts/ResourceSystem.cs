/*
 * Loads an asset synchronously from Resources and hands it to the callback. When nothing is found
 * at the path, it logs a warning and passes null.
 */
using System;
using UnityEngine;

/// <summary>
/// 资源加载：从 Resources 读取资源并交给回调
/// </summary>
public static class ResourceSystem
{
    public static void Load(string path, Action<UnityEngine.Object> cb)
    {
        UnityEngine.Object asset = Resources.Load(path);
        if (asset == null)
        {
            DebugLog.LogWarning("ResourceSystem.Load failed: " + path);
        }
        if (cb != null)
        {
            cb(asset);
        }
    }
}
