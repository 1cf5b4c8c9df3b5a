using System;
using DalnoRo.Framework;
using DalnoRo.Framework.Graphics;
using DalnoRo.Framework.Input;
using DalnoRo.Framework.Input.DirectInput;
using DalnoRo.Framework.Licensing;
using DalnoRo.Framework.MathLib;
using DalnoRo.Framework.Utils;

namespace DalnoRo.Framework.Example
{
    /// <summary>
    /// One frame of what a game asks of the library, each result printed.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            SRenderVertex v0 = new SRenderVertex(new Vector3(0, 0, 0), Vector3.Zero, new Vector2(0, 0));
            SRenderVertex v1 = new SRenderVertex(new Vector3(2, 0, 0), Vector3.Zero, new Vector2(1, 0));
            SRenderVertex v2 = new SRenderVertex(new Vector3(0, 2, 0), Vector3.Zero, new Vector2(0, 1));
            STriangle triangle = new STriangle(v0, v1, v2);
            Console.WriteLine("Triangle normal: " + triangle.ComputeNormal());

            Vector3 point, tangent;
            Bezier3.Evaluate(out point, out tangent, Vector3.Zero, new Vector3(1, 2, 0), new Vector3(3, 2, 0), new Vector3(4, 0, 0), 0.5f);
            Console.WriteLine("Bezier at t = 0.5: " + point + ", tangent " + tangent);

            BoundingBox box = new BoundingBox(new Vector3(2, 2, 2), new Vector3(4, 4, 4));
            float entry, exit;
            bool hit = Ray.Intersects(new Ray(Vector3.Zero, new Vector3(1, 1, 1)), box, out entry, out exit);
            Console.WriteLine("Ray against box: hit " + hit + ", from " + entry + " to " + exit);

            using (FixedArray<SVertex> vertices = new FixedArray<SVertex>(3))
            {
                vertices[0] = triangle.Vertex0;
                vertices[1] = triangle.Vertex1;
                vertices[2] = triangle.Vertex2;
                Console.WriteLine("FixedArray of " + vertices.Length + " vertices (" + vertices.TotalSizeInBytes + " bytes), vertex 2 at " + vertices.ToArray()[2].Position);
            }

            using (CKeyboardDevice keyboard = new CKeyboardDevice())
            using (CMouseDevice mouse = new CMouseDevice())
            {
                keyboard.init(IntPtr.Zero);
                mouse.init(IntPtr.Zero);
                // The user's part, played through the DirectInput stand-in: W and Space pressed,
                // the mouse moved and its left button clicked.
                CDirectInput.PressKey(0x11);
                CDirectInput.PressKey(0x39);
                CDirectInput.MoveMouse(12, -5, 0);
                CDirectInput.PressMouseButton(0);
                keyboard.update();
                mouse.update();
                CKeyboardState keys = keyboard.getState();
                CMouseState pointer = mouse.getState();
                Console.WriteLine("Keyboard: W pressed " + keys.isPressed(EKey.W) + ", Space pressed " + keys.isPressed(EKey.Space) + ", last key down " + keys.getLastKeyDown());
                Console.WriteLine("Mouse: position " + pointer.getPosition() + ", left button hit " + pointer.wasHit(EMouseButton.Left));
            }

            using (CpuTopology topology = new CpuTopology())
            {
                Console.WriteLine("CPU cores: " + topology.NumberOfSystemCores());
            }
            ThreadAffinityManager.Instance.Initialize();

            try
            {
                FlexNetPublisher.Instance.VerifyFeature();
                Console.WriteLine("Licence: granted");
            }
            catch (ManagedException e)
            {
                Console.WriteLine("Licence: refused: " + e.Message);
            }

            Library.Shutdown();
            Console.WriteLine("Library shut down.");
        }
    }
}
