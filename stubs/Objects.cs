// A stand-in for Unity, not Unity's code: objects, components and the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    // Copies the object and its children; references into the original point at the copy.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copies = new Dictionary<object, object>();
        foreach (GameObject o in Engine.Tree(original).ToList())
        {
            Engine.objects.Add((GameObject)(copies[o] = o.MemberwiseClone()));
            foreach (Component c in o.components)
            {
                copies[c] = c.MemberwiseClone();
            }
        }
        object Copy(object o) => o != null && copies.TryGetValue(o, out object copy) ? copy : o;
        foreach (object o in copies.Values)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Engine.Members | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(o);
                    if (value is Object[] array)
                    {
                        value = array = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            array[i] = (Object)Copy(array[i]);
                        }
                    }
                    f.SetValue(o, Copy(value));
                }
            }
            (o as MonoBehaviour)?.started = false;
        }
        GameObject root = (GameObject)copies[original];
        root.transform.position = position;
        root.transform.rotation = rotation;
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// With no delay the object and its children leave the scene at once, whereas Unity destroys
    /// after the current Update loop.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0)
    {
        if (t > 0)
        {
            Engine.timers.Add((obj, Engine.clock + t));
        }
        else
        {
            Engine.Remove(obj);
        }
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    internal Component[] components = [];
    internal bool destroyed;

    public GameObject()
    {
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public Transform transform => (Transform)components[0];

    internal bool live => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.live);

    /// <summary>
    /// No OnEnable or OnDisable is sent here, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components = components.Append(component).ToArray();
        return component;
    }

    /// <summary>
    /// A tag that no live object carries gives null, even one never defined, where Unity throws for
    /// an undefined tag.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.live && o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation;

    float angle
    {
        get => localRotation.angle + (parent?.angle ?? 0);
        set => localRotation.angle = value - (parent?.angle ?? 0);
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : (Vector2)parent.position + Turn(localPosition, parent.angle);
        set => localPosition = parent == null ? value : (Vector3)Turn(value - parent.position, -parent.angle);
    }

    public Quaternion rotation
    {
        get => Quaternion.Euler(0, 0, angle);
        set => angle = value.angle;
    }

    public Vector3 up => Turn(new Vector2(0, 1), angle);

    public Vector3 right
    {
        get => Turn(new Vector2(1, 0), angle);
        set => angle = Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg;
    }

    static Vector2 Turn(Vector2 v, float degrees)
    {
        double r = degrees / Mathf.Rad2Deg, cos = Math.Cos(r), sin = Math.Sin(r);
        return new Vector2((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos));
    }
}

public class Rigidbody2D : Component
{
    public Vector2 linearVelocity;

    public float rotation
    {
        set => transform.rotation = Quaternion.Euler(0, 0, value);
    }

    /// <summary>
    /// Moves the body at once, whereas Unity applies MovePosition during the next physics step.
    /// </summary>
    public void MovePosition(Vector2 position) => transform.position = position;
}

public class Collider2D : Component
{
    public float radius = 0.5f;
    public bool isTrigger;
}

public class Collision2D
{
    public GameObject gameObject;
}

public static class Engine
{
    public static readonly List<GameObject> objects = [];
    internal static readonly List<(GameObject obj, float due)> timers = [];
    internal static float clock;
    public const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static HashSet<(Collider2D, Collider2D)> contacts = [];

    public static void Frame(float dt)
    {
        Time.deltaTime = dt * Time.timeScale;
        GameObject[] scene = objects.ToArray();
        Call(scene, "Start", false);
        // FixedUpdate runs exactly once per frame with the frame's deltaTime, whereas Unity runs
        // it zero or more times per frame at a fixed step.
        Call(scene, "FixedUpdate", true);
        foreach (Rigidbody2D body in Live<Rigidbody2D>(scene))
        {
            body.transform.position = (Vector2)body.transform.position + body.linearVelocity * Time.deltaTime;
        }
        Collider2D[] colliders = Live<Collider2D>(scene).ToArray();
        HashSet<(Collider2D, Collider2D)> touching = [];
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Vector3 d = a.transform.position - b.transform.position;
                float reach = a.radius + b.radius;
                if (a.gameObject.live && b.gameObject.live && d.x * d.x + d.y * d.y < reach * reach && touching.Add((a, b)) && !contacts.Contains((a, b)))
                {
                    bool trigger = a.isTrigger || b.isTrigger;
                    Meet(a, b, trigger);
                    Meet(b, a, trigger);
                }
            }
        }
        contacts = touching;
        Call(scene, "Update", true);
        clock += Time.deltaTime;
        foreach (var timer in timers.Where(t => t.due <= clock).ToList())
        {
            timers.Remove(timer);
            Remove(timer.obj);
        }
    }

    static IEnumerable<T> Live<T>(GameObject[] scene) => scene.Where(o => o.live).Select(o => o.GetComponent<T>()).Where(c => c != null);

    static void Meet(Collider2D self, Collider2D other, bool trigger)
    {
        foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>())
        {
            Send(m, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
        }
    }

    static void Call(GameObject[] scene, string message, bool started)
    {
        foreach (MonoBehaviour m in scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.gameObject.live && m.started == started))
        {
            m.started = true;
            Send(m, message);
        }
    }

    static void Send(MonoBehaviour m, string message, params object[] args) => m.GetType().GetMethod(message, Members)?.Invoke(m, args);

    internal static IEnumerable<GameObject> Tree(GameObject root) => objects.Where(o => o.transform.parent == root.transform).ToList().SelectMany(Tree).Prepend(root);

    internal static void Remove(GameObject obj)
    {
        foreach (GameObject o in Tree(obj).ToList())
        {
            o.destroyed = true;
            objects.Remove(o);
        }
    }
}
