/*
 * Receives the plugin's Facebook login reply as text and passes it on as an integer to
 * FacebookLoginDelegate. GetInstance returns the awoken instance or, while playing, creates one on
 * a new GameObject.
 */
using UnityEngine;

public class PlatformCallback : MonoBehaviour
{
    static PlatformCallback instance_;
    static bool initialized = false;

    public CallbackInt FacebookLoginDelegate;

    void Awake()
    {
        instance_ = this;
        initialized = true;
        DontDestroyOnLoad(gameObject);
    }

    // The plugin's answer to Platform.Login("facebookLoginCallback"): 0 when the user has signed in
    void facebookLoginCallback(string ret)
    {
        if (FacebookLoginDelegate != null)
        {
            // With no subscriber the reply is dropped; otherwise text such as "0" becomes 0, and
            // non-numeric text makes int.Parse throw.
            FacebookLoginDelegate(int.Parse(ret));
        }
    }

	// Use this for initialization
	void Start () {
        this.name = "PlatformCallback";
	}

    public static PlatformCallback GetInstance()
    {
        if (!initialized && Application.isPlaying)
        {
            initialized = true;
            instance_ = new GameObject("PlatformCallback").AddComponent<PlatformCallback>();
        }

        return instance_;
    }  
}
