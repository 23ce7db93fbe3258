/*
 * STAND-IN of the Unity engine, which is not served here: only the members this project calls.
 * Objects and components, the destroyed-equals-null rule, transforms with parent z rotation,
 * PlayerPrefs, Resources.LoadAll from the output's Resources folder, 2D box triggers and the
 * frame loop (EngineLoop: Start, FixedUpdate, trigger contacts, Update, deferred Destroy; 0.02 s).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal static readonly List<GameObject> pending = new List<GameObject>();

        //销毁: 帧末执行
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued, so passing a component does nothing in this stub. Unity
            // removes that component.
            if (obj is GameObject g && g != null) pending.Add(g);
        }

        static bool Gone(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) && Gone(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        /// <summary>
        /// In this stub only the flag changes and OnEnable and OnDisable are never sent. Unity
        /// sends them.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        //帧末销毁自身与子物体
        internal void Kill()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            foreach (Component c in components)
            {
                (c as MonoBehaviour)?.Send("OnDestroy");
                c.destroyed = true;
            }
            destroyed = true;
            EngineLoop.objects.Remove(this);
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
        internal bool started;

        //引擎消息: 私有方法亦调用
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        float localAngle;
        public Vector3 localPosition;
        float angle => (parentTransform == null ? 0 : parentTransform.angle) + localAngle;

        //设父物体: 保持世界位置与角度
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                float a = angle;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                localAngle += a - angle;
                position = p;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.angle);
            set => localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.angle);
        }

        public Vector3 up => Turn(new Vector3(0, 1, 0), angle);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : Turn(translation, angle);
        /// <summary>
        /// In this stub x and y and relativeTo are ignored and only z is added. Unity rotates in 3D
        /// in the given space.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => localAngle += eulers.z;
        public Transform GetChild(int index) => children[index];

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        float length => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => length > 1e-5f ? this * (1 / length) : new Vector3(0, 0, 0);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).length;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        //浮点含上限
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * random.Next(0x1000001) / 0x1000000;
        //整数不含上限
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s per frame in this stub. In Unity it is the measured time of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// In this stub values are kept in memory only and are lost when the program ends. Unity
        /// stores them between runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Resources
    {
        //文件夹内图片按名称排序, 每张为 Sprite
        public static Object[] LoadAll(string path) =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path), "*.png")
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => (Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Collider2D : Component
    {
        bool on = true;

        //关闭即忘记接触, 再开启时重新报告重叠
        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                // Disabling here drops the contacts without sending OnTriggerExit2D. Unity's 2D
                // physics sends it by default.
                if (!value) EngineLoop.contacts.RemoveWhere(p => ReferenceEquals(p.Item1, this) || ReferenceEquals(p.Item2, this));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        internal Vector3 centre => transform.position + offset;
    }

    //帧循环: Start, FixedUpdate, 触发接触, Update, 帧末销毁
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Each(b => { if (!b.started) { b.started = true; b.Send("Start"); } });
            // FixedUpdate runs exactly once per frame in this stub. Unity may run it zero or
            // several times per frame.
            Each(b => b.Send("FixedUpdate"));
            Physics();
            Each(b => b.Send("Update"));
            foreach (GameObject g in Object.pending.ToArray()) g.Kill();
            Object.pending.Clear();
        }

        //换空场景
        public static void Clear()
        {
            objects.Clear();
            contacts.Clear();
            Object.pending.Clear();
        }

        static void Each(Action<MonoBehaviour> message)
        {
            foreach (GameObject g in objects.ToArray())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!g.destroyed && g.activeInHierarchy) message(b);
        }

        static void Physics()
        {
            List<BoxCollider2D> all = objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (Overlap(all[i], all[j])) now.Add((all[i], all[j]));
            foreach ((Collider2D a, Collider2D b) in now.Except(contacts).ToList()) { Tell(a, "OnTriggerEnter2D", b); Tell(b, "OnTriggerEnter2D", a); }
            foreach ((Collider2D a, Collider2D b) in contacts.Except(now).ToList()) { Tell(a, "OnTriggerExit2D", b); Tell(b, "OnTriggerExit2D", a); }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b) =>
            Math.Abs(a.centre.x - b.centre.x) * 2 < a.size.x + b.size.x && Math.Abs(a.centre.y - b.centre.y) * 2 < a.size.y + b.size.y;

        //消息发往碰撞体自身的物体
        static void Tell(Collider2D to, string message, Collider2D other)
        {
            if (to.gameObject.destroyed) return;
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) b.Send(message, other);
        }
    }
}
