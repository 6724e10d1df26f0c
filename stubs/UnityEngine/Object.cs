// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the game's scripts
// call. Objects, components and their messages, as the engine sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; a destroyed one compares equal to null and converts to false.
    /// </summary>
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed;
            bool bNull = ReferenceEquals(b, null) || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;

        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original) =>
            Engine.Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, position, rotation);

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine._toDestroy.Add(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            // A child marks its whole root object to be kept here, while Unity's DontDestroyOnLoad
            // works only for root objects and gives a warning for a child.
            go.transform.root.gameObject._keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine._objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _wasActive;
        internal bool _keep;
        internal bool _prefab;

        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine._objects.Add(this);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
            Engine.Refresh(this);
        }

        public Transform transform => (Transform)_components[0];

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy =>
            !_destroyed && _activeSelf && (transform.parent == null ? !_prefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            Engine.Refresh(this);
        }

        internal Component Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds the components named by [RequireComponent] first; Awake runs at once on an active
        /// object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!_components.Any(required.m_Type0.IsInstanceOfType))
                    AddComponent(required.m_Type0);
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour mb && Engine.Building == 0 && activeInHierarchy)
                mb.Activate();
            return c;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Tree().Select(t => t.gameObject).Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g._components).OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default;
                if (found != null)
                    return found;
            }
            return default;
        }

        /// <summary>
        /// Calls the named method, private ones too, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no script defines is skipped silently here, unlike Unity, whose default
            // SendMessage option requires a receiver and logs an error when there is none.
            foreach (var mb in _components.OfType<MonoBehaviour>().ToArray())
                mb.Send(methodName, value);
        }

        /// <summary>
        /// Only an exact object name matches here, unlike Unity, whose Find also accepts a path
        /// such as a parent and child joined by a slash.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine._objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// Any string is accepted as a tag, and one that is not defined gives null in this stub,
        /// unlike Unity, which throws for a tag not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            Engine._objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;

        public override string name { get => _gameObject.name; set => _gameObject.name = value; }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                EnabledChanged();
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;

        internal virtual void EnabledChanged()
        {
        }
    }

    /// <summary>
    /// Receives the engine's messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable,
    /// OnDestroy and the physics ones), runs coroutines and Invoke.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool _awoken;
        internal bool _started;
        internal bool _onEnabled;

        internal void Activate()
        {
            if (!_awoken)
            {
                _awoken = true;
                Send("Awake");
            }
            if (enabled && !_onEnabled && gameObject.activeInHierarchy)
            {
                _onEnabled = true;
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            Engine._routines.RemoveAll(r => r.Owner == this);
            if (_onEnabled)
            {
                _onEnabled = false;
                Send("OnDisable");
            }
        }

        internal override void EnabledChanged()
        {
            if (!_awoken || !gameObject.activeInHierarchy)
                return;
            if (enabled)
                Activate();
            else if (_onEnabled)
            {
                _onEnabled = false;
                Send("OnDisable");
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                _methods[(type, name)] = method;
            }
            return method;
        }

        internal void Send(string name, object value = null)
        {
            var method = FindMethod(GetType(), name);
            if (method == null || _destroyed)
                return;
            object result;
            try
            {
                result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // As in the engine: the exception is logged and the frame goes on.
                Debug.LogError(e.InnerException);
                return;
            }
            // A Start that returns IEnumerator runs as a coroutine.
            if (result is IEnumerator routine)
                StartCoroutine(routine);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)FindMethod(GetType(), methodName).Invoke(this, null), methodName);

        Coroutine StartCoroutine(IEnumerator routine, string name)
        {
            var coroutine = new Coroutine { Owner = this, Routine = routine, Name = name };
            Engine._routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) =>
            Engine._routines.RemoveAll(r => r.Owner == this && r.Routine == routine);

        public void StopCoroutine(string methodName) =>
            Engine._routines.RemoveAll(r => r.Owner == this && r.Name == methodName);

        /// <summary>
        /// Calls the named method after the given seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time) =>
            Engine._invokes.Add((this, methodName, Time.time + time));
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal string Name;
        internal int ResumeFrame;
        internal float ResumeTime;

        /// <summary>
        /// Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time.
        /// </summary>
        internal void Step()
        {
            if (!Routine.MoveNext())
            {
                Engine._routines.Remove(this);
                return;
            }
            ResumeFrame = Engine.FrameCount + 1;
            // Any other yielded value, a nested Coroutine or WaitForFixedUpdate included, waits
            // just one frame here, while Unity waits for that coroutine to finish or for the next
            // fixed step.
            ResumeTime = Time.time + (Routine.Current is WaitForSeconds wait ? wait._seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        internal Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        public Transform FindChild(string name) => _children.FirstOrDefault(c => c.name == name);

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(_children.ToArray().SelectMany(c => c.Tree()));

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        internal Vector3 TransformPoint(Vector3 point)
        {
            var inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            var inParent = _parent == null ? point : _parent.InverseTransformPoint(point);
            var v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            Engine.Refresh(gameObject);
        }

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void LookAt(Transform target)
        {
            var direction = target.position - position;
            if (direction.sqrMagnitude > 0)
                rotation = Quaternion.LookRotation(direction);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Bottom-left, top-left, top-right, bottom-right, around the position.
        /// </summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // Corners are the position plus or minus half of sizeDelta, ignoring pivot, anchors,
            // rotation and scale, unlike Unity, which applies all of them to the corners.
            var p = position;
            float x = sizeDelta.x / 2, y = sizeDelta.y / 2;
            fourCornersArray[0] = p + new Vector3(-x, -y, 0);
            fourCornersArray[1] = p + new Vector3(-x, y, 0);
            fourCornersArray[2] = p + new Vector3(x, y, 0);
            fourCornersArray[3] = p + new Vector3(x, -y, 0);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
