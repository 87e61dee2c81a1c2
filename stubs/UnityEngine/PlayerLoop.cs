// Stand-in for Unity's player loop: the one call that runs a frame (Awake/Start/Update, coroutines, Invoke,
// queued native messages, OnLevelWasLoaded, deferred Destroy) on a simulated clock, and Instantiate's deep copy.
// Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour m_pOwner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_objWait;
        internal float m_fResumeAt;
        internal bool m_bDone;
    }

    public static class PlayerLoop
    {
        /// <summary>
        /// Each frame advances the clock by exactly this step, so Time.time after n frames is n/30
        /// seconds however much real time passed; Unity's Time.time follows the real time between
        /// frames.
        /// </summary>
        public const float FrameStep = 1f / 30f;

        internal static readonly List<GameObject> s_listObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_listBehaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_listCoroutines = new List<Coroutine>();
        internal static readonly List<Timer> s_listInvokes = new List<Timer>();
        internal static readonly List<Object> s_listDestroy = new List<Object>();
        internal static readonly List<Action> s_listQueued = new List<Action>();
        internal static bool s_bBuildingAsset;

        internal sealed class Timer
        {
            internal MonoBehaviour m_pOwner;
            internal string m_strMethod;
            internal float m_fAt;
            internal Timer(MonoBehaviour owner, string method, float at) { m_pOwner = owner; m_strMethod = method; m_fAt = at; }
        }

        /// <summary>Queues a call for the next frame, as a native plugin's UnitySendMessage arrives.</summary>
        public static void Queue(Action action) { lock (s_listQueued) s_listQueued.Add(action); }

        /// <summary>Runs one frame.</summary>
        public static void RunFrame()
        {
            // While a WWW is pending, the frame blocks for up to one frame step of real time so
            // that a reply landing in that wait is seen by this frame's queued calls, coroutines
            // and Updates; Unity never holds a frame back for a request.
            WWW.WaitForAny(FrameStep);
            Time.Advance(FrameStep);

            Action[] queued;
            lock (s_listQueued) { queued = s_listQueued.ToArray(); s_listQueued.Clear(); }
            foreach (Action a in queued) Guard(a);

            foreach (MonoBehaviour mb in s_listBehaviours.ToArray())
            {
                if (!Runs(mb) || mb.m_bStarted) continue;
                mb.m_bStarted = true;
                CallNamed(mb, "Start");
            }
            foreach (MonoBehaviour mb in s_listBehaviours.ToArray())
            {
                if (Runs(mb)) CallNamed(mb, "Update");
            }
            foreach (Coroutine c in s_listCoroutines.ToArray())
            {
                if (c.m_pOwner == null || !c.m_pOwner.gameObject.activeInHierarchy) { c.m_bDone = true; s_listCoroutines.Remove(c); continue; }
                if (Ready(c)) Step(c);
            }
            foreach (Timer t in s_listInvokes.Where(t => t.m_fAt <= Time.time).ToArray())
            {
                s_listInvokes.Remove(t);
                if (t.m_pOwner != null) CallNamed(t.m_pOwner, t.m_strMethod);
            }
            foreach (Object o in s_listDestroy.ToArray()) DestroyNow(o);
            s_listDestroy.Clear();
            s_listObjects.RemoveAll(o => o.m_bDestroyed);
            s_listBehaviours.RemoveAll(o => o.m_bDestroyed);
        }

        /// <summary>Runs frames until nothing is in flight or due within the horizon (seconds) for three frames
        /// in a row (an Update may act on what the last reply left), at most maxFrames.</summary>
        public static int RunUntilIdle(float horizon = 5f, int maxFrames = 3000)
        {
            int n = 0, idle = 0;
            while (n < maxFrames && idle < 3)
            {
                RunFrame();
                n++;
                idle = IsIdle(horizon) ? idle + 1 : 0;
            }
            return n;
        }

        public static bool IsIdle(float horizon)
        {
            lock (s_listQueued) if (s_listQueued.Count > 0) return false;
            if (s_listDestroy.Count > 0) return false;
            float until = Time.time + horizon;
            if (s_listInvokes.Any(t => t.m_fAt <= until)) return false;
            foreach (Coroutine c in s_listCoroutines)
            {
                if (c.m_objWait is WaitForSeconds) { if (c.m_fResumeAt <= until) return false; }
                else return false;
            }
            return !s_listBehaviours.Any(b => b is IBusy busy && Runs(b) && busy.Busy);
        }

        /// <summary>Destroys every object and clears the loop, the clock and PlayerPrefs: a clean start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_listObjects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            s_listObjects.Clear(); s_listBehaviours.Clear(); s_listCoroutines.Clear(); s_listInvokes.Clear();
            s_listDestroy.Clear(); lock (s_listQueued) s_listQueued.Clear();
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Application.Reset();
        }

        internal static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_bDestroyed && mb.enabled && mb.m_bAwoken && mb.gameObject.activeInHierarchy;
        }

        internal static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void CallNamed(MonoBehaviour mb, string name)
        {
            MethodInfo m = Messaging.FindMethod(mb.GetType(), name, null);
            if (m != null && m.GetParameters().Length == 0) Messaging.Call(mb, m, null);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.m_bAwoken) return;
            mb.m_bAwoken = true;
            CallNamed(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (go.m_bAsset) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>().Where(b => !b.m_bAwoken).ToArray()) Awake(mb);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_bDestroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_listChildren.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_listComponents.ToArray()) DestroyNow(c);
                go.m_bDestroyed = true;
                if (go.transform.m_pParent != null) go.transform.m_pParent.m_listChildren.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                c.m_bDestroyed = true;
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_bAwoken) CallNamed(mb, "OnDestroy");
                    s_listCoroutines.RemoveAll(x => x.m_pOwner == mb);
                    s_listInvokes.RemoveAll(x => x.m_pOwner == mb);
                }
                if (!(c is Transform)) c.gameObject.m_listComponents.Remove(c);
            }
            else obj.m_bDestroyed = true;
        }

        /// <summary>Sends a message to every behaviour of every live object (OnApplicationPause, OnApplicationQuit...).</summary>
        public static void SendToAll(string name, object value)
        {
            foreach (MonoBehaviour mb in s_listBehaviours.ToArray())
            {
                if (!Runs(mb)) continue;
                MethodInfo m = Messaging.FindMethod(mb.GetType(), name, value);
                if (m != null) Messaging.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { m_pOwner = owner };
            c.m_stack.Push(routine);
            s_listCoroutines.Add(c);
            Step(c);
            return c;
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.m_objWait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= c.m_fResumeAt;
                case WWW w: return w.isDone;
                case Coroutine other: return other.m_bDone;
                default: return true;
            }
        }

        private static void Step(Coroutine c)
        {
            while (true)
            {
                IEnumerator top = c.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); moved = false; c.m_stack.Clear(); }
                if (!moved)
                {
                    if (c.m_stack.Count > 0) c.m_stack.Pop();
                    if (c.m_stack.Count == 0) { c.m_bDone = true; s_listCoroutines.Remove(c); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { c.m_stack.Push(nested); continue; }
                c.m_objWait = current;
                if (current is WaitForSeconds w) c.m_fResumeAt = Time.time + w.m_fSeconds;
                return;
            }
        }
    }

    internal interface IBusy { bool Busy { get; } }

    // Instantiate: a deep copy of the object, its children and its components' serialized fields; references
    // into the copied tree point at the copies, as Unity's Instantiate does.
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool building = PlayerLoop.s_bBuildingAsset;
            PlayerLoop.s_bBuildingAsset = false;
            GameObject copy = CopyTree(original, map);
            PlayerLoop.s_bBuildingAsset = building;
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component src) || pair.Key is Transform) continue;
                foreach (FieldInfo f in Placeholder.SerializedFields(src.GetType()))
                {
                    object value = f.GetValue(src);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    f.SetValue(pair.Value, value);
                }
            }
            if (copy.activeInHierarchy) PlayerLoop.AwakeTree(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name) { m_bActive = src.m_bActive, m_bPlaceholder = src.m_bPlaceholder };
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.localEulerAngles = src.transform.localEulerAngles;
            dst.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.m_listComponents)
            {
                if (c is Transform || c.m_bDestroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_pobjGameObject = dst;
                dst.m_listComponents.Add(copy);
                if (copy is MonoBehaviour mb) PlayerLoop.s_listBehaviours.Add(mb);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_listChildren)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.m_pParent = dst.transform;
                dst.transform.m_listChildren.Add(childCopy.transform);
            }
            return dst;
        }
    }
}
