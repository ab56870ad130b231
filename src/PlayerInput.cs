/*
 * The player's input actions, as Unity generates them from the project's input actions: on foot,
 * WASD moves, the mouse looks, Space jumps, C crouches and the mouse wheel scrolls the inventory.
 */
using UnityEngine.InputSystem;

public class PlayerInput
{
    private readonly OnFootActions m_OnFoot = new OnFootActions();

    public OnFootActions OnFoot => m_OnFoot;

    public class OnFootActions
    {
        public InputAction Movement { get; } = new InputAction("Movement");
        public InputAction Look { get; } = new InputAction("Look", binding: "<Mouse>/delta");
        public InputAction Jump { get; } = new InputAction("Jump", binding: "<Keyboard>/space");
        public InputAction Crouch { get; } = new InputAction("Crouch", binding: "<Keyboard>/c");
        public InputAction ScrollUp { get; } = new InputAction("ScrollUp", binding: "<Mouse>/scroll/up");
        public InputAction ScrollDown { get; } = new InputAction("ScrollDown", binding: "<Mouse>/scroll/down");

        public OnFootActions()
        {
            Movement.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
        }

        private InputAction[] Actions => new[] { Movement, Look, Jump, Crouch, ScrollUp, ScrollDown };

        public void Enable()
        {
            foreach (InputAction action in Actions)
                action.Enable();
        }

        public void Disable()
        {
            foreach (InputAction action in Actions)
                action.Disable();
        }
    }
}
