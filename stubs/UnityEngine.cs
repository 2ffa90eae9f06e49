// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// game's scripts call, doing the real work on a plain object tree. The frame loop, the prefab
// reader and the scene loader that Unity itself would run are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Unity also clones a component passed here, returning the copy's matching component; this
        /// stub casts the argument to GameObject, so only a GameObject can be passed.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copy = ((GameObject)(Object)original).Copy();
            copy.name = original.name + "(Clone)";
            Engine.roots.Add(copy.transform);
            Engine.Awake(copy);
            return (T)(Object)copy;
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, while Unity gives the copy that rotation;
        /// worldPositionStays is passed as true, but this stub's SetParent ignores it.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Instantiate(original);
            GameObject gameObject = (GameObject)(Object)copy;
            gameObject.transform.SetParent(parent, true);
            gameObject.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            Attach(transform);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unity also runs OnEnable or OnDisable on the object's scripts when this changes the
        /// state; this stub only sets the flag.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.destroyed)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            Attach(component);
            Engine.Awake(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal GameObject Copy()
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copy.components = new List<Component>();
            foreach (Component component in components)
            {
                copy.Attach(component.Copy());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// Unity treats a name containing '/' as a path down the hierarchy; this stub compares the
        /// whole string with each object's own name.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in Engine.SceneObjects())
            {
                if (gameObject.name == name && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject gameObject in Engine.SceneObjects())
            {
                if (gameObject.tag == tag && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// In Unity, position and localPosition are two views of one placement, so setting one
        /// changes the other; here they are separate fields.
        /// </summary>
        public Vector3 position;
        public Vector3 localPosition;

        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Finds inactive children too; a path such as "a/b" goes down one level a name.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.Find(child => child.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        /// <summary>
        /// Unity keeps the world position when worldPositionStays is true and otherwise keeps the
        /// local one; this stub ignores the flag and changes no position.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Siblings().Remove(this);
            parent = newParent;
            Siblings().Add(this);
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = Siblings();
            siblings.Remove(this);
            siblings.Add(this);
        }

        private List<Transform> Siblings()
        {
            return parent != null ? parent.children : Engine.roots;
        }

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy.parent = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time));
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
    }

    public struct Quaternion
    {
        /// <summary>
        /// Unity's identity has w equal to 1; this stub returns all four parts as zero.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f); } }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    // No sound device here: a source says on the console what it plays.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("[sound] play " + clip + (loop ? " (loop)" : string.Empty));
        }

        public void Stop()
        {
            Console.WriteLine("[sound] stop " + clip);
        }

        public void Pause()
        {
            Console.WriteLine("[sound] pause " + clip);
        }

        public void UnPause()
        {
            Console.WriteLine("[sound] resume " + clip);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unity measures each frame's length; this stub gives every frame a fixed 0.02 seconds, so
        /// Time.time is frameCount times 0.02.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static int frameCount { get; internal set; }
        public static float time { get { return frameCount * deltaTime; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("[open] " + url);
        }
    }

    // Kept as lines "type<TAB>key<TAB>value" in PlayerPrefs.txt in the working directory.
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, object> prefs;

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
                    {
                        string[] parts = line.Split('\t');
                        prefs[parts[1]] = parts[0] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key)
        {
            object value;
            return Prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static string GetString(string key)
        {
            object value;
            return Prefs.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
        }

        /// <summary>
        /// Unity writes prefs to disk on quit or on PlayerPrefs.Save; this stub rewrites its file
        /// on every change.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        private static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Prefs)
            {
                lines.Add((pair.Value is int ? "i" : "s") + "\t" + pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(FileName, lines);
        }
    }

    // Reads what lies in the Resources folder beside the build: prefabs in the text form of
    // Engine.ReadObjects, text tables, and sound files that are only named.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0)
            {
                return null;
            }
            Object asset;
            if (typeof(T) == typeof(GameObject))
            {
                asset = Engine.ReadObjects(File.ReadAllText(files[0]))[0];
            }
            else if (typeof(T) == typeof(TextAsset))
            {
                asset = new TextAsset { text = File.ReadAllText(files[0]) };
            }
            else
            {
                asset = (Object)Activator.CreateInstance(typeof(T));
            }
            asset.name = Path.GetFileName(path);
            return (T)asset;
        }
    }
}
