// Stand-in for the Unity engine (UnityEngine): the objects, components and services that the
// game's scripts call, written from those calls. Nothing is rendered, played or simulated; the
// frame loop that drives the scripts is in SceneManager.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Puts a copy of original, with its children and components, into the scene at position
        /// and rotation, named with "(Clone)" after it; the copy's scripts are woken at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null, position - original.transform.position);
            copy.name = original.name + "(Clone)";
            copy.transform.rotation = rotation;
            SceneManager.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame and removes components too, this
        /// stub takes a game object out of the scene at once and ignores anything else.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.Remove();
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in SceneManager.ActiveObjects())
            {
                foreach (Component component in gameObject.components)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        return component;
                    }
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>A new object stands at the root of the loaded scene, active.</summary>
        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            SceneManager.roots.Add(this);
        }

        /// <summary>The first active object of the scene with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return SceneManager.ActiveObjects().FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component; a script added this way is woken with the rest of the scene, by
        /// SceneManager.AwakeAll or the next frame.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method, private ones too, on each script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                SceneManager.Call(script, methodName, value);
            }
        }

        internal GameObject Copy(Transform parent, Vector3 offset)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.position = transform.position + offset;
            copy.transform.eulerAngles = transform.eulerAngles;
            if (parent != null)
            {
                copy.transform.parent = parent;
            }
            foreach (Component component in components)
            {
                if (!(component is Transform))
                {
                    Component clone = component.Copy();
                    clone.gameObject = copy;
                    copy.components.Add(clone);
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Copy(copy.transform, offset);
            }
            return copy;
        }

        internal void Remove()
        {
            destroyed = true;
            if (transform.parent != null)
            {
                transform.parent.children.Remove(transform);
            }
            else
            {
                SceneManager.roots.Remove(this);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// Only the getter is overridden, so setting a component's name here leaves the object's
        /// name as it was; Unity renames the game object.
        /// </summary>
        public override string name
        {
            get { return gameObject.name; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>Calls the named method, private ones too, after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            SceneManager.AddInvoke(this, methodName, time);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    /// <summary>Keeps the world position and Euler angles of its object, and its children.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 angles;

        /// <summary>
        /// Unlike Unity, moving a parent here leaves its children's positions unchanged, since each
        /// transform holds its own world position.
        /// </summary>
        public Vector3 position;

        public Vector3 eulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(Repeat(value.x), Repeat(value.y), Repeat(value.z)); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(angles.x, angles.y, angles.z); }
            set { eulerAngles = value.eulerAngles; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else
                {
                    SceneManager.roots.Remove(gameObject);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else
                {
                    SceneManager.roots.Add(gameObject);
                }
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Turns the object by angle degrees about axis through point, moving it round.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            Vector3 k = new Vector3(axis.x / length, axis.y / length, axis.z / length);
            Vector3 v = position - point;
            // Rodrigues' formula.
            double radians = angle * Math.PI / 180.0;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            float dot = k.x * v.x + k.y * v.y + k.z * v.z;
            Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
            position = new Vector3(
                point.x + v.x * cos + cross.x * sin + k.x * dot * (1 - cos),
                point.y + v.y * cos + cross.y * sin + k.y * dot * (1 - cos),
                point.z + v.z * cos + cross.z * sin + k.z * dot * (1 - cos));
            // Adding the angle to each Euler angle matches Unity only for an axis along world y;
            // for other axes the angles differ from Unity's.
            eulerAngles = new Vector3(angles.x + k.x * angle, angles.y + k.y * angle, angles.z + k.z * angle);
        }

        static float Repeat(float degrees)
        {
            return degrees - 360f * (float)Math.Floor(degrees / 360f);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static readonly Vector3 up = new Vector3(0, 1, 0);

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

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>A rotation, kept as the Euler angles in degrees that it stands for.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion rotation = new Quaternion();
            rotation.eulerAngles = new Vector3(x, y, z);
            return rotation;
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>One contact of the car with another object, as the physics step reports it.</summary>
    public class Collision
    {
        public GameObject gameObject { get; private set; }

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Camera : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>There is no sound device here: the clip is not heard.</summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Time
    {
        /// <summary>The last frame's real time times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    /// <summary>
    /// Int settings kept in PlayerPrefs.txt in the working directory, so they outlive the
    /// program; an unset key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        /// <summary>Every key and its value, by key, for the start to list.</summary>
        public static IEnumerable<KeyValuePair<string, int>> All
        {
            get { return Values.OrderBy(pair => pair.Key, StringComparer.Ordinal); }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int tab = line.LastIndexOf('\t');
                            values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // The file is rewritten on every change; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(FileName, values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public static class Application
    {
        /// <summary>Asks for a scene load, which the start carries out after the current command.</summary>
        public static void LoadLevelAsync(int index)
        {
            SceneManager.requestedScene = index;
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            SceneManager.quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index)
        {
            Console.WriteLine("Quality level " + index);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
