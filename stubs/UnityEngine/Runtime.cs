// Stands in for the Unity engine: time, joysticks, logging, screen, scenes, sound (none is made),
// animation, UI images, colliders and navigation, each plain.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string[] joysticks = new string[0];

        /// <summary>
        /// An axis that was never set gives 0 here, where Unity throws an ArgumentException for a
        /// name not set up in its input manager.
        /// </summary>
        public static float GetAxis(string axisName) => axisName != null && axes.TryGetValue(axisName, out float v) ? v : 0;
        public static string[] GetJoystickNames() => joysticks;

        // The joysticks' side, for the host program and the tests.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetJoystickNames(params string[] names) => joysticks = names;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting; in a built player Unity also closes the application, so the host
        /// loop watches this event to stop.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera"));
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        float m_Volume = 1;
        float startTime;
        bool playing;
        public AudioClip clip;
        public bool loop;

        public float volume { get => m_Volume; set => m_Volume = Math.Clamp(value, 0, 1); }
        public bool isPlaying => playing && (loop || Time.time - startTime < clip?.length);

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    public sealed class Sprite : Object { }

    public class Rigidbody : Component { }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // An axis-aligned box centred on its transform.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 d = transform.position - other.transform.position, s = (size + other.size) / 2;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }

    public class Collision { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        internal static void Loaded(int buildIndex)
        {
            active = new Scene { buildIndex = buildIndex };
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        /// <summary>
        /// Only stores the target; the agent never moves, where Unity plans a path and moves the
        /// agent along it.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public Vector3 size = Vector3.one;
        public bool carving;
    }
}
