/*
 * Loads a prefab from Effects/ through ResourceSystem, instantiates it, and adds an Effect
 * component if it has none before handing it to the caller. A missing prefab passes null instead.
 * After Start, the effect runs its optional callback once m_fDuration seconds have passed and then
 * destroys itself.
 */
using System;
using UnityEngine;

/// <summary>
/// 特效：从 Resources/Effects 加载，播放结束时回调
/// </summary>
public class Effect : MonoBehaviour
{
    public float m_fDuration = 2f;
    private Callback m_pfunCallback;

    public static void Create(string path, Action<Effect> cb)
    {
        ResourceSystem.Load("Effects/" + path, delegate(UnityEngine.Object prefab)
        {
            if (prefab == null)
            {
                cb(null);
                return;
            }
            GameObject obj = Instantiate(prefab) as GameObject;
            Effect effect = obj.GetComponent<Effect>();
            if (effect == null) effect = obj.AddComponent<Effect>();
            cb(effect);
        });
    }

    public void SetCallback(Callback cb)
    {
        m_pfunCallback = cb;
    }

    void Start()
    {
        Invoke("OnFinish", m_fDuration);
    }

    void OnFinish()
    {
        if (m_pfunCallback != null) m_pfunCallback();
        Destroy(gameObject);
    }
}
