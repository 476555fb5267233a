// Stand-in for the Unity engine: objects, components, a plain transform hierarchy, lights, audio,
// asset bundles and scenes, with only the members that the mods and their host use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>False for null and for a destroyed object.</summary>
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        /// <summary>Clones a GameObject's whole hierarchy; the root is named "name(Clone)".</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject clone = (original as GameObject).Clone();
            clone.name += "(Clone)";
            return clone as T;
        }

        /// <summary>Destroys a GameObject and its children at once.</summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.DestroyTree();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        /// <summary>Creates the component and runs its Awake.</summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Runs the named method on every component that has it.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToList())
                Call(component, methodName);
        }

        public static GameObject Find(string name) => live.FirstOrDefault(obj => obj.name == name);

        private static void Call(Component component, string methodName) =>
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(component, null);

        internal GameObject Clone()
        {
            var copy = new GameObject(name);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copy.transform.localScale = transform.localScale;
            foreach (var child in transform.children)
                child.gameObject.Clone().transform.SetParent(copy.transform);
            return copy;
        }

        internal void DestroyTree()
        {
            transform.SetParent(null);
            foreach (var child in transform.children.ToList())
                child.gameObject.DestroyTree();
            live.Remove(this);
            destroyed = true;
            components.ForEach(component => component.destroyed = true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// A plain hierarchy: world values are the parent's world values plus the local ones, with the
    /// parent's rotation and scale left out.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        /// <summary>Moves the transform under the parent, keeping its local values.</summary>
        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public Transform Find(string name) => children.FirstOrDefault(child => child.name == name);

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Moves the position around the point and adds the turn about the axis to the Euler angles.
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 k = axis * (1f / axis.magnitude);
            Vector3 offset = position - point;
            float radians = angle * MathF.PI / 180f, cos = MathF.Cos(radians), sin = MathF.Sin(radians);
            position = point + offset * cos + Vector3.Cross(k, offset) * sin + k * (Vector3.Dot(k, offset) * (1f - cos));
            eulerAngles += k * angle;
        }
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

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public float magnitude => MathF.Sqrt(Dot(this, this));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }

    public static class Resources
    {
        /// <summary>Every live component of the type, inactive ones included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            GameObject.live.SelectMany(obj => obj.components.OfType<T>()).ToArray();
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Light : Component
    {
        public float intensity = 1f;
        /// <summary>Red, green, blue and alpha from 0 to 1.</summary>
        public Vector4 color;
        public LightShadows shadows;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>There is no sound device: playing writes the clip's name to the console.</summary>
        public void PlayOneShot(AudioClip clip) =>
            Debug.Log(clip ? $"{name} plays {clip.name}" : "PlayOneShot was called with a null AudioClip.");
    }

    /// <summary>
    /// A bundle file here is a text file that lists the asset paths it holds, one to a line; its
    /// assets hold no data.
    /// </summary>
    public class AssetBundle : Object
    {
        private string[] assetPaths;

        public static AssetBundle LoadFromFile(string path) =>
            File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path), assetPaths = File.ReadAllLines(path) } : null;

        public T LoadAsset<T>(string name) where T : Object, new() =>
            assetPaths.Contains(name) ? new T { name = Path.GetFileNameWithoutExtension(name) } : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public bool isLoaded { get; }

        internal Scene(string name)
        {
            this.name = name;
            isLoaded = true;
        }
    }

    public static class SceneManager
    {
        private static readonly List<Scene> scenes = new List<Scene>();

        public static int sceneCount => scenes.Count;

        public static Scene GetSceneAt(int index) => scenes[index];

        /// <summary>Loads the scene beside those already loaded.</summary>
        public static void LoadScene(string sceneName) => scenes.Add(new Scene(sceneName));

        public static void UnloadSceneAsync(string sceneName) => scenes.RemoveAll(scene => scene.name == sceneName);
    }
}
