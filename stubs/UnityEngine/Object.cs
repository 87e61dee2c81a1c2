// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members this client calls, behaving as the client expects of Unity. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_bDestroyed;
        private string m_strName = string.Empty;

        public virtual string name { get { return m_strName; } set { m_strName = value; } }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_bDestroyed;
            bool bNull = (object)b == null || b.m_bDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            // The delay t is ignored here: the object joins the pending destroy list whatever t
            // is, while Unity waits t seconds before destroying it.
            PlayerLoop.s_listDestroy.Add(obj);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            PlayerLoop.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // The root of the object's whole hierarchy is kept here, whereas Unity applies
            // DontDestroyOnLoad only to root objects and warns when given a child.
            if (go != null) go.transform.root.gameObject.m_bKeepOnLoad = true;
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in PlayerLoop.s_listObjects.ToArray())
            {
                if (go == null || !go.activeInHierarchy) continue;
                Component c = go.m_listComponents.FirstOrDefault(x => type.IsInstanceOfType(x));
                if (c != null) return c;
            }
            return null;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Cloner.Clone(go);
            if (original is Component c)
            {
                GameObject copy = Cloner.Clone(c.gameObject);
                int index = c.gameObject.m_listComponents.IndexOf(c);
                return copy.m_listComponents[index];
            }
            // Any other kind of object comes back as itself, not a copy, unlike Unity, which
            // clones it.
            return original;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_listComponents = new List<Component>();
        internal bool m_bActive = true;
        internal bool m_bAsset;          // a prefab: gets no messages and is not in the scene
        internal bool m_bPlaceholder;    // supplies a component that is asked of it
        internal bool m_bKeepOnLoad;
        private readonly Transform m_pTransform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            m_bAsset = PlayerLoop.s_bBuildingAsset;
            m_pTransform = new Transform();
            m_pTransform.m_pobjGameObject = this;
            m_listComponents.Add(m_pTransform);
            if (!m_bAsset) PlayerLoop.s_listObjects.Add(this);
        }

        public Transform transform { get { return m_pTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_bActive; } }
        public bool activeInHierarchy
        {
            get { return m_bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Deactivating only clears the flag here; no OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            m_bActive = value;
            if (value && activeInHierarchy) PlayerLoop.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_pobjGameObject = this;
            m_listComponents.Add(c);
            if (m_bPlaceholder) Placeholder.FillFields(c);
            if (c is MonoBehaviour mb && !m_bAsset)
            {
                PlayerLoop.s_listBehaviours.Add(mb);
                if (activeInHierarchy) PlayerLoop.Awake(mb);
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            Component c = m_listComponents.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.m_bDestroyed);
            // Unity returns null for a missing component. Here a placeholder object instead gets a
            // new component of that type, as long as the type is a concrete Component.
            if (c == null && m_bPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return m_listComponents.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponentsInChildren<T>().FirstOrDefault();
            if (found == null && m_bPlaceholder) return GetComponent<T>();
            return found;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.m_bActive) return;
            list.AddRange(go.m_listComponents.Where(c => !c.m_bDestroyed).OfType<T>());
            foreach (Transform child in go.transform.m_listChildren.ToArray()) Collect(child.gameObject, includeInactive, list);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messaging.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Transform t in transform.SelfAndDescendants()) found |= Messaging.Send(t.gameObject, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Matches the name against every active object and treats '/' as an ordinary
            // character, whereas Unity reads a name containing '/' as a path down the hierarchy.
            return PlayerLoop.s_listObjects.FirstOrDefault(go => go != null && go.activeInHierarchy && go.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject m_pobjGameObject;

        public GameObject gameObject { get { return m_pobjGameObject; } }
        public Transform transform { get { return m_pobjGameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_bEnabled = true;
        /// <summary>
        /// Setting enabled sends no OnEnable or OnDisable here, though Unity sends them.
        /// </summary>
        public bool enabled { get { return m_bEnabled; } set { m_bEnabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time) { PlayerLoop.s_listInvokes.Add(new PlayerLoop.Timer(this, methodName, Time.time + time)); }
        public bool IsInvoking(string methodName) { return PlayerLoop.s_listInvokes.Any(t => t.m_pOwner == this && t.m_strMethod == methodName); }
        public void CancelInvoke(string methodName) { PlayerLoop.s_listInvokes.RemoveAll(t => t.m_pOwner == this && t.m_strMethod == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_pParent;
        internal readonly List<Transform> m_listChildren = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return m_pParent; }
            set
            {
                if (m_pParent != null) m_pParent.m_listChildren.Remove(this);
                // localPosition is kept, so the world position moves with the new parent; Unity's
                // parent setter keeps the world position and changes localPosition instead.
                m_pParent = value;
                if (value != null)
                {
                    value.m_listChildren.Add(this);
                    if (gameObject.activeInHierarchy) PlayerLoop.AwakeTree(gameObject);
                }
            }
        }
        public Transform root { get { return m_pParent == null ? this : m_pParent.root; } }
        public Vector3 position
        {
            // Only the parents' positions are added up; their rotation and scale are ignored,
            // whereas Unity applies them. For example, with the parent at (1,0,0) scaled by 2 and
            // the child at local (1,0,0), this gives (2,0,0) here and (3,0,0) in Unity.
            get { return m_pParent == null ? localPosition : m_pParent.position + localPosition; }
            set { localPosition = m_pParent == null ? value : value - m_pParent.position; }
        }
        /// <summary>
        /// This is the local rotation only; Unity combines it with the parents' rotations.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public int childCount { get { return m_listChildren.Count; } }
        public Transform GetChild(int index) { return m_listChildren[index]; }
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.m_listChildren.FirstOrDefault(c => c.gameObject.name == part);
                if (current == null) return null;
            }
            return current;
        }
        public Transform FindChild(string name) { return Find(name); }
        public IEnumerator GetEnumerator() { return m_listChildren.ToList().GetEnumerator(); }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in m_listChildren.ToArray())
            {
                if (!child.gameObject.m_bActive) continue;
                foreach (Transform t in child.SelfAndDescendants()) yield return t;
            }
        }
    }

    // Message delivery by reflection, as Unity's SendMessage does (private methods too, one argument or none).
    internal static class Messaging
    {
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo noArg = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                    if (ps.Length == 0 && noArg == null) noArg = m;
                }
            }
            return noArg;
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy || go.m_bAsset) return false;
            bool found = false;
            foreach (MonoBehaviour mb in go.m_listComponents.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.m_bDestroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), name, value);
                if (m == null) continue;
                found = true;
                Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return found;
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
