using UnityEngine;

public class PlatformCallback : MonoBehaviour
{
    static PlatformCallback instance_;
    static bool initialized = false;

    void Awake()
    {
        instance_ = this;
        initialized = true;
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
