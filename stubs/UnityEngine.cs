// Stand-in for the Unity engine, its UI and TextMeshPro: a scene, its frames and gravity; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Removal is immediate here; Unity destroys the object at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) GameObject.Scene.Remove(gameObject);
            if (obj is Component component) component.gameObject.Components.Remove(component);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => original.Copy(null, position);
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> Scene = new();
        public readonly List<Component> Components = new();
        public readonly List<GameObject> Children = new();
        public readonly Transform transform = new();
        public bool activeSelf = true;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            (parent?.Children ?? Scene).Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new() { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => Active().OfType<T>().FirstOrDefault();

        private IEnumerable<Component> Active() =>
            activeSelf ? Components.Concat(Children.SelectMany(child => child.Active())) : [];

        // As a prefab is copied: new components of the same types, their public fields copied.
        internal GameObject Copy(GameObject parent, Vector3 position)
        {
            GameObject copy = new(name, parent) { activeSelf = activeSelf };
            copy.transform.position = position;
            foreach (Component component in Components)
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                Array.ForEach(component.GetType().GetFields(), field => field.SetValue(made, field.GetValue(component)));
                made.gameObject = copy;
                copy.Components.Add(made);
            }
            Children.ForEach(child => child.Copy(copy, child.transform.position));
            return copy;
        }

        // Awake, Start and Update, each over all active objects before the next; then physics.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            for (int phase = 0; phase < 3; phase++)
            {
                foreach (Component component in Scene.SelectMany(o => o.Active()).Where(c => c.phase == phase).ToList())
                {
                    component.phase = Math.Min(phase + 1, 2);
                    // Only non-public methods are looked up, so a public Update is never called
                    // here; Unity calls these messages whatever their access.
                    component.GetType().GetMethod(new[] { "Awake", "Start", "Update" }[phase], BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
                }
            }
            foreach (Rigidbody body in Scene.SelectMany(o => o.Active()).OfType<Rigidbody>().ToList()) body.Fall(deltaTime);
        }
    }

    public class Component : Object
    {
        internal int phase;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform { public Vector3 position; }

    public class MonoBehaviour : Component { public static void print(object message) => Debug.Log(message); }

    public class ScriptableObject : Object { }
    public class Texture2D : Object { }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Time { public static float deltaTime; }

    public enum KeyCode { Space }

    public static class Input
    {
        public static float Horizontal, Vertical;
        public static bool Space;
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? Horizontal : Vertical;
        public static bool GetKeyDown(KeyCode key) => Space;
    }

    public enum ForceMode { Impulse }

    // Mass 1, 2 units tall: at rest on the ground, its position is at y = 1.
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

        internal void Fall(float deltaTime)
        {
            velocity.y -= 9.81f * deltaTime;
            transform.position += velocity * deltaTime;
            if (transform.position.y > 1) return;
            transform.position.y = 1;
            velocity.y = 0;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Only the ground at y = 0 counts here, where Unity tests colliders: from y = 1 straight
        /// down with maxDistance 1.1, 1 ≤ 1.1 gives a hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            direction.y < 0 && origin.y <= maxDistance * -direction.y;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static readonly Vector3 zero = new(), up = new(0, 1, 0), down = new(0, -1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion { public static Quaternion identity => default; }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            private Action _listeners;
            public void AddListener(Action call) => _listeners += call;
            public void Invoke() => _listeners?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text = ""; }

    public class TMP_InputField : UnityEngine.Component { public string text = ""; }
}
