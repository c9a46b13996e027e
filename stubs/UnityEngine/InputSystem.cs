// Stand-in for the Unity engine: the input system's keyboard, following the keys the host presses.
// Not Unity's code.
namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();

        public KeyControl eKey { get; } = new KeyControl(KeyCode.E);
    }

    public class KeyControl
    {
        readonly KeyCode key;

        internal KeyControl(KeyCode key)
        {
            this.key = key;
        }

        public bool wasPressedThisFrame => Input.GetKeyDown(key);
    }
}
