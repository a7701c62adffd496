// Stand-in for the Unity engine (not rebuilt): the camera, resources, sprites, sound and the value
// types. Art and sound are blank placeholders; what would be heard prints one [audio] line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A 720 x 1280 portrait screen, orthographic, 100 pixels a unit, world (0, 0) at its centre.
    public class Camera : Component
    {
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3((position.x - 360) / 100, (position.y - 640) / 100, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * 100 + 360, position.y * 100 + 640, position.z);
        }
    }

    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // Called by example/: the object leaves the scene and becomes the prefab at that path.
        public static void Add(string path, GameObject prefab)
        {
            prefab.Remove(false);
            prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            GameObject prefab;
            prefabs.TryGetValue(path, out prefab);
            return prefab;
        }

        public static T Load<T>(string path) where T : Object, new()
        {
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip))
            {
                return new T { name = path.Substring(path.LastIndexOf('/') + 1) };
            }
            return Load(path) as T;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class Animator : Component
    {
        public float speed = 1;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        bool playing;

        public void Play()
        {
            playing = true;
            Console.WriteLine("[audio] play " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (playing)
            {
                Console.WriteLine("[audio] stop " + clip.name);
            }
            playing = false;
        }

        public void PlayOneShot(AudioClip sound)
        {
            Console.WriteLine("[audio] play " + sound.name);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Quaternion
    {
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
