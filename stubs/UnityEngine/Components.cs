// Stand-in for the Unity engine (not the engine itself): plain physics, camera, sound (printed,
// not played) and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Spheres and capsules are balls of their radius; boxes are not rotated.</summary>
    public abstract class Collider : Component
    {
        internal abstract Vector3 HalfSize { get; }
        internal abstract bool round { get; }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position, ha = HalfSize, hb = other.HalfSize;
            if (round && other.round)
                return (a - b).magnitude < ha.x + hb.x;
            if (!round && !other.round)
                return Math.Abs(a.x - b.x) < ha.x + hb.x && Math.Abs(a.y - b.y) < ha.y + hb.y && Math.Abs(a.z - b.z) < ha.z + hb.z;
            Collider ball = round ? this : other, box = round ? other : this;
            Vector3 c = ball.transform.position, p = box.transform.position, h = box.HalfSize;
            var nearest = new Vector3(Math.Clamp(c.x, p.x - h.x, p.x + h.x), Math.Clamp(c.y, p.y - h.y, p.y + h.y), Math.Clamp(c.z, p.z - h.z, p.z + h.z));
            return (c - nearest).magnitude < ball.HalfSize.x;
        }

        internal float Scaled(float radius)
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 HalfSize { get { return Vector3.one * Scaled(radius); } }
        internal override bool round { get { return true; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 HalfSize { get { return Vector3.one * Scaled(radius); } }
        internal override bool round { get { return true; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 HalfSize { get { return Vector3.Scale(size, transform.lossyScale) / 2; } }
        internal override bool round { get { return false; } }
    }

    public class Collision
    {
        readonly Collider other;

        internal Collision(Collider other) { this.other = other; }

        public GameObject gameObject { get { return other.gameObject; } }
        public Transform transform { get { return other.transform; } }
    }

    public enum ForceMode { Impulse }

    /// <summary>A mass of 1 that moves by its velocity each physics step, falling, never below y = 0.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }

        internal void Step(float dt)
        {
            velocity += new Vector3(0, -9.81f, 0) * dt;
            Vector3 p = transform.position + velocity * dt;
            if (p.y < 0)
            {
                p.y = 0;
                velocity.y = Math.Max(velocity.y, 0);
            }
            transform.position = p;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    /// <summary>A sound: a name only.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Prints what it plays instead of playing it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing, paused;

        public void Play() { playing = true; paused = false; Debug.Log("sound: " + clip.name); }
        public void Pause() { paused = playing; Debug.Log("sound paused: " + clip.name); }
        public void Stop() { playing = paused = false; Debug.Log("sound stopped: " + clip.name); }

        /// <summary>Plays again only what Pause paused.</summary>
        public void UnPause()
        {
            if (paused)
                Play();
        }
    }

    /// <summary>A picture: a name only.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Saved in a file, one "key=value" a line, so settings and scores outlive a restart: the
    /// path in PLAYERPREFS, else .playerprefs in the user's home folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
            }
        }

        static Dictionary<string, string> Read()
        {
            return File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        /// <summary>
        /// Each change is written to the file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or the application quits.
        /// </summary>
        static void Write(string key, string value)
        {
            Dictionary<string, string> all = Read();
            all[key] = value;
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue)
        {
            // Ints and strings share one store here, so GetInt reads a value set by SetString
            // whenever it parses as a number; Unity keeps the types apart and gives the default
            // instead.
            return Read().TryGetValue(key, out string value) && int.TryParse(value, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Write(key, value.ToString()); }

        public static string GetString(string key, string defaultValue)
        {
            return Read().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Write(key, value); }
    }
}
