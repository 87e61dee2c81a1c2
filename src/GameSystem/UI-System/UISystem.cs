/*
 * Keeps two ordered lists of UI objects under this root, normal layers and message boxes, plus a
 * set of objects that currently show a loading mark. Open loads a prefab from GUI/, parents it
 * here, records it and sends it OnLoad; the LoadOperation it receives can ask for the loading
 * mark. Backward removes and destroys one object, and when that object was the top layer, the
 * layer below gets OnRefresh. Scene changes go through OnPreChangeScene, which destroys
 * everything, then OnPostChangeScene, which opens the layer mapped to the new scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI 系统：挂在 UI 根节点上，界面按层压栈，消息框在所有界面之上
/// </summary>
public class UISystem : MonoBehaviour
{
	public enum Layer
	{
		Layer_Normal,
		Layer_MessageBox_High,
		Layer_MessageBox_Top,
	}

	/// <summary>
	/// Sent along with OnLoad and OnRefresh. Only Open reads bInLoading back, and true there adds
	/// the object to the loading set.
	/// </summary>
	public class LoadOperation
	{
		public bool bInLoading = false;
	}

	// 场景对应的界面
	private static readonly Dictionary<string, string> s_dicSceneLayers = new Dictionary<string, string>()
	{
		{"login", "LoginRegister/LoginRegisterUI"},
	};

	private static UISystem s_pobjInstance;

	private List<GameObject> m_listLayers = new List<GameObject>();
	private List<GameObject> m_listMessageBoxes = new List<GameObject>();
	private HashSet<GameObject> m_setLoading = new HashSet<GameObject>();
	private bool m_bInChanging = false;

	public static UISystem Instance
	{
		get
		{
			// Falls back to a scene search when Awake has not stored an instance or the stored one
			// was destroyed. It gives null if no UISystem exists.
			if (s_pobjInstance == null)
			{
				s_pobjInstance = FindObjectOfType(typeof(UISystem)) as UISystem;
			}
			return s_pobjInstance;
		}
	}

	void Awake()
	{
		// Replaces any earlier instance and keeps the root across scene loads, so the lists below
		// outlive a scene change.
		s_pobjInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	public GameObject uiRoot
	{
		get { return gameObject; }
	}

	/// <summary>
	/// 最上层的界面（不含消息框）
	/// </summary>
	public GameObject Top
	{
		get
		{
			// Destroyed objects compare equal to null in Unity, so they are pruned before the last
			// entry is taken as the top.
			m_listLayers.RemoveAll(l => l == null);
			return m_listLayers.Count > 0 ? m_listLayers[m_listLayers.Count - 1] : null;
		}
	}

	public bool InChanging
	{
		get { return m_bInChanging; }
	}

	/// <summary>
	/// 是否正在显示加载标记
	/// </summary>
	public bool InLoading
	{
		get
		{
			// Pruned the same way, so a destroyed object no longer counts as loading.
			m_setLoading.RemoveWhere(l => l == null);
			return m_setLoading.Count > 0;
		}
	}

	public bool InLayer(string name)
	{
		// Compares against the object name that Open sets to the last path segment, so
		// "LoginRegister/LoginRegisterUI" is matched as "LoginRegisterUI".
		return Top != null && Top.name == name;
	}

	public void CreateLayer(string path)
	{
		CreateLayer(path, null);
	}

	public void CreateLayer(string path, Action<GameObject> cb)
	{
		GameObject layer = Open(path, m_listLayers);
		if (layer != null && cb != null) cb(layer);
	}

	public void CreateMessageBox(string path, Action<GameObject> cb)
	{
		CreateMessageBox(path, Layer.Layer_MessageBox_High, cb);
	}

	public void CreateMessageBox(string path, Layer layer, Action<GameObject> cb)
	{
		// Boxes go to their own list, so they never become Top and never receive OnRefresh.
		GameObject box = Open(path, m_listMessageBoxes);
		if (box != null && cb != null) cb(box);
	}

	private GameObject Open(string path, List<GameObject> list)
	{
		UnityEngine.Object prefab = null;
		// prefab is checked right after Load returns, so it is found only if Load has already run
		// the callback by then. Otherwise the error path below returns null.
		ResourceSystem.Load("GUI/" + path, delegate(UnityEngine.Object asset) { prefab = asset; });
		if (prefab == null)
		{
			DebugLog.LogError("UISystem: no prefab GUI/" + path);
			return null;
		}

		GameObject obj = Instantiate(prefab) as GameObject;
		// Keeps the text after the last '/'. A path with no '/' stays whole because LastIndexOf
		// returns -1.
		obj.name = path.Substring(path.LastIndexOf('/') + 1);
		obj.transform.parent = transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		// The object is recorded before OnLoad is sent, so it is already in its list while it
		// handles OnLoad.
		list.Add(obj);

		LoadOperation op = new LoadOperation();
		// DontRequireReceiver lets prefabs without an OnLoad handler open without an error.
		obj.SendMessage("OnLoad", op, SendMessageOptions.DontRequireReceiver);
		if (op.bInLoading)
		{
			ShowLoading(obj);
		}
		return obj;
	}

	/// <summary>
	/// 关闭界面，并通知下面的界面刷新
	/// </summary>
	public void Backward(GameObject layer)
	{
		// Dropped from the loading set first, whichever list the object belongs to.
		m_setLoading.Remove(layer);
		// Closing a message box notifies nothing underneath it.
		if (m_listMessageBoxes.Remove(layer))
		{
			Destroy(layer);
			return;
		}

		// Top must be read before the removal; afterwards the layer below would already be Top and
		// the refresh check would compare against the wrong object.
		bool wasTop = layer == Top;
		m_listLayers.Remove(layer);
		Destroy(layer);
		// The object has already left the list, so Top here is the layer below, even though
		// Destroy only takes effect at the end of the frame.
		if (wasTop && Top != null)
		{
			Top.SendMessage("OnRefresh", new LoadOperation(), SendMessageOptions.DontRequireReceiver);
		}
	}

	public void ShowLoading(GameObject layer)
	{
		m_setLoading.Add(layer);
	}

	public void OnLoadOK(GameObject layer)
	{
		m_setLoading.Remove(layer);
	}

	public void HideLoading()
	{
		// Clears the mark for every object at once, not for just one.
		m_setLoading.Clear();
	}

	/// <summary>
	/// 向所有打开的界面与消息框广播消息
	/// </summary>
	public void BroadcastMessage(string name)
	{
		BroadcastMessage(name, null);
	}

	public void BroadcastMessage(string name, object arg)
	{
		// A copy is iterated, so a receiver that opens or closes windows does not change a list in
		// the middle of the foreach.
		List<GameObject> all = new List<GameObject>(m_listLayers);
		all.AddRange(m_listMessageBoxes);
		foreach (GameObject obj in all)
		{
			if (obj != null)
			{
				// Reaches each window object and all of its children.
				obj.BroadcastMessage(name, arg, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void OnUpdate()
	{
		// Prunes destroyed objects from both lists. The loading set is pruned separately whenever
		// InLoading is read.
		m_listLayers.RemoveAll(l => l == null);
		m_listMessageBoxes.RemoveAll(l => l == null);
	}

	/// <summary>
	/// 切换场景前关闭所有界面
	/// </summary>
	public void OnPreChangeScene()
	{
		// Stays true until OnPostChangeScene and is exposed through InChanging.
		m_bInChanging = true;
		foreach (GameObject obj in m_listMessageBoxes) Destroy(obj);
		foreach (GameObject obj in m_listLayers) Destroy(obj);
		// The lists are emptied at once because Destroy is deferred to the end of the frame.
		m_listMessageBoxes.Clear();
		m_listLayers.Clear();
		HideLoading();
	}

	/// <summary>
	/// 场景加载完成后打开该场景的界面
	/// </summary>
	public void OnPostChangeScene()
	{
		m_bInChanging = false;
		string path;
		// Only the "login" scene has a mapped layer, so other scenes open nothing here.
		if (s_dicSceneLayers.TryGetValue(Application.loadedLevelName, out path))
		{
			CreateLayer(path);
		}
	}
}
