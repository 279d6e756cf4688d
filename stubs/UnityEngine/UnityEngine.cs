// Stand-in for the Unity engine: own plain code for the members that src/ calls, and the frame step
// that a host runs. No rendering, sound, editor or physics beyond boxes that fall and land.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Vectors are equal here only when every component matches exactly, unlike Unity, where ==
        /// treats vectors closer than about 1e-5 as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        // Moves from current toward target by at most maxDistanceDelta, landing on target exactly.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length <= maxDistanceDelta)
            {
                return target;
            }
            float k = maxDistanceDelta / length;
            return new Vector3(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
        }
    }

    public struct Quaternion
    {
    }

    // A bit per layer.
    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum KeyCode
    {
        Return, Space, LeftArrow, RightArrow
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference tests false here, unlike Unity, where a destroyed object also
        /// converts to false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

        // An active copy of the object with copies of its components, put in the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy is always active and takes no child objects, unlike Unity, where
            // Instantiate clones the whole hierarchy and keeps the original's active state.
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.parent = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    // A child follows its parent's position.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    // A box of size, centred on its object.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        // Boxes that only touch at an edge do not overlap.
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return MathF.Abs(a.x - b.x) < (size.x + other.size.x) / 2 - 0.001f
                && MathF.Abs(a.y - b.y) < (size.y + other.size.y) / 2 - 0.001f;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // The first active collider on a layer of the mask that lies within radius of the point.
        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask)
        {
            foreach (Collider2D c in Engine.Colliders().Where(c => (layerMask.value & 1 << c.gameObject.layer) != 0))
            {
                Vector3 p = c.transform.position;
                float dx = MathF.Max(MathF.Abs(point.x - p.x) - c.size.x / 2, 0);
                float dy = MathF.Max(MathF.Abs(point.y - p.y) - c.size.y / 2, 0);
                if (dx * dx + dy * dy <= radius * radius)
                {
                    return c;
                }
            }
            return null;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble never returns 1, so maxInclusive is never reached, unlike Unity's float
            // Range, which can return it.
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Time
    {
        /// <summary>
        /// The frame time is fixed at 1/60 of a second, unlike Unity, which measures each frame.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }

    // The keys come from the host each frame; "down" means held now and not the frame before.
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool anyKey => held.Count > 0;

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        // The one axis src/ reads, Horizontal: RightArrow +1, LeftArrow -1.
        public static float GetAxisRaw(string axisName)
        {
            // axisName is ignored here, so any name reads the arrow keys, unlike Unity, which
            // reads the named axis from its input settings.
            return (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0);
        }

        // The one button src/ reads, Jump: Space.
        public static bool GetButton(string buttonName) => held.Contains(KeyCode.Space);

        /// <summary>
        /// buttonName is ignored here, so any name means Space, unlike Unity, which looks the
        /// button up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => GetKeyDown(KeyCode.Space);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    // Stand-in only: what the host calls to build a scene and run it a frame at a time.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Action<string> buildScene;
        public static string sceneName;
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Load(string name)
        {
            objects.Clear();
            sceneName = name;
            buildScene(name);
        }

        // One frame: Start once then Update on each script, physics, trigger messages, then what
        // was destroyed leaves and a scene asked for is loaded.
        public static void Step(params KeyCode[] keys)
        {
            Input.Hold(keys);
            List<MonoBehaviour> scripts = Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts)
            {
                Call(script, "Update");
            }

            List<Collider2D> colliders = Colliders().ToList();
            List<Collider2D> solid = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (Rigidbody2D body in Active().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.velocity += Physics2D.gravity * body.gravityScale * Time.deltaTime;
                Collider2D box = body.gameObject.components.OfType<Collider2D>().FirstOrDefault(c => !c.isTrigger);
                Move(body, box, solid, false);
                Move(body, box, solid, true);
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any overlapping pair with a trigger gets messages here, even when neither
                    // has a Rigidbody2D; Unity sends them only when one of the two has a body.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Send(a, b);
                        Send(b, a);
                    }
                }
            }
            touching = now;

            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (SceneManagement.SceneManager.sceneToLoad != null)
            {
                string name = SceneManagement.SceneManager.sceneToLoad;
                SceneManagement.SceneManager.sceneToLoad = null;
                Load(name);
            }
        }

        static IEnumerable<GameObject> Active() => objects.Where(o => o.activeSelf);

        internal static IEnumerable<Collider2D> Colliders() => Active().SelectMany(o => o.components.OfType<Collider2D>());

        // Moves a body along one axis; a solid box it runs into sets it against its side and stops it.
        static void Move(Rigidbody2D body, Collider2D box, List<Collider2D> solid, bool vertical)
        {
            Transform t = body.transform;
            float d = (vertical ? body.velocity.y : body.velocity.x) * Time.deltaTime;
            t.position += vertical ? new Vector3(0, d, 0) : new Vector3(d, 0, 0);
            foreach (Collider2D s in solid.Where(s => d != 0 && box != null && box.Overlaps(s)))
            {
                Vector3 p = t.position, q = s.transform.position;
                if (vertical)
                {
                    p.y = q.y + (p.y < q.y ? -1 : 1) * (box.size.y + s.size.y) / 2;
                    body.velocity = new Vector2(body.velocity.x, 0);
                }
                else
                {
                    p.x = q.x + (p.x < q.x ? -1 : 1) * (box.size.x + s.size.x) / 2;
                    body.velocity = new Vector2(0, body.velocity.y);
                }
                t.position = p;
            }
        }

        static void Send(Collider2D to, Collider2D other)
        {
            foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>())
            {
                Call(script, "OnTriggerEnter2D", other);
            }
        }

        // Calls a script's own method by name, as the engine does, private ones too.
        static void Call(MonoBehaviour script, string method, params object[] args)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string sceneToLoad;

        // As in the engine, the load happens at the end of the frame.
        public static void LoadScene(string sceneName) => sceneToLoad = sceneName;
    }
}
