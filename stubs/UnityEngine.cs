// A stand-in for the Unity engine, which these machines lack: only the members that src/ calls,
// plus a small player loop (PlayerLoop) that calls the scripts as Unity's player does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Removes the object at once and ignores anything that is not a GameObject; Unity delays
        /// destruction until after the current update loop and also destroys components.
        /// </summary>
        public static void Destroy(Object obj) => PlayerLoop.Scene.Remove(obj as GameObject);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Copies only the name and tag, with no components and no rotation; Unity clones the
            // whole object with its components and adds "(Clone)" to the name.
            var copy = new GameObject(original.name) { tag = (original as GameObject).tag };
            copy.transform.position = position;
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.Scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public IEnumerable<MonoBehaviour> Behaviours => components.OfType<MonoBehaviour>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        float yaw;

        public Vector3 forward => new Vector3(MathF.Sin(yaw * MathF.PI / 180), 0, MathF.Cos(yaw * MathF.PI / 180));
        /// <summary>
        /// Only the y angle is kept; Unity also turns about x and z.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => yaw += yAngle;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public float sqrMagnitude => x * x + y * y + z * z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 every frame; in Unity it is the measured time since the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> Axes = new();
        /// <summary>
        /// An axis never set reads 0 here; Unity throws for an axis name that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => Axes.GetValueOrDefault(axisName);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values; in Unity these are read-only and give the current window size.
        /// </summary>
        public static int width = 1024, height = 768;
    }

    public record struct Rect(float x, float y, float width, float height);

    public record struct Color(float r, float g, float b);

    public enum TextAnchor { MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public GUIStyleState normal = new();
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle box = new(), button = new();
    }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("playing " + clip.name);
        }
    }

    /// <summary>Immediate-mode GUI: what is drawn in a frame is recorded as text; a button is pressed in the frame whose click lies in it.</summary>
    public static class GUI
    {
        public static GUISkin skin = new();
        public static readonly List<string> drawn = new();
        public static (float x, float y)? click;

        public static void Box(Rect position, string text) => drawn.Add(text);
        public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image.name);

        public static bool Button(Rect position, string text)
        {
            drawn.Add(text);
            return click is var (x, y) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    /// <summary>The scene and one frame of the player loop. Every scene object is a unit sphere: centres closer than 1 touch.</summary>
    public static class PlayerLoop
    {
        public static readonly List<GameObject> Scene = new();
        static HashSet<(GameObject, GameObject)> touching = new();

        public static void Frame()
        {
            foreach (var b in Active().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Active()) Call(b, "FixedUpdate");
            Contacts();
            foreach (var b in Active()) Call(b, "Update");
            GUI.drawn.Clear();
            foreach (var b in Active()) Call(b, "OnGUI");
        }

        static List<MonoBehaviour> Active() => Scene.Where(o => o.activeSelf).SelectMany(o => o.Behaviours).ToList();

        // A behaviour whose object was switched off earlier in the same phase is not called.
        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            if (b.gameObject.activeSelf) b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        }

        static void Contacts()
        {
            var objects = Scene.Where(o => o.activeSelf).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < objects.Count; i++)
                for (int j = i + 1; j < objects.Count; j++)
                    if ((objects[i].transform.position - objects[j].transform.position).sqrMagnitude < 1) now.Add((objects[i], objects[j]));
            foreach (var (a, b) in now.Except(touching))
            {
                foreach (var s in a.Behaviours) Call(s, "OnCollisionEnter", new Collision { gameObject = b });
                foreach (var s in b.Behaviours) Call(s, "OnCollisionEnter", new Collision { gameObject = a });
            }
            touching = now;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        event Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.Audio { }

namespace UnityEngine.SceneManagement { }
