// Stand-in for the part of the Unity engine that no script calls but every script runs on: the
// scene (its root objects), the frame loop on a game clock (Start, Update, Invoke, coroutines,
// tweens, Destroy at the end of the frame), the scene loader and the prefab reader.
//
// Prefabs and scenes are text, one object a line, children indented under their parent (a line
// that starts with # is a comment):
//   name [inactive] [#Tag] [Component] [Component:member=value;member=value] ...
// A member takes a string, a number, a bool, a sprite's name, a colour "r,g,b,a", or, for a
// GameObject, the path of that object below the one that holds the component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<Transform> roots = new List<Transform>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Pending> invokes = new List<Pending>();
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static int sceneToLoad = -1;

        internal class Pending
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float time;

            internal Pending(MonoBehaviour owner, string method, float time)
            {
                this.owner = owner;
                this.method = method;
                this.time = time;
            }
        }

        /// <summary>The scene's root objects, in drawing order.</summary>
        public static IList<Transform> Roots
        {
            get { return roots.AsReadOnly(); }
        }

        /// <summary>Every object of the scene, each before its children, in drawing order.</summary>
        public static List<GameObject> SceneObjects()
        {
            List<GameObject> objects = new List<GameObject>();
            foreach (Transform root in roots)
            {
                AddTree(root, objects);
            }
            return objects;
        }

        private static void AddTree(Transform transform, List<GameObject> objects)
        {
            objects.Add(transform.gameObject);
            foreach (Transform child in transform.children)
            {
                AddTree(child, objects);
            }
        }

        internal static void LoadScene(int index)
        {
            sceneToLoad = index;
        }

        /// <summary>Runs one frame of the game clock.</summary>
        public static void Step()
        {
            Time.frameCount++;
            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.destroyed)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Pending pending in invokes.ToArray())
            {
                if (pending.time <= Time.time + 0.0001f)
                {
                    invokes.Remove(pending);
                    if (!pending.owner.destroyed)
                    {
                        Call(pending.owner, pending.method);
                    }
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed)
                {
                    coroutines.Remove(coroutine);
                }
                else if (Time.frameCount >= coroutine.resumeFrame && coroutine.resumeAt <= Time.time + 0.0001f)
                {
                    coroutines.Remove(coroutine);
                    Resume(coroutine);
                }
            }
            DG.Tweening.DOTween.Step();
            EndOfFrame();
        }

        /// <summary>Calls OnApplicationQuit on every behaviour, as Unity does when the player quits.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                Call(behaviour, "OnApplicationQuit");
            }
        }

        private static void EndOfFrame()
        {
            foreach (Object obj in destroyQueue.ToArray())
            {
                if (obj is GameObject)
                {
                    Transform transform = ((GameObject)obj).transform;
                    (transform.parent != null ? transform.parent.children : roots).Remove(transform);
                    // No OnDestroy is sent for destroyed objects, nor for the old scene's objects
                    // at a scene load; Unity calls OnDestroy on the behaviours of such objects
                    // that had been active.
                    MarkDestroyed(transform);
                }
                else
                {
                    ((Component)obj).gameObject.components.Remove((Component)obj);
                    obj.destroyed = true;
                }
            }
            destroyQueue.Clear();
            if (sceneToLoad >= 0)
            {
                foreach (Transform root in roots)
                {
                    MarkDestroyed(root);
                }
                string scene = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Scenes", sceneToLoad + ".scene"));
                sceneToLoad = -1;
                roots = ReadObjects(scene).ConvertAll(root => root.transform);
                foreach (Transform root in roots)
                {
                    Awake(root.gameObject);
                }
            }
        }

        private static void MarkDestroyed(Transform transform)
        {
            transform.gameObject.destroyed = true;
            foreach (Component component in transform.gameObject.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                MarkDestroyed(child);
            }
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in SceneObjects())
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is MonoBehaviour)
                        {
                            behaviours.Add((MonoBehaviour)component);
                        }
                    }
                }
            }
            return behaviours;
        }

        /// <summary>
        /// Calls Awake on every component in the tree, inactive objects included; Unity calls Awake
        /// only on objects active in the hierarchy, when they first become active.
        /// </summary>
        internal static void Awake(GameObject tree)
        {
            foreach (Component component in tree.components.ToArray())
            {
                Awake(component);
            }
            foreach (Transform child in tree.transform.children.ToArray())
            {
                Awake(child.gameObject);
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour)
            {
                // Awake here is not followed by OnEnable, which Unity sends right after Awake to
                // an enabled behaviour on an active object.
                Call((MonoBehaviour)component, "Awake");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            Resume(coroutine);
            return coroutine;
        }

        // Runs a coroutine up to its next yield; a WaitForSeconds holds it that long on the game
        // clock, anything else until the next frame. An exception ends it, as in Unity.
        private static void Resume(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            // Only WaitForSeconds gets its own wait here; Unity also holds a coroutine that yields
            // another coroutine until that one ends, where this stub resumes it on the next frame.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
            coroutine.resumeFrame = Time.frameCount + 1;
            coroutines.Add(coroutine);
        }

        // Calls a method by name, public or not, as Unity calls its messages; an exception is
        // printed and the game goes on.
        private static void Call(MonoBehaviour behaviour, string method)
        {
            for (Type type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                // A Start that returns IEnumerator is only called here, so its body never runs;
                // Unity runs such a Start as a coroutine.
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    try
                    {
                        info.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.WriteLine(e.InnerException);
                    }
                    return;
                }
            }
        }

        /// <summary>Builds the objects of a prefab or scene text; they are not in the scene and not awake.</summary>
        public static List<GameObject> ReadObjects(string text)
        {
            List<GameObject> tops = new List<GameObject>();
            List<KeyValuePair<int, GameObject>> open = new List<KeyValuePair<int, GameObject>>();
            List<Action> links = new List<Action>();
            foreach (string line in text.Split('\n'))
            {
                string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                int indent = line.Length - line.TrimStart().Length;
                while (open.Count > 0 && open[open.Count - 1].Key >= indent)
                {
                    open.RemoveAt(open.Count - 1);
                }
                bool rect = Array.Exists(words, word => word == "RectTransform");
                GameObject gameObject = new GameObject(words[0], rect ? new RectTransform() : new Transform());
                for (int i = 1; i < words.Length; i++)
                {
                    if (words[i] == "inactive")
                    {
                        gameObject.SetActive(false);
                    }
                    else if (words[i].StartsWith("#"))
                    {
                        gameObject.tag = words[i].Substring(1);
                    }
                    else if (words[i] != "RectTransform")
                    {
                        AddComponent(gameObject, words[i], links);
                    }
                }
                if (open.Count > 0)
                {
                    gameObject.transform.SetParent(open[open.Count - 1].Value.transform, false);
                }
                else
                {
                    tops.Add(gameObject);
                }
                open.Add(new KeyValuePair<int, GameObject>(indent, gameObject));
            }
            foreach (Action link in links)
            {
                link();
            }
            return tops;
        }

        private static void AddComponent(GameObject gameObject, string word, List<Action> links)
        {
            string[] parts = word.Split(new[] { ':' }, 2);
            Type type = Array.Find(typeof(Engine).Assembly.GetTypes(), t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t));
            Component component = (Component)Activator.CreateInstance(type);
            gameObject.Attach(component);
            if (parts.Length == 1)
            {
                return;
            }
            foreach (string setting in parts[1].Split(';'))
            {
                string[] pair = setting.Split('=');
                FieldInfo field = type.GetField(pair[0]);
                PropertyInfo property = type.GetProperty(pair[0]);
                Type memberType = field != null ? field.FieldType : property.PropertyType;
                Action<object> set = value =>
                {
                    if (field != null)
                    {
                        field.SetValue(component, value);
                    }
                    else
                    {
                        property.SetValue(component, value);
                    }
                };
                if (memberType == typeof(GameObject))
                {
                    links.Add(() => set(gameObject.transform.Find(pair[1]).gameObject));
                }
                else if (memberType == typeof(Sprite))
                {
                    set(new Sprite { name = pair[1] });
                }
                else if (memberType == typeof(Color))
                {
                    float[] c = Array.ConvertAll(pair[1].Split(','), n => float.Parse(n, CultureInfo.InvariantCulture));
                    set(new Color(c[0], c[1], c[2], c[3]));
                }
                else
                {
                    set(Convert.ChangeType(pair[1], memberType, CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
