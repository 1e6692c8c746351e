// Stand-in for the Unity engine's player loop, not Unity's code. The start program registers the
// scenes, loads one and drives the frames at 60 a second; the loop sends the scripts their messages,
// runs their Invoke timers and coroutines on scaled game time, and reports trigger overlaps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where event lines go: a scene loaded, a sound, an analytics event, an error.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static int Errors;
        /// <summary>Scripts that wake and start before the rest, in this order.</summary>
        public static Type[] ExecutionOrder = new Type[0];
        /// <summary>Each scene's builder; it creates the scene's objects, which then wake.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>The objects that drew a GUI label this frame, with the label.</summary>
        public static readonly Dictionary<GameObject, string> Labels = new Dictionary<GameObject, string>();

        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string nextScene;
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int frameCount;
        static MonoBehaviour current;

        class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public float time; }

        public static void Print(string line) => Output(line);

        internal static void Error(string text)
        {
            Errors++;
            Print("error: " + text);
        }

        /// <summary>The scene objects whose root is named so, active or not.</summary>
        public static IEnumerable<GameObject> Roots(string name) => live.Where(g => g.transform.parentField == null && g.name == name);

        public static void Run(float seconds)
        {
            for (int i = 0, frames = (int)Math.Round(seconds * 60); i < frames; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            // Each frame here lasts exactly one sixtieth of a second times the time scale, so at
            // scale 0.5 deltaTime is about 0.0083; Unity measures deltaTime from the real length
            // of each frame.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            RunStarts();
            // FixedUpdate and the trigger pass run exactly once per frame here; Unity runs
            // FixedUpdate on its own fixed step, 0.02 seconds by default, which can fire zero or
            // several times within one frame.
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics();
            }
            // No LateUpdate is sent anywhere in this loop, unlike Unity, which calls it after
            // every Update of the frame.
            Broadcast("Update");
            foreach (var i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.time > Time.time) continue;
                if (i.rate > 0) i.time += i.rate;
                else invokes.Remove(i);
                if (!Call(i.owner, i.method)) Error("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && frameCount >= r.frame && Time.time >= r.time) Step(r);
            Labels.Clear();
            // OnGUI is called once per frame here; Unity calls it once per GUI event, usually at
            // least a layout and a repaint pass each frame, so a script's OnGUI runs several times
            // a frame there.
            Broadcast("OnGUI");
            foreach (var o in doomed.ToList()) Remove(o);
            doomed.Clear();
            foreach (var op in loads.Where(op => op.allowSceneActivation).ToList())
            {
                loads.Remove(op);
                op.isDone = true;
                nextScene = op.scene;
            }
            if (nextScene != null) Load(nextScene);
        }

        /// <summary>
        /// Replaces the scene: the old objects are destroyed, then the new scene wakes and starts, ready
        /// for its first frame and the player's input.
        /// </summary>
        public static void Load(string scene)
        {
            nextScene = null;
            if (!Scenes.ContainsKey(scene))
            {
                Error("Scene '" + scene + "' couldn't be loaded.");
                return;
            }
            foreach (var root in live.Where(g => g.transform.parentField == null).ToList()) Remove(root);
            invokes.Clear();
            routines.Clear();
            pendingStart.Clear();
            overlaps.Clear();
            loads.Clear();
            loading = true;
            try { Scenes[scene](); }
            finally { loading = false; }
            Print("scene loaded: " + scene);
            Activate(Ordered(live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())).ToList());
            RunStarts();
        }

        /// <summary>OnApplicationQuit for every running script.</summary>
        public static void Quit() => Broadcast("OnApplicationQuit");

        /// <summary>A prefab: kept outside the scene, it never wakes and is only cloned.</summary>
        public static void MakeAsset(GameObject go)
        {
            foreach (var g in Subtree(go, false))
            {
                g.asset = true;
                live.Remove(g);
            }
        }

        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position ?? original.transform.position;
            copy.transform.rotation = rotation ?? original.transform.rotation;
            if (!loading && copy.activeInHierarchy) ActiveChanged(copy, true);
            return copy;
        }

        /// <summary>The object and its children, depth first; with activeOnly, inactive branches are left out.</summary>
        internal static IEnumerable<GameObject> Subtree(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Subtree(child.gameObject, activeOnly)) yield return g;
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (loading) return;
            var changed = Subtree(go, false).Where(g => g.activeInHierarchy == nowActive && Path(g, go).All(p => p.activeSelfField));
            var scripts = changed.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            if (nowActive) Activate(scripts);
            else
                foreach (var b in scripts.Where(b => b.awoken && b.enabled && !b.gameObject.activeInHierarchy))
                {
                    Call(b, "OnDisable");
                    routines.RemoveAll(r => r.owner == b);
                }
        }

        static IEnumerable<GameObject> Path(GameObject from, GameObject to)
        {
            for (var g = from; g != to; g = g.transform.parentField.gameObject) yield return g;
        }

        static void Activate(List<MonoBehaviour> scripts)
        {
            foreach (var b in scripts)
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                Call(b, "OnEnable");
                if (!b.started) pendingStart.Add(b);
            }
        }

        static IEnumerable<MonoBehaviour> Ordered(IEnumerable<MonoBehaviour> scripts) => scripts.OrderBy(b =>
        {
            int rank = Array.IndexOf(ExecutionOrder, b.GetType());
            return rank < 0 ? ExecutionOrder.Length : rank;
        });

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var batch = Ordered(pendingStart).ToList();
                pendingStart.Clear();
                foreach (var b in batch.Where(b => !b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            var scripts = live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in scripts.Where(b => b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy))
                Call(b, message);
        }

        /// <summary>Each fixed step, two enabled colliders that begin to overlap tell both objects that are still active.</summary>
        static void Physics()
        {
            var colliders = live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            var entered = now.Where(p => !overlaps.Contains(p)).ToList();
            overlaps = now;
            // Only entering is reported: this pass sends no OnTriggerStay or OnTriggerExit, which
            // Unity sends while a pair keeps overlapping and when it parts.
            foreach (var (a, b) in entered)
            {
                // A collider that an earlier pair of this step switched off or deactivated tells no more.
                if (!Awake(a) || !Awake(b)) continue;
                Touch(a, b);
                Touch(b, a);
            }
        }

        static bool Awake(Collider collider) => collider.enabled && collider.gameObject.activeInHierarchy;

        static void Touch(Collider self, Collider other)
        {
            if (!Awake(self)) return;
            foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(script, "OnTriggerEnter", other);
        }

        internal static void Send(IEnumerable<GameObject> targets, string message)
        {
            var receivers = targets.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => Method(b.GetType(), message, 0) != null).ToList();
            if (receivers.Count == 0) Error("SendMessage " + message + " has no receiver!");
            foreach (var b in receivers) Call(b, message);
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a script's message; an exception is printed as an error line and the game goes on.</summary>
        static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            var method = Method(b.GetType(), name, args.Length);
            if (method == null) return false;
            var caller = current;
            current = b;
            try { method.Invoke(b, args); }
            catch (TargetInvocationException e) { Error(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + b.GetType().Name + "." + name + ")"); }
            finally { current = caller; }
            return true;
        }

        internal static GameObject Drawing => current?.gameObject;

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float rate)
            => invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, rate = rate });

        internal static void Cancel(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more = false;
            var caller = current;
            current = r.owner;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Error(e.GetType().Name + ": " + e.Message + " (" + r.owner.GetType().Name + " coroutine)"); }
            finally { current = caller; }
            if (!more) routines.Remove(r);
            r.frame = frameCount + 1;
            // A WaitForSeconds resumes the routine once scaled time reaches its end, as in Unity;
            // any other yielded value, null, WaitForEndOfFrame or a nested Coroutine or
            // IEnumerator alike, only waits for the next frame here, whereas Unity waits for the
            // end of the frame, the next fixed step or the nested routine to finish.
            r.time = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            var objects = o is GameObject g ? Subtree(g, false).ToList() : new List<GameObject>();
            var components = o is Component c ? new List<Component> { c } : objects.SelectMany(x => x.components).ToList();
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                Call(b, "OnDestroy");
                Cancel(b, null);
                routines.RemoveAll(r => r.owner == b);
            }
            foreach (var x in components)
            {
                x.destroyed = true;
                x.gameObject.components.Remove(x);
            }
            if (o is GameObject root) root.transform.parentField?.children.Remove(root.transform);
            foreach (var x in objects)
            {
                x.destroyed = true;
                live.Remove(x);
            }
        }
    }
}
