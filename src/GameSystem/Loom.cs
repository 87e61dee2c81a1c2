/*
 * Creates the Loom lazily. The first read of Current makes a "Loom" object that survives scene
 * loads and attaches this component, and later reads return that same component. Init does
 * nothing.
 */
using UnityEngine;

/// <summary>
/// 主线程调度器：这个客户端没有别的线程的调用要转到主线程
/// </summary>
public class Loom : MonoBehaviour
{
    private static Loom s_pobjCurrent;

    public static Loom Current
    {
        get
        {
            if (s_pobjCurrent == null)
            {
                GameObject obj = new GameObject("Loom");
                DontDestroyOnLoad(obj);
                s_pobjCurrent = obj.AddComponent<Loom>();
            }
            return s_pobjCurrent;
        }
    }

    public void Init()
    {
    }
}
