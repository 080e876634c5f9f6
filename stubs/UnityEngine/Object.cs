// Stand-in for the Unity engine, not Unity's code: its objects, components and scripts, with the
// members the game's scripts call. The frame loop that drives them is in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool Gone => false;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only GameObjects can be passed here, because a component makes the cast throw. Unity
        /// instead removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy((GameObject)obj, t);

        /// <summary>Keeps the root of the object, children included, across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).Root.kept = true;

        /// <summary>
        /// Only the object's own components are copied, each shallowly, and its children are not,
        /// unlike Unity, which copies the whole hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            foreach (var component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal GameObject Root => transform.parent is null ? this : transform.parent.gameObject.Root;
        internal bool Under(GameObject other) => ReferenceEquals(this, other) || transform.parent is not null && transform.parent.gameObject.Under(other);
        internal bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal override bool Gone => destroyed || transform.parent is not null && transform.parent.gameObject.Gone;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Activation wakes the scripts below that have not had Awake and enables them all; deactivation ends their coroutines.</summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                foreach (var script in Engine.Scripts().Where(s => s.gameObject.Under(this)))
                {
                    Engine.Wake(script);
                }
            }
            else if (was && !activeInHierarchy)
            {
                Engine.waiting.RemoveAll(w => w.routine != null && !w.owner.gameObject.activeInHierarchy);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal override bool Gone => gameObject.Gone;
        /// <summary>What the screen shows of this component, if anything.</summary>
        internal virtual string Shows => "";

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs the routine to its first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Waiting { owner = this, routine = routine });

        public void Invoke(string methodName, float time) =>
            Engine.waiting.Add(new Engine.Waiting { owner = this, method = methodName, time = Time.time + time, frame = Engine.frame });
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;

        public Quaternion rotation;

        /// <summary>World position: the parent's plus its own.</summary>
        public Vector3 position
        {
            // Position is the parent's position plus the local offset, with no rotation or scale,
            // unlike Unity, where the parent's rotation and scale also apply.
            get => parentTransform is null ? local : parent.position + local;
            set => local = parentTransform is null ? value : value - parent.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform = value;
                position = world;
            }
        }

        public void Translate(Vector3 translation) => position += translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }
}
