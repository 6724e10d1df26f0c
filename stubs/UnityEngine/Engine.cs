// Stand-in for the Unity engine (UnityEngine): the engine's own loop. Engine is not a Unity API: it
// is the one entry that the host's part (example/, tests/) calls to build scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Object> _toDestroy = new List<Object>();
        internal static readonly List<Coroutine> _routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour Owner, string Method, float At)> _invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        internal static string _pendingScene;
        internal static int Building;
        static float _fixedTime;

        internal static int FrameCount { get; private set; }

        /// <summary>
        /// What SceneManager.LoadScene(name) builds; scenes are not written, the host builds them.
        /// </summary>
        public static void RegisterScene(string name, Action build) => _scenes[name] = build;

        /// <summary>
        /// Builds objects as a scene load does: Awake and OnEnable run once all of them exist.
        /// </summary>
        internal static void Build(Action build)
        {
            Building++;
            try
            {
                build();
            }
            finally
            {
                Building--;
            }
            if (Building == 0)
                foreach (var go in _objects.Where(g => g.transform.parent == null).ToArray())
                    Refresh(go);
        }

        /// <summary>
        /// An asset outside every scene: its scripts never run, Instantiate makes live copies.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go._prefab = true;
            return go;
        }

        /// <summary>
        /// Sends Awake / OnEnable or OnDisable to what has turned on or off under this object.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (Building > 0 || go._destroyed)
                return;
            if (go.activeInHierarchy)
            {
                go._wasActive = true;
                foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!go.activeInHierarchy)
                        return;
                    mb.Activate();
                }
            }
            else if (go._wasActive)
            {
                go._wasActive = false;
                foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
                    mb.Deactivate();
            }
            foreach (var child in go.transform._children.ToArray())
                Refresh(child.gameObject);
        }

        /// <summary>
        /// One frame: Start, FixedUpdate with the physics step, Update, coroutines and Invoke, then
        /// a pending scene load and the objects destroyed during the frame.
        /// </summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            FrameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time._deltaTime = deltaTime * Time.timeScale;
            Time.time += Time._deltaTime;
            RunStarts();
            _fixedTime += Time._deltaTime;
            // Fixed steps run until the accumulated time is used up, with no cap per frame, unlike
            // Unity, where Time.maximumDeltaTime limits how much time one frame can hand to the
            // fixed steps.
            while (_fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                _fixedTime -= Time.fixedDeltaTime;
                Time._inFixedStep = true;
                Call("FixedUpdate");
                foreach (var body in _objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<Rigidbody>().ToArray())
                    body.Step(Time.fixedDeltaTime);
                Time._inFixedStep = false;
                RunStarts();
            }
            // LateUpdate is never sent in this stub, unlike Unity, which calls it on every active
            // and enabled script after Update each frame.
            Call("Update");
            foreach (var routine in _routines.ToArray())
                if (_routines.Contains(routine) && FrameCount >= routine.ResumeFrame && Time.time >= routine.ResumeTime)
                    routine.Step();
            foreach (var call in _invokes.Where(i => Time.time >= i.At).ToArray())
            {
                _invokes.Remove(call);
                call.Owner.Send(call.Method);
            }
            if (_pendingScene != null)
                LoadPendingScene();
            foreach (var obj in _toDestroy.ToArray())
                DestroyNow(obj as GameObject ?? ((Component)obj).gameObject);
            _toDestroy.Clear();
        }

        /// <summary>
        /// Runs frames until the given seconds of unscaled time have passed.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += 0.02f)
                Frame();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            _objects.ToArray().SelectMany(g => g._components.ToArray()).OfType<MonoBehaviour>();

        static void RunStarts()
        {
            while (true)
            {
                var pending = Behaviours().Where(b => !b._started && b._awoken && b.isActiveAndEnabled).ToArray();
                if (pending.Length == 0)
                    return;
                foreach (var b in pending.Where(b => !b._started && b.isActiveAndEnabled))
                {
                    b._started = true;
                    b.Send("Start");
                }
            }
        }

        static void Call(string message)
        {
            foreach (var b in Behaviours())
                if (b._started && !b._destroyed && b.isActiveAndEnabled)
                    b.Send(message);
        }

        static void LoadPendingScene()
        {
            var name = _pendingScene;
            _pendingScene = null;
            foreach (var go in _objects.Where(g => g.transform.parent == null && !g._keep && !g._prefab).ToArray())
                DestroyNow(go);
            if (_scenes.TryGetValue(name, out var build))
                Build(build);
            else
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
        }

        static void DestroyNow(GameObject go)
        {
            if (go._destroyed)
                return;
            go._activeSelf = false;
            Refresh(go);
            var tree = go.transform.Tree().ToArray();
            foreach (var mb in tree.SelectMany(t => t.gameObject._components).OfType<MonoBehaviour>().Where(b => b._awoken).ToArray())
                mb.Send("OnDestroy");
            go.transform._parent?._children.Remove(go.transform);
            foreach (var t in tree)
            {
                t.gameObject._destroyed = true;
                t.gameObject._components.ForEach(c => c._destroyed = true);
                _objects.Remove(t.gameObject);
            }
            _routines.RemoveAll(r => r.Owner._destroyed);
            _invokes.RemoveAll(i => i.Owner._destroyed);
        }

        /// <summary>
        /// A copy of the object with its children and components; references inside the original
        /// point into the copy, events are not copied.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            Building++;
            try
            {
                copy = CopyTree(original, map);
            }
            finally
            {
                Building--;
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                Remap(c, map);
            if (Building == 0)
                Refresh(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, _activeSelf = original._activeSelf };
            copy._components.Clear();
            foreach (var c in original._components)
            {
                // The clone copies every field, private and unserialized ones too, and only
                // shallowly, so a List or other non-engine reference is shared with the original;
                // Unity's Instantiate copies only serialized fields and gives the copy its own
                // serialized lists.
                var clone = (Component)c.Copy();
                map[c] = copy.Attach(clone);
                if (clone is MonoBehaviour mb)
                    mb._awoken = mb._started = mb._onEnabled = false;
            }
            copy.transform._parent = null;
            copy.transform._children = new List<Transform>();
            map[original] = copy;
            foreach (var child in original.transform._children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(c);
                    if (value is Delegate)
                        field.SetValue(c, null);
                    else if (value is Object o && map.TryGetValue(o, out var mapped))
                        field.SetValue(c, mapped);
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object item && map.TryGetValue(item, out var mappedItem))
                                copy[i] = mappedItem;
                        field.SetValue(c, copy);
                    }
                }
        }

        /// <summary>
        /// Ends the run as the player quitting does: OnApplicationQuit, PlayerPrefs saved, every
        /// object gone and the engine's state new, ready for the next run.
        /// </summary>
        public static void Quit()
        {
            Call("OnApplicationQuit");
            foreach (var go in _objects.Where(g => g.transform.parent == null).ToArray())
                DestroyNow(go);
            _toDestroy.Clear();
            _routines.Clear();
            _invokes.Clear();
            _scenes.Clear();
            _pendingScene = null;
            _fixedTime = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Input.acceleration = Vector3.zero;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            PlayerPrefs.Unload();
        }
    }
}
