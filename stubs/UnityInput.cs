// Stand-in for Unity's input system: keyboard keys and input actions whose state the host presses and releases.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputControl
    {
        private bool pressed;

        public bool IsPressed() => pressed;

        public void Press() => pressed = true;

        public void Release() => pressed = false;
    }

    /// <summary>Pressed and released by the host, as a control is.</summary>
    public class InputAction : InputControl
    {
    }

    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();

        private readonly Dictionary<string, InputControl> keys =
            "abcdefghijklmnopqrstuvwxyz0123456789".ToDictionary(key => key.ToString(), key => new InputControl());

        /// <summary>The key at the control path; an unknown path throws.</summary>
        public InputControl this[string path] => keys[path];
    }

    /// <summary>Holds an action for every name asked for.</summary>
    public class InputActionAsset
    {
        private readonly Dictionary<string, InputAction> actions = new Dictionary<string, InputAction>();

        public InputAction FindAction(string actionNameOrId) =>
            actions.TryGetValue(actionNameOrId, out var action) ? action : actions[actionNameOrId] = new InputAction();
    }

    public class PlayerInput
    {
        public InputActionAsset actions { get; } = new InputActionAsset();
    }
}
