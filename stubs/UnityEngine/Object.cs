// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int _nextInstanceId;
        internal bool _destroyed;
        internal int _instanceId = ++_nextInstanceId;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object obj) { return (object)obj == null || obj._destroyed; }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return _instanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.QueueDestroy(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject._keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }

        internal static int NextInstanceId() { return ++_nextInstanceId; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true, _keepOnLoad, _isAsset;
        string _tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Engine.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public string tag { get { return _tag; } set { _tag = value; } }
        public int layer { get; set; }

        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return _activeSelf && ((object)_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
        }
        // Unity 4: the old `active` reads activeInHierarchy and sets like SetActive
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.RefreshActivation(this);
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (GameObject go in Engine.Hierarchy(this)) go._activeSelf = state;
            Engine.RefreshActivation(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            Engine.RefreshComponent(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in _components) if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in _components) if (!c._destroyed && c is T t) found.Add(t);
            return found.ToArray();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // Components of an inactive object still get the message in this stub, unlike Unity,
            // which sends no messages to inactive objects.
            foreach (Component c in _components.ToArray())
                if (c is MonoBehaviour && !c._destroyed && Messages.Call(c, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SampleAnimation(AnimationClip clip, float time) { } // nothing is posed in the stand-in

        /// <summary>
        /// A name containing '/' is matched here as one whole object name, unlike Unity, which
        /// treats it as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine._objects)
                if (!go._destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken, _enableNotified, _started;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject._transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

        public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() where T : Component { return _gameObject.GetComponents<T>(); }
        // active objects of the hierarchy only, as Unity's default
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Hierarchy(_gameObject)) if (go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
            return found.ToArray();
        }

        public Renderer renderer { get { return _gameObject.renderer; } }
        public Animation animation { get { return _gameObject.animation; } }
        public AudioSource audio { get { return _gameObject.audio; } }
        public GUITexture guiTexture { get { return _gameObject.guiTexture; } }

        internal virtual void EngineTick() { }
        internal virtual void AfterClone(Component original) { }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; Engine.RefreshComponent(this); }
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
