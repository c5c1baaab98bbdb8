// Stand-in for the Xbox 360 controller, which these machines don't have: when GamePad.GetState
// reports none connected, the start builds the controller's state from the keyboard instead.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PlatformerGSM
{
    static class Xbox360Controller
    {
        // Each key, and the button that it presses. The arrows are the D-pad (and the left stick, below).
        private static readonly Keys[] keys =
        {
            Keys.A, Keys.B, Keys.X, Keys.Y, Keys.E, Keys.Enter, Keys.Escape,
            Keys.Left, Keys.Right, Keys.Up, Keys.Down
        };
        private static readonly Buttons[] buttons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.RightShoulder, Buttons.RightTrigger, Buttons.Back,
            Buttons.DPadLeft, Buttons.DPadRight, Buttons.DPadUp, Buttons.DPadDown
        };

        public static GamePadState GetState(KeyboardState keyboardState)
        {
            List<Buttons> pressed = new List<Buttons>();
            for (int i = 0; i < keys.Length; i++)
            {
                if (keyboardState.IsKeyDown(keys[i]))
                    pressed.Add(buttons[i]);
            }

            Vector2 leftStick = new Vector2(
                (keyboardState.IsKeyDown(Keys.Right) ? 1 : 0) - (keyboardState.IsKeyDown(Keys.Left) ? 1 : 0),
                (keyboardState.IsKeyDown(Keys.Up) ? 1 : 0) - (keyboardState.IsKeyDown(Keys.Down) ? 1 : 0));
            float rightTrigger = keyboardState.IsKeyDown(Keys.Enter) ? 1.0f : 0.0f;

            return new GamePadState(leftStick, Vector2.Zero, 0.0f, rightTrigger, pressed.ToArray());
        }
    }
}
