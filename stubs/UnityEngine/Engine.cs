// Stand-in for the Unity engine: rendering state, animation triggers, input, time, saved settings,
// the cursor and the application, as the scripts in src/ call them. Not Unity's code; nothing is
// drawn or stored on disk.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };

        public Material material
        {
            get { return materials[0]; }
            set { materials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>
    /// Keeps every trigger it is given, for the host to read.
    /// </summary>
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public enum KeyCode
    {
        Space,
        LeftControl,
        Mouse0,
        Escape,
        E
    }

    /// <summary>
    /// What the host pressed for this frame; the flags clear after it, the axes stay as set.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttonsDown = new HashSet<int>();
        internal static readonly HashSet<int> buttonsUp = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition => new Vector3();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

        public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key) => values.TryGetValue(key, out float value) ? value : 0;

        public static void Save()
        {
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }

        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.QuitRequested = true;
        }
    }
}
