// A stand-in for the Unity engine, not the engine: the frame loop, time, input, camera, gizmos and
// quitting. Engine holds what the real engine keeps to itself and the host drives: the scenes,
// the held keys and the running of each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float due)> doomed = new List<(Object, float)>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string scene;
        internal static string loading;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // The mouse in GUI coordinates (y from the top), and whether its left button is held.
        public static Vector2 mousePosition;
        public static bool mouseHeld;
        internal static bool mouseHeldBefore;

        // Adds a scene to the build settings, with the code that builds it.
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Presses the keys for the frames that follow, each as a new press, and lets go of the rest.
        public static void Hold(params KeyCode[] keys)
        {
            held = new HashSet<KeyCode>(keys);
            heldBefore.Clear();
        }

        // One frame: a pending scene, Start, the bodies' moves, contacts, Update, OnGUI, and last
        // what Destroy marked.
        public static void Frame()
        {
            if (loading != null)
            {
                objects.Clear();
                doomed.Clear();
                touching.Clear();
                scene = loading;
                loading = null;
                scenes[scene]();
                Each(b => b.Call("OnDrawGizmos"));
            }
            Each(b =>
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            });
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            Contacts();
            Each(b => b.Call("Update"));
            Each(b => b.Call("OnGUI"));
            foreach (var doom in doomed.Where(d => d.due <= Time.time).ToList())
            {
                doomed.Remove(doom);
                Remove(doom.obj);
            }
            heldBefore = new HashSet<KeyCode>(held);
            mouseHeldBefore = mouseHeld;
            Time.frameCount++;
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }

        // Calls each behaviour that is active now; what this frame creates waits for the next.
        static void Each(Action<MonoBehaviour> call)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    call(behaviour);
                }
            }
        }

        // Each pair that begins to overlap, with a body on at least one side, is told once.
        static void Contacts()
        {
            List<BoxCollider2D> colliders = Live<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i];
                    BoxCollider2D b = colliders[j];
                    if ((a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    Tell(a, trigger ? b : new Collision2D { gameObject = b.gameObject }, trigger);
                    Tell(b, trigger ? a : new Collision2D { gameObject = a.gameObject }, trigger);
                }
            }
            touching = now;
        }

        static void Tell(Component side, object other, bool trigger)
        {
            foreach (MonoBehaviour behaviour in side.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", other);
            }
        }

        static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            gameObject.transform.SetParent(null);
            objects.Remove(gameObject);
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime => 1f / 60f;
        public static float time => frameCount * deltaTime;
    }

    public enum KeyCode
    {
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.heldBefore.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseHeld && !Engine.mouseHeldBefore;
    }

    public class Event
    {
        public static Event current { get; } = new Event();
        public Vector2 mousePosition => Engine.mousePosition;
    }

    /// <summary>
    /// An orthographic camera of size 5 on a 1920 x 1080 screen: 108 pixels a unit.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
        public int pixelHeight => 1080;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 960f) / 108f, (position.y - 540f) / 108f, position.z);
        }
    }

    /// <summary>
    /// The editor's drawing, as text.
    /// </summary>
    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine(FormattableString.Invariant($"Gizmos.DrawSphere ({center.x:0.00}, {center.y:0.00}, {center.z:0.00}) {radius}"));
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine(FormattableString.Invariant($"Gizmos.DrawLine ({from.x:0.00}, {from.y:0.00}, {from.z:0.00}) ({to.x:0.00}, {to.y:0.00}, {to.z:0.00})"));
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
