// Stand-in for the Unity engine: the objects, components and messages that src/ uses, and the
// engine's loop that runs one frame of the open scene at a time. Written from src/'s calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Ignored in this stub; Unity adds the required component whenever a component carrying this
    /// attribute is added.
    /// </summary>
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class GameObject
    {
        public static List<GameObject> scene = new();
        internal List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject()
        {
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        internal bool live => activeSelf && scene.Contains(this);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            component.Send("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value) => activeSelf = value;

        internal void Send(string message, object argument = null)
        {
            foreach (Component component in components.ToList())
            {
                component.Send(message, argument);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Calls the message method, private or inherited, on a live object.
        internal void Send(string message, object argument = null)
        {
            for (Type type = GetType(); type != null && gameObject.live; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
                    return;
                }
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Translate(Vector3 translation) => position += translation;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed at 0.02 s in this stub, with FixedUpdate run exactly once a frame; in Unity
        /// deltaTime varies by frame and FixedUpdate keeps its own fixed step.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float smoothDeltaTime => deltaTime;
    }

    public enum KeyCode
    {
        Space,
        LeftArrow,
        RightArrow
    }

    // Engine.Frame says which keys are held; Jump is Space.
    public static class Input
    {
        static HashSet<KeyCode> held = new(), before = new();

        internal static void Hold(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        /// <summary>
        /// The button name is ignored and Space is always read, unlike Unity, which looks the name
        /// up in its input settings.
        /// </summary>
        public static bool GetButtonUp(string button) => before.Contains(KeyCode.Space) && !held.Contains(KeyCode.Space);

        /// <summary>
        /// The axis name is ignored and the value jumps straight to -1, 0 or 1, without the
        /// smoothing of Unity's default keyboard axes.
        /// </summary>
        public static float GetAxis(string axis) =>
            (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0);
    }

    public static class Engine
    {
        internal static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        public static void Frame(params KeyCode[] keys)
        {
            Input.Hold(keys);
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in GameObject.scene.Where(g => g.live)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            SendAll("FixedUpdate");
            Physics2D.Step();
            SendAll("Update");
            foreach (var entry in routines.ToList().Where(r => r.wake <= Time.time && r.owner.gameObject.live))
            {
                routines.Remove(entry);
                Resume(entry.owner, entry.routine);
            }
            SendAll("LateUpdate");
        }

        static void SendAll(string message)
        {
            foreach (GameObject gameObject in GameObject.scene.ToList())
            {
                gameObject.Send(message);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The program that builds each scene loaded.
        public static Action<string> build;

        /// <summary>
        /// This stub rebuilds at once, inside the caller; Unity's LoadScene completes in a later
        /// frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            GameObject.scene.Clear();
            Engine.routines.Clear();
            build?.Invoke(sceneName);
        }
    }
}
