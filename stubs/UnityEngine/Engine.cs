// Stand-in for the Unity engine: the part the host drives. The host registers scenes, builds them
// and the prefabs in code, and steps frames; messages go out by name as Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<string> played = new List<string>();
        public static List<string> log = new List<string>();
        public static string scene;
        public static bool quit;
        internal static string nextScene;
        internal static List<GameObject> live = new List<GameObject>();
        static List<Component> waking;
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Ends every live object and clears what the last run left, so a new run starts clean.
        public static void Reset()
        {
            foreach (GameObject go in live.ToArray())
            {
                End(go);
            }
            scenes.Clear();
            played.Clear();
            log.Clear();
            routines.Clear();
            touching.Clear();
            scene = nextScene = null;
            quit = false;
            Time.time = Time.unscaledTime = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.before.Clear();
            Input.axes.Clear();
        }

        // Objects built here get Awake after the whole build, with their fields set, as from a scene.
        public static void Build(Action build)
        {
            waking = new List<Component>();
            build();
            List<Component> built = waking;
            waking = null;
            built.ForEach(Awake);
        }

        // Ends every object not kept by DontDestroyOnLoad and builds the scene registered as name.
        public static void Load(string name)
        {
            foreach (GameObject go in live.Where(go => go.transform.parent is null && !go.kept).ToArray())
            {
                End(go);
            }
            scene = name;
            Build(scenes[name]);
        }

        // Makes go and its children an asset: no messages, not found, copied by Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            live.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        public static void Step()
        {
            // Each frame here lasts exactly fixedDeltaTime and runs FixedUpdate once while
            // timeScale is above zero; in Unity frame length varies and FixedUpdate may run zero
            // or several times per frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.fixedDeltaTime;
            Component[] all = live.SelectMany(go => go.components).ToArray();
            foreach (Component c in all.Where(c => !c.started && c.gameObject.activeInHierarchy))
            {
                c.started = true;
                Send(c, "Start");
            }
            if (Time.timeScale > 0)
            {
                SendAll(all, "FixedUpdate");
                Triggers();
            }
            SendAll(all, "Update");
            var due = routines.Where(r => r.owner.destroyed || Time.time >= r.at).ToList();
            routines.RemoveAll(due.Contains);
            foreach (var r in due.Where(r => !r.owner.destroyed))
            {
                Run(r.owner, r.routine);
            }
            Input.before = new HashSet<string>(Input.held);
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                Load(name);
            }
        }

        static void SendAll(Component[] all, string message)
        {
            foreach (Component c in all.Where(c => c.started && c.gameObject.activeInHierarchy))
            {
                Send(c, message);
            }
        }

        // A message that throws is logged and the frame goes on, as in Unity.
        internal static void Send(Component c, string message, params object[] args)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, Declared);
                }
                messages[(type, message)] = method;
            }
            if (method == null || c.destroyed)
            {
                return;
            }
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + message);
            }
        }

        internal static void Awake(Component c)
        {
            if (c.gameObject.asset)
            {
                return;
            }
            if (waking != null)
            {
                waking.Add(c);
            }
            else
            {
                Send(c, "Awake");
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yielded value other than WaitForSeconds resumes on the next frame, even a
                // Coroutine, which Unity waits on until it ends.
                float at = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : float.MinValue;
                routines.Add((owner, routine, at));
            }
        }

        // A live deep copy: references into the copied hierarchy point at the copies.
        internal static GameObject Copy(GameObject original, Vector3? position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, map);
            copy.transform.parent = null;
            foreach (Object o in map.Values)
            {
                for (Type t = o.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(Declared))
                    {
                        object value = field.GetValue(o);
                        if (value is Object r && map.TryGetValue(r, out Object mapped))
                        {
                            field.SetValue(o, mapped);
                        }
                        else if (value is UnityEvent)
                        {
                            // Copies lose every listener here, while Unity's Instantiate keeps
                            // listeners set in the Inspector.
                            field.SetValue(o, new UnityEvent());
                        }
                    }
                }
            }
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            foreach (Component c in map.Values.OfType<Component>().ToArray())
            {
                Awake(c);
            }
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = (GameObject)original.Clone();
            copy.asset = copy.kept = false;
            copy.components = new List<Component>();
            map[original] = copy;
            live.Add(copy);
            foreach (Component c in original.components)
            {
                Component component = (Component)c.Clone();
                map[c] = component;
                copy.components.Add(component);
            }
            copy.transform = (Transform)map[original.transform];
            copy.transform.children = original.transform.children.Select(child => Clone(child.gameObject, map).transform).ToList();
            return copy;
        }

        internal static void End(GameObject go)
        {
            go.destroyed = true;
            live.Remove(go);
            go.components.ForEach(c => c.destroyed = true);
            foreach (Transform child in go.transform.children.ToArray())
            {
                End(child.gameObject);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        // When two colliders' bounds begin to overlap, both sides get OnTriggerEnter2D: the
        // collider's object and, above it, its Rigidbody2D's object.
        static void Triggers()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Bounds a = colliders[i].bounds;
                    Bounds b = colliders[j].bounds;
                    // Any two colliders with overlapping bounds count, whatever their isTrigger
                    // setting; Unity sends OnTriggerEnter2D only when one of the pair is a
                    // trigger.
                    if (Math.Abs(a.center.x - b.center.x) > a.extents.x + b.extents.x || Math.Abs(a.center.y - b.center.y) > a.extents.y + b.extents.y)
                    {
                        continue;
                    }
                    now.Add((colliders[i], colliders[j]));
                    if (!touching.Contains((colliders[i], colliders[j])))
                    {
                        Enter(colliders[i], colliders[j]);
                        Enter(colliders[j], colliders[i]);
                    }
                }
            }
            touching = now;
        }

        static void Enter(Collider2D c, Collider2D other)
        {
            Transform body = c.transform;
            while (body != null && body.GetComponent<Rigidbody2D>() == null)
            {
                body = body.parent;
            }
            IEnumerable<Component> targets = c.gameObject.components;
            if (body != null && body != c.transform)
            {
                targets = targets.Concat(body.gameObject.components);
            }
            foreach (Component target in targets.ToArray())
            {
                Send(target, "OnTriggerEnter2D", other);
            }
        }
    }
}
