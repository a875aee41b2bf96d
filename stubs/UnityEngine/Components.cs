// Stand-in for the Unity 4 engine: the components and assets that the game's scripts use, doing the
// plain work that the game sees (no drawing, no mixing of sound).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    // A box around the object's world position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        // A lasting contact holds until the boxes part by more than the contact offset (0.02).
        internal bool Overlaps(BoxCollider2D o, bool lasting)
        {
            Vector3 a = transform.position, b = o.transform.position;
            float offset = lasting ? 0.04f : 0f;
            return Math.Abs(a.x - b.x) * 2f < size.x + o.size.x + offset && Math.Abs(a.y - b.y) * 2f < size.y + o.size.y + offset;
        }
        internal bool Contains(Vector3 p)
        {
            Vector3 a = transform.position;
            return Math.Abs(a.x - p.x) * 2f <= size.x && Math.Abs(a.y - p.y) * 2f <= size.y;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class PhysicsMaterial2D : Object { }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class GUIText : Component
    {
        public string text;
    }

    // Hit-tested on a pixel rectangle of the 800 x 480 screen that the host gives it.
    public class GUITexture : Component
    {
        public Texture2D texture;
        internal Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
    }

    public class Animator : Component
    {
        internal Dictionary<string, int> values = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { values[name] = value; }
        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.values = new Dictionary<string, int>(values);
            return copy;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public void Play()
        {
            if (clip != null && !AudioListener.pause) Console.WriteLine("sound " + clip.name);
        }
        public void Stop() { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    // Orthographic: the 800 x 480 screen at 100 pixels a unit, centred on the camera.
    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 400f) / 100f, c.y + (p.y - 240f) / 100f, c.z + p.z);
        }
    }

    // The assets and prefabs that the host registered under their paths.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        internal static void Register(string path, Object asset)
        {
            GameObject prefab = asset as GameObject;
            if (prefab != null)
                foreach (Transform t in Engine.Hierarchy(prefab.transform)) Engine.objects.Remove(t.gameObject);
            assets[path] = asset;
        }
    }
}
