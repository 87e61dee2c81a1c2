/*
 * Keeps one scene-persistent component that hands string messages to a single subscriber delegate.
 * GetInstance returns the component that has awoken or, while playing, creates one on a new
 * GameObject; both paths share the static instance_ and initialized fields.
 */
using System;
using UnityEngine;

public class PPServiceManagerController : MonoBehaviour
{
    static PPServiceManagerController instance_;
    /// <summary>
    /// Awake sets this as well as Initialize, so a component placed in a scene stops GetInstance
    /// from creating a second one.
    /// </summary>
    static bool initialized = false;

    public Action<string> CallbackDelegate;

    void Awake()
    {
        instance_ = this;
        initialized = true;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Any exception from the subscriber is caught here and only its message is logged.
    /// </summary>
    public void HanddelCallBackMessage(string Message)
    {
        try
        {
            if (CallbackDelegate != null)
            {
                CallbackDelegate(Message);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            
        }
    }
    
    static void Initialize()
    {
        if (!initialized && Application.isPlaying)
        {
            initialized = true;
            instance_ = new GameObject("PPServiceManagerController").AddComponent<PPServiceManagerController>();
        }
    }

    // Use this for initialization
    void Start()
    {
        this.name = "PPServiceManagerController";
    }


    public static PPServiceManagerController GetInstance()
    {
        Initialize();
        return instance_;
    }
}
