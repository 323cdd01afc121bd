// Stand-in for the engine player's loop: the scene list (the build settings: one builder per scene
// name, registered by the start), the frame loop with its messages and coroutines, object
// destruction, cloning, scene loads and the contacts that the start hands in. Frames run in
// simulated time: each one moves Time.time on by 1/60 s times Time.timeScale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> tickers = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(GameObject a, GameObject b, bool entered)> contacts = new List<(GameObject, GameObject, bool)>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingScene;

        /// <summary>The scene now shown, and whether Application.Quit was called.</summary>
        public static string activeScene { get; private set; } = "";
        public static bool quit { get; internal set; }
        /// <summary>Every error and exception logged, in order, for a run or a test to read.</summary>
        public static readonly List<string> errors = new List<string>();

        /// <summary>The objects of the scene and those kept across loads, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects() => objects.Where(go => !go.isAsset).ToArray();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes a GameObject out of the scene as a prefab: it gets no messages and is not found, only cloned.</summary>
        public static GameObject AsPrefab(GameObject go)
        {
            foreach (var t in go.transform.Subtree()) t.gameObject.isAsset = true;
            return go;
        }

        /// <summary>Builds the named scene at once (the first scene) or at the end of the frame.</summary>
        public static void LoadScene(string name, bool now = false)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            if (now) BuildScene(name); else pendingScene = name;
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            if (scenes.ContainsKey(name)) loads.Add(op); else LoadScene(name);
            return op;
        }

        static void BuildScene(string name)
        {
            foreach (var go in objects.ToArray()) if (!go.kept) DestroyNow(go);
            contacts.Clear();
            int first = objects.Count;
            activeScene = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (var go in objects.Skip(first).ToArray())
                foreach (var c in go.components.ToArray())
                    if (go.activeInHierarchy) Activate(c);
            FlushDestroyed();
        }

        /// <summary>Runs one frame: Start, physics and contacts, Update, coroutines, tweens, LateUpdate, OnGUI, then destruction and loads.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var c in Live()) if (!c.started && c is Behaviour b && b.isActiveAndEnabled) { c.started = true; Send(c, "Start"); }
            // Physics steps once per frame by that frame's deltaTime, and no FixedUpdate message
            // is ever sent. Unity steps physics on a fixed timestep, possibly several times or not
            // at all in a frame, and calls FixedUpdate before each step.
            foreach (var c in Live()) if (c is Rigidbody rb && c.gameObject.activeInHierarchy) rb.Step(Time.deltaTime);
            SendContacts();
            Each("Update");
            foreach (var co in coroutines.ToArray()) if (!co.done && Ready(co)) Advance(co);
            coroutines.RemoveAll(co => co.done);
            foreach (var t in tickers.ToArray()) t();
            Each("LateUpdate");
            // OnGUI is sent once per frame here, while Unity calls it several times a frame, once
            // for each GUI event such as layout and repaint.
            Each("OnGUI");
            Input.EndFrame();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.EndFrame();
            FlushDestroyed();
            foreach (var op in loads.ToArray())
            {
                // A load gains a fixed 0.25 each frame, so it is done at the end of its fourth
                // frame (0.25, 0.5, 0.75, 1), and the scene is built then. In Unity, progress and
                // timing follow the real load.
                op.progress = Math.Min(1f, op.progress + 0.25f);
                if (op.progress >= 1f) { loads.Remove(op); op.isDone = true; pendingScene = op.scene; }
            }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; BuildScene(s); }
        }

        /// <summary>Runs frames for that much game time at the normal time scale.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameStep); i < n && !quit; i++) Frame();
        }

        /// <summary>Forgets every object, coroutine, contact and input, for a fresh start (tests).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); tickers.Clear(); contacts.Clear(); loads.Clear(); errors.Clear();
            pendingScene = null; quit = false; activeScene = "";
            Time.time = 0; Time.timeScale = 1; Time.frameCount = 0;
            Input.Clear();
            DarkTonic.MasterAudio.MasterAudio.played.Clear();
            UnityEngine.Advertisements.Advertisement.Reset();
            EasyMobile.RuntimeManager.Reset();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Clear();
        }

        static IEnumerable<Component> Live() =>
            objects.ToArray().Where(go => !go.isAsset && !go.destroyed).SelectMany(go => go.components.ToArray()).Where(c => !c.destroyed);

        static void Each(string message)
        {
            foreach (var c in Live()) if (c.started && c is Behaviour b && b.isActiveAndEnabled) Send(c, message);
        }

        /// <summary>
        /// Gives a new script's serialized fields the values the engine's serializer gives them: an
        /// empty string, list or array, or a new instance of a [Serializable] class, where none is set.
        /// </summary>
        internal static void Deserialize(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.GetValue(c) != null) continue;
                    var type = f.FieldType;
                    if (type == typeof(string)) f.SetValue(c, "");
                    else if (type.IsArray) f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) || type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(type));
                }
        }

        internal static void Activate(Component c)
        {
            if (building || c.gameObject.isAsset || c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void Deactivate(Component c)
        {
            if (c.awoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
            foreach (var co in coroutines) if (co.owner == c) co.done = true;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message method by name, if the component has one; an exception is logged and the frame goes on.</summary>
        internal static object Call(Component c, string name, object arg, bool required = false)
        {
            var m = Find(c.GetType(), name);
            if (m == null)
            {
                if (required) Debug.LogError("Coroutine '" + name + "' couldn't be started on " + c.GetType().Name);
                return null;
            }
            try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { LogException(e.InnerException, c.GetType().Name + "." + name); return null; }
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            if (Call(c, name, arg) is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
        }

        public static void LogException(Exception e, string where) => Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ")");

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var co = new Coroutine { owner = owner, root = routine, method = method };
            if (routine == null) { co.done = true; return co; }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return false; }
            if (Time.frameCount < co.resumeFrame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.until;
                case AsyncOperation op: return op.isDone;
                case Coroutine inner: return inner.done;
                default: return true;
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e, co.owner.GetType().Name + " coroutine"); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = top.Current;
                co.resumeFrame = Time.frameCount + 1;
                if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.destroyPending = true;
            else if (obj is Component c) pendingComponents.Add(c);
        }
        static readonly List<Component> pendingComponents = new List<Component>();

        static void FlushDestroyed()
        {
            // A component destroyed on its own gets OnDisable here but no OnDestroy, which Unity
            // does send to it. Only whole GameObjects go through DestroyNow, which sends
            // OnDestroy.
            foreach (var c in pendingComponents.ToArray()) { Deactivate(c); c.destroyed = true; c.gameObject.components.Remove(c); }
            pendingComponents.Clear();
            foreach (var go in objects.ToArray()) if (go.destroyPending && !go.destroyed) DestroyNow(go);
        }

        static void DestroyNow(GameObject go)
        {
            foreach (var t in go.transform.Subtree().ToArray())
            {
                var g = t.gameObject;
                if (g.activeInHierarchy && !g.isAsset) foreach (var c in g.components.ToArray()) Deactivate(c);
                foreach (var c in g.components) { if (c.awoken) Call(c, "OnDestroy", null); c.destroyed = true; }
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.parent?.children.Remove(go.transform);
            contacts.RemoveAll(x => x.a.destroyed || x.b.destroyed);
        }

        /// <summary>Clones a GameObject or a component's GameObject with its children and components; references inside the copy point into the copy.</summary>
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = (original as Component)?.gameObject ?? (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            foreach (var t in copy.transform.Subtree().ToArray())
                foreach (var c in t.gameObject.components.ToArray())
                    if (t.gameObject.activeInHierarchy) Activate(c);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                // A memberwise copy takes every field, private and non-serialized ones too, and a
                // List or array field is the same instance in both objects. Unity's Instantiate
                // copies only serialized fields and gives the copy its own lists and arrays.
                var copy = (Component)c.ShallowCopy();
                copy.gameObject = go; copy.awoken = copy.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children.ToArray())
            {
                var cc = Clone(child.gameObject, map);
                cc.transform.parent = go.transform;
                cc.transform.localPosition = child.localPosition;
                cc.transform.localRotation = child.localRotation;
            }
            return go;
        }

        /// <summary>Object a comes into contact with object b until Part; both need a Collider.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            // No Rigidbody is asked for, so two objects that each have a Collider get contact
            // messages here. Unity sends them only when one of the pair has a Rigidbody or a
            // CharacterController.
            if (a.GetComponent<Collider>() == null || b.GetComponent<Collider>() == null) { Debug.LogError("a contact needs a Collider on both objects"); return; }
            contacts.Add((a, b, false));
        }

        /// <summary>
        /// Parting only ends the Stay messages, and no OnCollisionExit or OnTriggerExit is sent,
        /// unlike in Unity.
        /// </summary>
        public static void Part(GameObject a, GameObject b) => contacts.RemoveAll(x => x.a == a && x.b == b || x.a == b && x.b == a);

        static void SendContacts()
        {
            for (int i = 0; i < contacts.Count; i++)
            {
                var (a, b, entered) = contacts[i];
                if (!a.activeInHierarchy || !b.activeInHierarchy) continue;
                contacts[i] = (a, b, true);
                var ca = a.GetComponent<Collider>(); var cb = b.GetComponent<Collider>();
                bool trigger = ca.isTrigger || cb.isTrigger;
                string message = (trigger ? "OnTrigger" : "OnCollision") + (entered ? "Stay" : "Enter");
                SendAll(a, message, trigger ? cb : (object)new Collision(cb));
                SendAll(b, message, trigger ? ca : (object)new Collision(ca));
                if (trigger) continue;
                ControllerHit(a, cb, entered);
                ControllerHit(b, ca, entered);
            }
        }

        /// <summary>A controller hits what it touches when the contact starts, then as its Move runs into it.</summary>
        static void ControllerHit(GameObject go, Collider other, bool entered)
        {
            // Unity raises OnControllerColliderHit only during a running Move, but here the first
            // frame of a contact raises it even with no Move. Later frames need a Move in this
            // frame or the one before.
            if (go.GetComponent<CharacterController>() is CharacterController cc && (!entered || cc.movedFrame >= Time.frameCount - 1))
                SendAll(go, "OnControllerColliderHit", new ControllerColliderHit(other, cc));
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour && go.activeInHierarchy) Send(c, message, arg);
        }
    }
}
