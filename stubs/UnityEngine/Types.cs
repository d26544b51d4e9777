// Stand-in for the Unity engine (a host program, not rebuilt): values, input, prefs, picking, and
// sound, particles and animation as state only; no rendering, physics simulation or sound output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        /// <summary>
        /// This returns the all-default Color (0, 0, 0, 0), unlike Unity's white, which is (1, 1,
        /// 1, 1).
        /// </summary>
        public static Color white { get { return new Color(); } }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Kept in a plain key=value file in the working folder, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                return values ?? (values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>());
            }
        }

        public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // The file is rewritten on every SetInt, whereas Unity writes prefs on Save or quit.
            // Only ints are kept.
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            File.Delete(file);
        }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        /// <summary>
        /// This only prints the URL, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
    }

    /// <summary>Mouse button 0 and the pointer, which the host sets; Down and Up hold for one frame.</summary>
    public static class Input
    {
        static bool held, heldBefore;

        public static Vector3 mousePosition { get; private set; }

        public static void Point(Vector3 position, bool pressed)
        {
            mousePosition = position;
            held = pressed;
        }

        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return held && !heldBefore; }
        public static bool GetMouseButtonUp(int button) { return !held && heldBefore; }
        internal static void EndFrame() { heldBefore = held; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Screen pixels map straight onto world x and y in front of the camera.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z)); }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Ray(Vector3 origin) { this.origin = origin; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest sphere collider whose radius the ray passes within.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (SphereCollider s in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()))
            {
                Vector3 d = s.transform.position - ray.origin;
                if (d.x * d.x + d.y * d.y <= s.radius * s.radius && Math.Abs(d.z) < nearest)
                {
                    nearest = Math.Abs(d.z);
                    hit.transform = s.transform;
                }
            }
            return hit.transform != null;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    /// <summary>Made by the host: there is no physics to find contact points.</summary>
    public class Collision
    {
        public Collision(Vector3 relativeVelocity) { this.relativeVelocity = relativeVelocity; }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get { return new ContactPoint[0]; } }
    }

    public class AudioClip : Object { public AudioClip(string name) : base(name) { } }
    public class Sprite : Object { public Sprite(string name) : base(name) { } }
    public class Texture : Object { public Texture(string name) : base(name) { } }
    public class GUISkin : Object { }

    public class Material : Object
    {
        public Material(string name) : base(name) { }
        public Texture mainTexture;
    }

    /// <summary>Keeps what it was told to play; a source with no clip plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, whereas Unity
        /// clears it when the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// There is no Stop and isPlaying never turns false, whereas Unity's isPlaying ends with
        /// the effect.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public bool isPlaying { get; private set; }
        public AnimationState this[string clip] { get { AnimationState s; return states.TryGetValue(clip, out s) ? s : null; } }
        public void AddClip(string clip) { states[clip] = new AnimationState(); }
        /// <summary>
        /// isPlaying stays true until Stop, whereas Unity clears it when a non-looping clip
        /// finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
