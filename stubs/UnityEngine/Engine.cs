// Stand-in for the Unity engine (UnityEngine): the runtime behind the objects — registry, activation,
// messages, destroys, Instantiate's cloning and the Invoke/coroutine scheduler. Host.cs drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Object> _pendingDestroys = new List<Object>();
        internal static int _deferActivation;   // > 0 while a scene is built or a clone is assembled

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static void Reset()
        {
            _objects.Clear();
            _pendingDestroys.Clear();
            _deferActivation = 0;
            Scheduler.Reset();
        }

        internal static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddHierarchy(root._transform, list);
            return list;
        }
        static void AddHierarchy(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t._children.ToArray()) AddHierarchy(child, list);
        }

        internal static void RefreshActivation(GameObject root)
        {
            if (_deferActivation > 0) return;
            foreach (GameObject go in Hierarchy(root))
                foreach (Component c in go._components.ToArray()) RefreshComponent(c);
        }

        // Awake on first activation, OnEnable/OnDisable when active-and-enabled changes
        internal static void RefreshComponent(Component c)
        {
            if (_deferActivation > 0 || c._destroyed) return;
            GameObject go = c._gameObject;
            if (go._isAsset || go._destroyed) return;
            if (go.activeInHierarchy && !c._awoken)
            {
                c._awoken = true;
                if (c is MonoBehaviour) Messages.Call(c, "Awake", null);
                if (c._destroyed) return;
            }
            bool live = go.activeInHierarchy && (!(c is Behaviour b) || b._enabled);
            if (live == c._enableNotified) return;
            c._enableNotified = live;
            if (!go.activeInHierarchy && c is MonoBehaviour script) Scheduler.StopCoroutines(script);
            if (c is MonoBehaviour) Messages.Call(c, live ? "OnEnable" : "OnDisable", null);
        }

        internal static void QueueDestroy(Object obj) { if (!_pendingDestroys.Exists(o => ReferenceEquals(o, obj))) _pendingDestroys.Add(obj); }

        internal static void FlushDestroys()
        {
            while (_pendingDestroys.Count > 0)
            {
                Object[] batch = _pendingDestroys.ToArray();
                _pendingDestroys.Clear();
                foreach (Object obj in batch) DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> hierarchy = Hierarchy(go);
                foreach (GameObject member in hierarchy)
                    foreach (Component c in member._components.ToArray()) DestroyComponent(c);
                go._transform.Detach();
                foreach (GameObject member in hierarchy) { _objects.RemoveAll(o => ReferenceEquals(o, member)); member._destroyed = true; }
            }
            else if (obj is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject; Unity refuses to
                // destroy a Transform component, logs an error and leaves the object in place.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c);
                c._gameObject._components.RemoveAll(o => ReferenceEquals(o, c));
            }
            else obj._destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c._destroyed) return;
            // A destroyed script only gets OnDisable here and never OnDestroy, unlike Unity, which
            // also sends OnDestroy to a script that was awake when it or its object is destroyed.
            if (c._enableNotified) { c._enableNotified = false; if (c is MonoBehaviour) Messages.Call(c, "OnDisable", null); }
            c._destroyed = true;
            Scheduler.Forget(c as MonoBehaviour);
        }

        // Components that take part in the frame loop: enabled behaviours on active objects, in creation order
        internal static List<Component> LiveComponents(bool behavioursOnly)
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in _objects.ToArray())
            {
                if (go._destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go._components)
                {
                    if (c._destroyed) continue;
                    if (c is Behaviour b ? b._enabled : !behavioursOnly) list.Add(c);
                }
            }
            return list;
        }

        internal static bool IsLive(Component c)
        {
            return !c._destroyed && !c._gameObject._destroyed && c._gameObject.activeInHierarchy && (!(c is Behaviour b) || b._enabled);
        }

        internal static void SendToLive(string message, object value, bool startedOnly)
        {
            foreach (Component c in LiveComponents(true))
                if (c is MonoBehaviour && (!startedOnly || c._started) && IsLive(c)) Messages.Call(c, message, value);
        }
    }

    // Messages found by reflection, public or private, through base classes; cached per type.
    // A script's exception is logged and the frame goes on, as in Unity.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> _cache = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Find(Type type, string name, bool withArgument)
        {
            if (_cache.TryGetValue((type, name, withArgument), out MethodInfo found)) return found;
            MethodInfo other = null;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.GetParameters().Length > 1) continue;
                    if ((m.GetParameters().Length == 1) == withArgument) { found = m; break; }
                    if (other == null) other = m;
                }
            found = found ?? other;
            _cache[(type, name, withArgument)] = found;
            return found;
        }

        // true when the method exists (and was called)
        internal static bool Call(Component c, string name, object value)
        {
            MethodInfo method = Find(c.GetType(), name, value != null);
            if (method == null) return false;
            Run(c, method, value);
            return true;
        }

        internal static object Invoke(Component c, string name, object value)
        {
            MethodInfo method = Find(c.GetType(), name, value != null);
            return method == null ? null : Run(c, method, value);
        }

        internal static object Run(object target, MethodInfo method, object value)
        {
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Report(Exception e) { Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace); }
    }

    // Instantiate: clones a hierarchy, copies component fields and remaps references into it
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            // The cast means only a GameObject can be cloned here, and any other Object throws
            // InvalidCastException; Unity also takes a component, clones its whole GameObject and
            // returns the copy of that component.
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> originals = new List<Component>();
            Engine._deferActivation++;
            GameObject root;
            try
            {
                root = CloneObject(source._transform, null, map, originals);
                root.name = source.name + "(Clone)";
                root._transform.position = position ?? source._transform.position;
                root._transform.rotation = rotation ?? source._transform.rotation;
                foreach (Component c in originals) CopyFields(c, (Component)map[c], map);
                foreach (Component c in originals) ((Component)map[c]).AfterClone(c);
            }
            finally { Engine._deferActivation--; }
            Engine.RefreshActivation(root);
            return map[original];
        }

        static GameObject CloneObject(Transform original, Transform parent, Dictionary<Object, Object> map, List<Component> originals)
        {
            GameObject source = original.gameObject;
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go._activeSelf = source._activeSelf;
            go._transform.localPosition = original.localPosition;
            go._transform.localRotation = original.localRotation;
            go._transform.localScale = original.localScale;
            go._transform.AttachLocal(parent);
            map[source] = go;
            map[original] = go._transform;
            foreach (Component c in source._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                copy._instanceId = Object.NextInstanceId();
                copy._gameObject = go;
                go._components.Add(copy);
                map[c] = copy;
                originals.Add(c);
            }
            foreach (Transform child in original._children.ToArray()) CloneObject(child, go._transform, map, originals);
            return go;
        }

        // every field from the component's own type down to (not including) Component
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            // Every field is copied, private or not, and the copy was made without running its
            // constructor; Unity copies only serialized fields, so in Unity a private field
            // without SerializeField starts with its initializer value rather than the source's
            // value.
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(target, CloneValue(field.GetValue(source), map));
        }

        // Object references into the hierarchy point at the clone's counterpart; arrays and lists are copied
        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CloneValue(item, map));
                return copy;
            }
            // a [Serializable] class is copied whole, as Unity serializes it
            if (value != null && !(value is Delegate) && !value.GetType().IsValueType && value.GetType().IsSerializable && value.GetType().Assembly != typeof(object).Assembly)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    field.SetValue(copy, CloneValue(field.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }

    // Invoke/InvokeRepeating timers and coroutines
    internal static class Scheduler
    {
        sealed class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }
        static readonly List<Invocation> _invokes = new List<Invocation>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();

        internal static void Reset() { _invokes.Clear(); _coroutines.Clear(); }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            _invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return _invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static void RunInvokes()
        {
            foreach (Invocation invocation in _invokes.ToArray())
            {
                if (!_invokes.Contains(invocation) || Time.time < invocation.time) continue;
                if (invocation.rate > 0f) invocation.time += invocation.rate;
                else _invokes.Remove(invocation);
                if (invocation.owner._destroyed) { _invokes.Remove(invocation); continue; }
                if (!Messages.Call(invocation.owner, invocation.method, null))
                    Debug.LogError("Trying to Invoke method: " + invocation.owner.GetType().Name + "." + invocation.method + " couldn't be called.");
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { _owner = owner, _routine = routine };
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        // Runs the routine to its next yield and records what it waits for
        static void Step(Coroutine coroutine)
        {
            coroutine._atEndOfFrame = false;
            bool more;
            try { more = coroutine._routine.MoveNext(); }
            catch (Exception e) { Messages.Report(e); more = false; }
            if (!more) { Finish(coroutine); return; }
            object yielded = coroutine._routine.Current;
            coroutine._resumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds and WaitForEndOfFrame are told apart; any other yielded value,
            // including a nested Coroutine, resumes on the next frame, while Unity waits for a
            // yielded Coroutine to finish.
            coroutine._resumeTime = yielded is WaitForSeconds wait ? Time.time + wait._seconds : 0f;
            coroutine._atEndOfFrame = yielded is WaitForEndOfFrame;
        }

        static void Finish(Coroutine coroutine) { _coroutines.Remove(coroutine); }

        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (!_coroutines.Contains(coroutine) || coroutine._atEndOfFrame != endOfFrame) continue;
                if (!endOfFrame && (Time.frameCount < coroutine._resumeFrame || Time.time < coroutine._resumeTime)) continue;
                Step(coroutine);
            }
        }

        // Deactivating or destroying a script's object ends its coroutines; destroying also its invokes
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
                if (coroutine._owner == (object)owner) Finish(coroutine);
        }

        internal static void Forget(MonoBehaviour owner)
        {
            if (owner == null) return;
            StopCoroutines(owner);
            CancelInvoke(owner, null);
        }
    }
}
