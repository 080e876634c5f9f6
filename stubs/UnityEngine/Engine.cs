// Stand-in for the Unity engine's player loop, not Unity's code. Engine is the host's side of it
// (not a Unity member): register the scene builders, load a scene, run one frame with the keys
// held, and give the screen's text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>A coroutine waiting to resume, or a method waiting to be invoked.</summary>
        internal class Waiting
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float time;
            public int frame;
        }

        /// <summary>The objects of the scene, in creation order.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Waiting> waiting = new List<Waiting>();
        static readonly List<(GameObject target, float time)> dying = new List<(GameObject, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        static Action[] builders;
        internal static int frame, scene, next = -1, loads;
        internal static bool quit;

        /// <summary>The scene builders, in build order.</summary>
        public static void Register(params Action[] scenes) => builders = scenes;

        /// <summary>Starts afresh in scene index: every object, kept ones too, and all timing go.</summary>
        public static void Boot(int index)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            waiting.Clear();
            dying.Clear();
            touching.Clear();
            held.Clear();
            frame = 0;
            Time.time = 0;
            quit = false;
            next = index;
            Load();
        }

        /// <summary>Runs one frame with these keys held; false once Application.Quit is called.</summary>
        public static bool Frame(params KeyCode[] keys)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
            frame++;
            Time.time = frame * Time.deltaTime;

            foreach (var script in Scripts().Where(s => !s.awoken))
            {
                Wake(script);
            }
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in Scripts())
            {
                Send(script, "Update");
            }
            Contacts();
            foreach (var w in waiting.ToArray())
            {
                if (w.frame < frame && w.time <= Time.time && (w.routine?.Current as AsyncOperation)?.isDone != false && waiting.Remove(w) && !w.owner.Gone)
                {
                    if (w.routine != null)
                    {
                        Step(w);
                    }
                    else
                    {
                        Send(w.owner, w.method);
                    }
                }
            }

            foreach (var d in dying.Where(d => d.time <= Time.time).ToArray())
            {
                d.target.destroyed = true;
                dying.Remove(d);
            }
            foreach (var o in objects.Where(o => next >= 0 && !o.Root.kept))
            {
                o.destroyed = true;
            }
            objects.RemoveAll(o => o.Gone);
            if (next >= 0)
            {
                Load();
            }
            return !quit;
        }

        /// <summary>The scene index and time, then a line for each object active in the hierarchy.</summary>
        public static string Screen()
        {
            var text = new StringBuilder($"scene {scene} time {F(Time.time)}\n");
            foreach (var o in objects.Where(o => o.activeInHierarchy))
            {
                text.Append($"{o.name} {o.transform.position}{string.Concat(o.components.Select(c => c.Shows))}\n");
            }
            return text.ToString();
        }

        /// <summary>Takes a prefab out of the scene, as Unity keeps its assets.</summary>
        public static GameObject Asset(GameObject prefab)
        {
            objects.Remove(prefab);
            return prefab;
        }

        internal static string F(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

        static void Load()
        {
            scene = next;
            next = -1;
            loads++;
            builders[scene]();
        }

        internal static void Destroy(GameObject target, float time) => dying.Add((target, Time.time + time));

        /// <summary>The scripts on objects active in the hierarchy, checked as they are reached.</summary>
        internal static IEnumerable<MonoBehaviour> Scripts() =>
            objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        internal static void Wake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            if (script.gameObject.activeInHierarchy)
            {
                Send(script, "OnEnable");
            }
        }

        /// <summary>Resumes a coroutine up to its next yield, and has it wait for what it yields.</summary>
        internal static void Step(Waiting w)
        {
            if (w.routine.MoveNext())
            {
                w.frame = frame;
                w.time = w.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                waiting.Add(w);
            }
        }

        /// <summary>Calls a Unity message by name, public or private; an exception is written out, as Unity's console does.</summary>
        static void Send(MonoBehaviour script, string message, object argument = null)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        /// <summary>On the first frame two enabled circles overlap, each side's scripts hear of the other.</summary>
        static void Contacts()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<CircleCollider2D>()).Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Touch(a, b, a.isTrigger || b.isTrigger);
                        Touch(b, a, a.isTrigger || b.isTrigger);
                    }
                }
            }
            touching = now;
        }

        static void Touch(Collider2D self, Collider2D other, bool trigger)
        {
            foreach (var script in self.GetComponents<MonoBehaviour>())
            {
                if (trigger)
                {
                    Send(script, "OnTriggerEnter2D", other);
                }
                else
                {
                    Send(script, "OnCollisionEnter2D", new Collision2D());
                }
            }
        }
    }
}
