// Stand-in for the Unity engine: only what src/ and example/ call. Nothing is drawn.
global using Quaternion = System.Numerics.Quaternion;
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
public class Object
{
    public virtual string name { get; set; }
    /// <summary>
    /// Removes only a component, and at once, unlike Unity, which also destroys a GameObject passed
    /// in and does so after the current frame's updates.
    /// </summary>
    public static void Destroy(Object obj) { if (obj is Component c) c.gameObject.components.Remove(c); }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag;
    public Transform transform { get; }

    public GameObject(string name = "")
    {
        this.name = name;
        transform = AddComponent<Transform>();
        SceneManager.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.Identity;
    public Transform GetChild(int index) => SceneManager.objects.Select(o => o.transform).Where(t => t.parent == this).ElementAt(index);
    public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
    public Vector3 position => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
    public Vector3 forward => rotation * Vector3.UnitZ;
    public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);
    public void Translate(float x, float y, float z) => localPosition += localRotation * new Vector3(x, y, z);
}

public class Behaviour : Component { public bool enabled = true; }
public class MonoBehaviour : Behaviour { internal bool started; }
public class Collider : Component { }
public class Renderer : Component { public Material material; }
public class Material : Object { }
public class Canvas : Behaviour { }
public struct RaycastHit { public Collider collider; }
public struct Color { public static Color magenta; }
public enum CursorLockMode { None, Locked }
public static class Cursor { public static CursorLockMode lockState; }
public static class Time { public static float deltaTime; }

/// <summary>
/// Moves with no collision, unlike Unity's CharacterController.
/// </summary>
public class CharacterController : Component { public void Move(Vector3 motion) => transform.localPosition += motion; }

// Euler turns about z, then x, then y, in degrees.
public static class QuaternionExtensions
{
    extension(Quaternion)
    {
        public static Quaternion Euler(float x, float y, float z) =>
            Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);

        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.Transform(point, rotation);
    }
}

public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }

// Set by the host before each frame; what was pressed lasts that frame.
public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<string> held = new(), pressed = new();
    /// <summary>
    /// Returns the value the host set, with none of the smoothing Unity applies to keyboard axes.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKey(string name) => held.Contains(name);
    public static bool GetKeyDown(string name) => pressed.Contains(name);
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
}

// A collider is a sphere of radius 0.5; a ray that starts inside one misses it.
public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        direction = Vector3.Normalize(direction);
        foreach (var collider in SceneManager.objects.SelectMany(o => o.components.OfType<Collider>()))
        {
            var offset = origin - collider.transform.position;
            float along = Vector3.Dot(offset, direction), outside = offset.LengthSquared() - 0.25f;
            float distance = -along - MathF.Sqrt(along * along - outside);
            if (outside > 0 && distance >= 0 && distance <= maxDistance)
                (maxDistance, hitInfo.collider) = (distance, collider);
        }
        return hitInfo.collider != null;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
    /// <summary>
    /// Empty body, whereas Unity draws the ray in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Engine
{
    public static void RunFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        var scene = SceneManager.objects;
        foreach (var behaviour in scene.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
        {
            if (scene != SceneManager.objects) break;
            if (!behaviour.enabled) continue;
            // Start runs just before this behaviour's first Update, whereas Unity runs the Start
            // of every new script before any Update in that frame.
            if (!behaviour.started) Call(behaviour, "Start");
            behaviour.started = true;
            Call(behaviour, "Update");
        }
        Input.pressed.Clear();
    }

    static void Call(MonoBehaviour behaviour, string method) =>
        behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null);
}
}

namespace UnityEngine.UI
{
public class InputField : Component
{
    public string text;
    public bool isFocused { get; private set; }
    public void Select() => isFocused = true;
}

public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
public struct Scene { public string name; }

// The host registers the code that builds each scene.
public static class SceneManager
{
    internal static List<GameObject> objects = new();
    static readonly Dictionary<string, Action> builds = new();
    static Scene active;
    public static void Register(string name, Action build) => builds[name] = build;
    public static Scene GetActiveScene() => active;

    /// <summary>
    /// The scene is rebuilt at once, whereas Unity loads it in the next frame, and RunFrame stops
    /// its loop when the object list is replaced.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        objects = new();
        active.name = sceneName;
        builds[sceneName]();
    }
}
}
