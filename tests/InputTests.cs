/*
 * Drives the keyboard and mouse devices with input queued through static CDirectInput calls, then
 * checks what each device's update() passes on to its state object and that object's events. Each
 * test inits a device, hooks counters onto the state's events, queues key, button, motion or wheel
 * input, calls update() and asserts on the state and the counts. The last test checks that
 * update() before init() or after cleanup() leaves the state at its defaults.
 */
using System;
using DalnoRo.Framework.Input;
using DalnoRo.Framework.Input.DirectInput;
using DalnoRo.Framework.MathLib;
using Xunit;

// The DirectInput stand-in plays one keyboard and one mouse for the whole process, and the
// affinity tests change the process itself, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalnoRo.Framework.Tests
{
    public class InputTests
    {
        // DirectInput scan codes.
        private const int kScanCodeA = 0x1E;
        /// <summary>
        /// The device maps these two codes to EKey.A and EKey.Up, which the keyboard assertions
        /// depend on.
        /// </summary>
        private const int kScanCodeUp = 0xC8;

        [Fact]
        public void Keyboard_KeysReachStateAndRaiseEvents()
        {
            using (CKeyboardDevice keyboard = new CKeyboardDevice())
            {
                // A zero handle is passed to init(), and these tests show that this is enough for
                // update() to read queued input.
                keyboard.init(IntPtr.Zero);
                CKeyboardState state = keyboard.getState();
                int downs = 0, ups = 0;
                state.keyDown += delegate { downs++; };
                state.keyUp += delegate { ups++; };

                CDirectInput.PressKey(kScanCodeA);
                CDirectInput.PressKey(kScanCodeUp);
                CDirectInput.ReleaseKey(kScanCodeA);
                // All three queued events arrive in this one update: A goes down and then up,
                // while Up stays down, so only Up ends pressed, the last key down is Up, the last
                // key up is A, and the counters read two downs and one up.
                keyboard.update();

                Assert.False(state.isPressed(EKey.A));
                Assert.True(state.isPressed(EKey.Up));
                Assert.Equal(EKey.Up, state.getLastKeyDown());
                Assert.Equal(EKey.A, state.getLastKeyUp());
                Assert.Equal(2, downs);
                Assert.Equal(1, ups);

                // Each event is handed on once.
                keyboard.update();
                Assert.Equal(2, downs);
            }
        }

        [Fact]
        public void Mouse_MotionWheelAndClickReachState()
        {
            using (CMouseDevice mouse = new CMouseDevice())
            {
                mouse.init(IntPtr.Zero);
                CMouseState state = mouse.getState();
                int moves = 0, downs = 0, ups = 0;
                state.mouseMoved += delegate { moves++; };
                state.mouseButtonDown += delegate { downs++; };
                state.mouseButtonUp += delegate { ups++; };

                // The two moves add up to (3+2, 4-1) = (5, 3) and the wheel to 0+120 = 120. The
                // state starts at zero, so after this first update the position equals the
                // velocity.
                CDirectInput.MoveMouse(3, 4, 0);
                CDirectInput.MoveMouse(2, -1, 120);
                CDirectInput.PressMouseButton(0);
                mouse.update();
                Assert.Equal(new Vector2(5, 3), state.getPosition());
                Assert.Equal(new Vector2(5, 3), state.getVelocity());
                Assert.Equal(120, state.getWheelPosition());
                Assert.Equal(120, state.getWheelVelocity());
                Assert.True(state.wasHit(EMouseButton.Left));
                Assert.Equal(EMouseButton.Left, state.getButtonStates());
                Assert.Equal(EMouseButton.Left, state.getLastButtonStates());

                // This update has no new input, so velocity drops to zero while position holds,
                // and wasHit turns false even though the button is still held: wasHit marks only
                // the update in which the press arrived.
                mouse.update();
                Assert.False(state.wasHit(EMouseButton.Left));
                Assert.True(state.isPressed(EMouseButton.Left));
                Assert.Equal(Vector2.Zero, state.getVelocity());
                Assert.Equal(new Vector2(5, 3), state.getPosition());

                CDirectInput.ReleaseMouseButton(0);
                mouse.update();
                Assert.True(state.wasReleased(EMouseButton.Left));
                Assert.Equal(EMouseButton.None, state.getButtonStates());
                // Only the first of the three updates carried motion, so mouseMoved fired once
                // even though two moves were queued before it.
                Assert.Equal(1, moves);
                Assert.Equal(1, downs);
                Assert.Equal(1, ups);
            }
        }

        [Fact]
        public void Devices_UpdateBeforeInitOrAfterCleanup_LeavesStateAsItWas()
        {
            // This keyboard never gets init(), so update() leaves the last key down at EKey.None.
            CKeyboardDevice keyboard = new CKeyboardDevice();
            keyboard.update();
            Assert.Equal(EKey.None, keyboard.getState().getLastKeyDown());

            CMouseDevice mouse = new CMouseDevice();
            mouse.init(IntPtr.Zero);
            // After cleanup() the motion queued below is not applied, so the position stays at
            // zero.
            mouse.cleanup();
            CDirectInput.MoveMouse(3, 4, 0);
            mouse.update();
            Assert.Equal(Vector2.Zero, mouse.getState().getPosition());
        }
    }
}
