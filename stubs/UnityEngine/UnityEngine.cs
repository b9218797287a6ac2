// Stand-in for Unity's engine (namespace UnityEngine), not the real library: nothing is drawn,
// there is no physics or editor. It holds only the members that src/ calls, plus the player loop
// (PlayerLoop) that a host drives in the engine's place.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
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

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    /// <summary>
    /// Names the menu entry under which the editor offers a script; the stand-in has no editor.
    /// </summary>
    public class AddComponentMenuAttribute : System.Attribute
    {
        public AddComponentMenuAttribute(string menuName)
        {
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the GameObject of original into the scene: a copy of each component, fields
        /// copied, and each field that pointed at the original or one of its components pointing at
        /// the copy's instead. Returns the copy of what was given.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.components.Clear();
            Dictionary<Object, Object> copies = new Dictionary<Object, Object> { { source, copy } };
            foreach (Component component in source.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                MonoBehaviour behaviour = clone as MonoBehaviour;
                if (behaviour != null)
                    behaviour.started = false;
                copies[component] = clone;
                copy.components.Add(clone);
            }
            foreach (Component clone in copy.components)
            {
                for (System.Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                               BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(clone) as Object;
                        Object replacement;
                        if (value != null && copies.TryGetValue(value, out replacement))
                            field.SetValue(clone, replacement);
                    }
                }
            }
            return copies[original];
        }

        /// <summary>
        /// Removes a GameObject with its components, or one component, at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            PlayerLoop.destroyed.Add(obj);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        /// <summary>
        /// The rotation in degrees about x, y and z.
        /// </summary>
        public Vector3 eulerAngles;

        /// <summary>
        /// Turns the object about axis, through its own position, by angle radians.
        /// </summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            float degrees = angle * 180f / (float)System.Math.PI;
            eulerAngles = new Vector3(eulerAngles.x + axis.x * degrees, eulerAngles.y + axis.y * degrees,
                                      eulerAngles.z + axis.z * degrees);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Calls the method of that name with no parameter, public or private, if the script has one.
        /// </summary>
        internal void Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public |
                                                    BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    /// <summary>
    /// An object of the scene: a Transform first, then the components added to it. A new one joins
    /// the scene that is loaded.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.Scene.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        internal Component GetComponent(System.Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component))
                    return component;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
                if (component is T)
                    found.Add((T)component);
            return found.ToArray();
        }

        /// <summary>
        /// Calls the named method, public or private and with no parameter, on each MonoBehaviour
        /// of this object that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                behaviour.Call(methodName);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Seconds since the last frame, set by PlayerLoop.Frame.
        /// </summary>
        public static float deltaTime;
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// A whole number from min up to max, max left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Input
    {
        /// <summary>
        /// True while the host holds the key down (PlayerLoop.KeysHeld).
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return PlayerLoop.KeysHeld.Contains(key);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The prefab that the host laid out under that name, or its component of that type.
        /// </summary>
        public static Object Load(string path, System.Type systemTypeInstance)
        {
            GameObject prefab;
            if (!PlayerLoop.Prefabs.TryGetValue(path, out prefab))
                return null;
            return systemTypeInstance.IsInstanceOfType(prefab) ? prefab : prefab.GetComponent(systemTypeInstance);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The index in PlayerLoop.Levels of the scene that is loaded.
        /// </summary>
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// Loads the scene of that name at the end of the frame; a name not in the build order loads nothing.
        /// </summary>
        public static void LoadLevel(string name)
        {
            LoadLevel(System.Array.IndexOf(PlayerLoop.Levels, name));
        }

        public static void LoadLevel(int index)
        {
            PlayerLoop.pendingLevel = index;
        }

        public static void Quit()
        {
            PlayerLoop.QuitRequested = true;
        }
    }

    /// <summary>
    /// Not part of Unity's API: the hooks through which a host plays the engine's part. It names the
    /// scenes in build order and lays each out by name, registers the prefabs, then runs frames.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>
        /// The scene names in build order.
        /// </summary>
        public static string[] Levels = new string[0];

        /// <summary>
        /// Makes the GameObjects of the named scene and sets their fields.
        /// </summary>
        public static System.Action<string> LayOut;

        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        public static readonly List<GameObject> Scene = new List<GameObject>();
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();

        /// <summary>
        /// Set by Application.Quit: the host ends its run.
        /// </summary>
        public static bool QuitRequested;

        internal static readonly List<Object> destroyed = new List<Object>();
        internal static int pendingLevel = -1;

        /// <summary>
        /// Takes a GameObject out of the scene and keeps it for Resources.Load under its name.
        /// </summary>
        public static void AddPrefab(GameObject prefab)
        {
            Scene.Remove(prefab);
            Prefabs[prefab.name] = prefab;
        }

        /// <summary>
        /// Drops every object of the scene and lays out the level of that index at once.
        /// </summary>
        public static void Load(int level)
        {
            Scene.Clear();
            destroyed.Clear();
            pendingLevel = -1;
            Application.loadedLevel = level;
            LayOut(Levels[level]);
        }

        /// <summary>
        /// Runs one frame: Start on each behaviour of the scene not yet started, then Update on each,
        /// then the destroys and a pending level load. Returns true when a level was loaded.
        /// </summary>
        public static bool Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in Scene.ToArray())
                behaviours.AddRange(gameObject.GetComponents<MonoBehaviour>());
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.Call("Update");
            foreach (Object obj in destroyed)
            {
                Component component = obj as Component;
                if (component != null)
                    component.gameObject.components.Remove(component);
                else
                    Scene.Remove((GameObject)obj);
            }
            destroyed.Clear();
            if (pendingLevel < 0)
                return false;
            Load(pendingLevel);
            return true;
        }
    }
}
