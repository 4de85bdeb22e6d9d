// Stand-in for Unity 4's UnityEngine (not Unity's code): the frame loop and the plain box physics,
// time, input, device and PlayerPrefs. Engine is the host surface that play/ and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>The host surface: the one scene and its frame loop.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator body, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Set by Application.Quit: the host ends.</summary>
        public static bool quit;

        /// <summary>Empties the scene and starts again at time 0, with PlayerPrefs kept in the given file.</summary>
        public static void Reset(string prefsFile)
        {
            objects.ToList().ForEach(Remove);
            destroys.Clear();
            routines.Clear();
            contacts.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.acceleration = Vector3.zero;
            AudioListener.volume = 1;
            Application.internetReachability = NetworkReachability.NotReachable;
            PlayerPrefs.Load(prefsFile);
            // The fixed seed makes every run draw the same random numbers. Unity seeds its
            // generator differently at each start.
            Random.generator = new System.Random(0);
            quit = false;
        }

        /// <summary>Touches the screen at a point of the GUI for the next frame.</summary>
        public static void Tap(float x, float y)
        {
            GUI.tap = new Vector2(x, y);
        }

        /// <summary>Presses a key for the next frame.</summary>
        public static void Press(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        /// <summary>The GUI controls drawn in the last frame.</summary>
        public static IReadOnlyList<Control> Controls
        {
            get { return GUI.controls; }
        }

        /// <summary>One frame: Start, Update, trigger contacts, coroutines, OnGUI, pending destroys.</summary>
        public static void Step()
        {
            // Each frame always lasts timeScale/30 seconds. In Unity, deltaTime follows the real
            // time the frame took.
            Time.deltaTime = Time.timeScale / 30f;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b && b.go.Live))
            {
                Call(behaviour, "Update");
            }
            Contacts();
            foreach (var routine in routines.ToList())
            {
                routines.Remove(routine);
                if (routine.owner && routine.owner.go.Live)
                {
                    if (Time.time < routine.until)
                    {
                        routines.Add(routine);
                    }
                    else
                    {
                        StartCoroutine(routine.owner, routine.body);
                    }
                }
            }
            GUI.controls.Clear();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Call(behaviour, "OnGUI");
            }
            foreach (var destroy in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.target);
            }
            GUI.tap = null;
            Input.pressed.Clear();
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => g.Live);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static IEnumerable<Collider> Colliders()
        {
            return Live().SelectMany(g => g.components.OfType<Collider>());
        }

        static void Remove(Object target)
        {
            if (!target)
            {
                return;
            }
            target.destroyed = true;
            if (target is Component component)
            {
                component.go.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)target;
            objects.Remove(gameObject);
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.transform.children.ToList().ForEach(child => Remove(child.gameObject));
            gameObject.transform.Attach(null);
        }

        /// <summary>Calls a method by name, public or not, with the value if it takes one.</summary>
        internal static void Call(MonoBehaviour behaviour, string method, object value = null)
        {
            var key = (behaviour.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                info?.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Runs the coroutine up to its next yield; WaitForSeconds waits in game time.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                routines.Add((owner, body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        /// <summary>Each object of a pair of colliders of different roots that begin to overlap gets OnTriggerEnter.</summary>
        static void Contacts()
        {
            List<Collider> colliders = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Unlike Unity, a contact here needs neither a Rigidbody nor a trigger flag,
                    // and colliders that share a root never touch.
                    if (Root(a.transform) != Root(b.transform) && Overlap(a, b) && now.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                }
            }
            contacts = now;
        }

        static Transform Root(Transform t)
        {
            return t.parent is null ? t : Root(t.parent);
        }

        static bool Overlap(Collider a, Collider b)
        {
            // The boxes are centred on the transform's position, keep to the world axes, and
            // ignore rotation. Unity's box colliders turn with their object.
            Vector3 gap = a.transform.position - b.transform.position, reach = (a.size + b.size) / 2;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }

        /// <summary>The nearest collider box on the ray, of a layer in the mask; a ray starting inside a box misses it.</summary>
        internal static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider collider in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 low = collider.transform.position - collider.size / 2, high = low + collider.size;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float from = ray.origin[axis], along = ray.direction[axis];
                    if (along == 0)
                    {
                        if (from <= low[axis] || from >= high[axis]) exit = -1;
                        continue;
                    }
                    float t1 = (low[axis] - from) / along, t2 = (high[axis] - from) / along;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter <= distance && enter < hit.distance)
                {
                    hit = new RaycastHit { point = ray.origin + ray.direction * enter, distance = enter };
                }
            }
            return hit.distance <= distance;
        }

        /// <summary>Copies an object's hierarchy; fields that point into it point at the copy's parts.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Clone(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        if (value is Object[] array)
                        {
                            var parts = (Object[])array.Clone();
                            for (int i = 0; i < parts.Length; i++)
                            {
                                parts[i] = parts[i] is not null && map.TryGetValue(parts[i], out object part) ? (Object)part : parts[i];
                            }
                            value = parts;
                        }
                        else if (value is not null && map.TryGetValue(value, out object part))
                        {
                            value = part;
                        }
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            copy.transform.Attach(parent);
            copy.transform.local = original.transform.local;
            copy.transform.localTurn = original.transform.localTurn;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform, map);
            }
            return copy;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Space, W, S, Q, E, Escape
    }

    /// <summary>Set by the host: a pressed key holds for one frame; the accelerometer until changed.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; set; }

        public static bool GetKey(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            // A key is held for only one frame here, so GetKey and GetKeyDown return the same
            // value. Unity tells them apart.
            return pressed.Contains(key);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            return Engine.Raycast(ray, out hit, distance, layerMask);
        }
    }

    public enum NetworkReachability
    {
        NotReachable, ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>Set by the host: not reachable until told otherwise.</summary>
        public static NetworkReachability internetReachability { get; set; }

        public static void Quit()
        {
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            // Here the URL is only printed. Unity opens it in the device's browser or store.
            Console.WriteLine("open " + url);
        }
    }

    public static class Screen
    {
        public static int width
        {
            // The screen size is fixed at 700 by 1200, while Unity reports the real display's
            // size.
            get { return 700; }
        }

        public static int height
        {
            get { return 1200; }
        }
    }

    /// <summary>Values kept in a file (one "key=value" a line), so they last from one start to the next.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
        }

        static void Set(string key, IFormattable value)
        {
            values[key] = value.ToString(null, CultureInfo.InvariantCulture);
            // The whole file is rewritten on every set. Unity writes its prefs on Save or on quit.
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : 0;
        }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }
    }
}
