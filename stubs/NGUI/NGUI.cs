// Stand-in for the NGUI widgets this client uses (UILabel, UISprite with its atlas, UITexture, UIButton,
// UIButtonMessage, UIGrid, UIInput, UIPopupList, UIDraggablePanel, UITweener, TweenPosition): only the called
// members, holding their state so the host can print the screen. Not NGUI's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
    public Color color = new Color(1f, 1f, 1f, 1f);
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] private string mText = string.Empty;
    public virtual string text { get { return mText; } set { mText = value ?? string.Empty; } }
}

public class UIAtlas : Object
{
    public UIAtlas() { name = "ui_common"; }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public UIAtlas atlas = new UIAtlas();
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = new Color(1f, 1f, 1f, 1f);
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    // Orders the children by name and lays them out one under another.
    public void Reposition()
    {
        // Always sorts by name and stacks the children downward by cellHeight; NGUI's UIGrid sorts
        // only when its sorted flag is set and lays children out horizontally by default.
        List<Transform> children = transform.m_listChildren.OrderBy(t => t.gameObject.name, System.StringComparer.Ordinal).ToList();
        transform.m_listChildren.Clear();
        transform.m_listChildren.AddRange(children);
        for (int i = 0; i < children.Count; i++) children[i].localPosition = new Vector3(0, -i * cellHeight, 0);
    }
}

public class UIInput : MonoBehaviour
{
    public string text = string.Empty;
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public string selection = string.Empty;
}

public class UIDraggablePanel : MonoBehaviour
{
    /// <summary>
    /// Does nothing here; NGUI moves the panel back to its starting scroll position.
    /// </summary>
    public void ResetPosition() { }
}

public abstract class UITweener : MonoBehaviour, IBusy
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    private float m_fFactor;

    bool IBusy.Busy { get { return true; } }

    public void Reset() { m_fFactor = 0f; }

    protected abstract void OnUpdate(float factor);

    void Update()
    {
        m_fFactor += duration > 0f ? Time.deltaTime / duration : 1f;
        if (m_fFactor < 1f) { OnUpdate(m_fFactor); return; }
        OnUpdate(1f);
        // Loop and PingPong both restart from 0 here, whereas NGUI's PingPong runs back the other
        // way.
        if (style == Style.Once)
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
        else m_fFactor = 0f;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tp = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tp.from = go.transform.localPosition;
        tp.to = pos;
        tp.duration = duration;
        tp.style = Style.Once;
        tp.Reset();
        tp.enabled = true;
        return tp;
    }
}
