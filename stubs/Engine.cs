// Stand-in for the Unity engine's player loop: not Unity. It holds the scene's objects and the
// scene builders that the host registers, and runs one frame at a time in this order: Start,
// Update, coroutines, LateUpdate, trigger messages, Invoke calls and delayed destroys, then a
// pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string sceneName { get; private set; }
        internal static float time;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;

        // Destroys every object of the scene and builds the named one with its registered builder.
        public static void Load(string name)
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            pendingScene = null;
            pendingLoad = null;
            sceneName = name;
            Scenes[name]();
        }

        /// <summary>
        /// Trigger messages go out after LateUpdate here, whereas Unity sends them from its physics
        /// step, which runs before Update.
        /// </summary>
        public static void Frame(float step)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour script in Running())
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            foreach (MonoBehaviour script in Running().Where(s => s.started)) Call(script, "Update");
            foreach (Routine routine in routines.ToArray())
                if (routine.frame < frame && routine.until <= time) Step(routine);
            foreach (MonoBehaviour script in Running().Where(s => s.started)) Call(script, "LateUpdate");
            Triggers();
            foreach (var invoke in invokes.Where(i => i.at <= time).ToArray())
            {
                invokes.Remove(invoke);
                if (invoke.owner) Call(invoke.owner, invoke.method);
            }
            foreach (var destroy in destroys.Where(d => d.at <= time).ToArray())
            {
                destroys.Remove(destroy);
                Kill(destroy.obj);
            }
            if (pendingLoad != null && pendingLoad.progress < 0.9f)
                pendingLoad.progress = Math.Min(pendingLoad.progress + 0.3f, 0.9f);
            else if (pendingLoad != null)
            {
                AsyncOperation done = pendingLoad;
                Load(pendingScene);
                done.progress = 1;
                done.isDone = true;
            }
            else if (pendingScene != null) Load(pendingScene);
        }

        static IEnumerable<MonoBehaviour> Running() => objects.ToArray().Where(go => go.activeInHierarchy)
            .SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray()).Where(s => s.enabled && !s.destroyed);

        // Calls a message by name on the script, private methods included; a script without it is skipped.
        internal static object Call(Component script, string method, Collider other = null)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, other == null ? Type.EmptyTypes : new[] { typeof(Collider) }, null);
            return info?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, other == null ? null : new object[] { other }, null);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour script && !script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        internal static void AwakeAll(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Awake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) AwakeAll(child.gameObject);
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits game time.
        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.owner || !routine.owner.gameObject.activeInHierarchy || !routine.body.MoveNext()) return;
            routine.frame = frame;
            routine.until = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        /// <summary>
        /// Every pair of enabled boxes on active objects exchanges trigger messages here. Unity
        /// sends OnTrigger messages only when a collider of the pair is set as a trigger and one of
        /// them has a Rigidbody.
        /// </summary>
        static void Triggers()
        {
            BoxCollider[] boxes = objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<BoxCollider>()).Where(b => b.enabled && !b.destroyed).ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if (Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Except(now).ToArray())
                if (boxes.Contains(pair.Item1) && boxes.Contains(pair.Item2)) Message(pair, "OnTriggerExit");
            touching = now;
        }

        /// <summary>
        /// Boxes are compared along the world axes with their rotation ignored, whereas Unity's
        /// BoxCollider turns with its transform.
        /// </summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
            Vector3 reach = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        static void Message((BoxCollider a, BoxCollider b) pair, string method)
        {
            foreach (Component c in pair.a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(c, method, pair.b);
            foreach (Component c in pair.b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(c, method, pair.a);
        }

        // A destroyed GameObject takes its components and children with it.
        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Component part in go.components) part.destroyed = true;
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            }
        }
    }
}
