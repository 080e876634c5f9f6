// Stand-in for the Unity engine, not Unity's code: its value types, static services and plain
// components, with the members the game's scripts call. Devices and renderer are plain: sounds
// are written as lines and what components show goes to the host's screen text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
        public override string ToString() => $"({Engine.F(x)}, {Engine.F(y)})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Prints only x and y, unlike Unity's Vector3, which also prints z.
        /// </summary>
        public override string ToString() => ((Vector2)this).ToString();
    }

    /// <summary>
    /// It has no members, so a rotation set on a Transform is stored but has no effect.
    /// </summary>
    public struct Quaternion
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x;
    }

    public enum KeyCode
    {
        Return, Space, UpArrow, DownArrow, LeftArrow, RightArrow, W, S
    }

    [Flags]
    public enum DepthTextureMode
    {
        None = 0, Depth = 1, DepthNormals = 2
    }

    public static class Time
    {
        /// <summary>Seconds since the start; every frame lasts a fixed 1/60 s.</summary>
        public static float time { get; internal set; }
        public static float deltaTime => 1f / 60f;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.held.Contains(key) && Engine.last.Contains(key);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From minInclusive up to, not including, maxExclusive.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Ends the host's loop after this frame.</summary>
        public static void Quit() => Engine.quit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>A scene load; a coroutine that yields it resumes once the scene is loaded.</summary>
    public class AsyncOperation
    {
        readonly int loads = Engine.loads;

        public bool isDone => Engine.loads > loads;
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, unlike Unity, where adding the script also adds the required
        /// component.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"Sound: {clip.name}");
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        internal override string Shows => " | Animator" + string.Concat(bools.Select(b => $" {b.Key}={b.Value}"));
    }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
    }

    public class Light : Behaviour
    {
        public float spotAngle, intensity;

        internal override string Shows => $" | Light angle {Engine.F(spotAngle)} intensity {Engine.F(intensity)}";
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;

        internal override string Shows => $" | Sprite {sprite?.name}";
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;

        internal override string Shows => $" | CanvasGroup alpha {Engine.F(alpha)}";
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;

        internal override string Shows => $" | anchored {anchoredPosition}";
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
    }
}
