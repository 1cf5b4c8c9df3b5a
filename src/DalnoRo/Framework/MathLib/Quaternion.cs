using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
    /// <summary>
    /// A rotation: X, Y and Z are the axis scaled by sin(angle/2), W is cos(angle/2).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16, Pack = 1)]
    [Serializable]
    public struct Quaternion
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Quaternion(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }
}
