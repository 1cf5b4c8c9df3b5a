using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PointInt
    {
        public int X;
        public int Y;

        public PointInt(int p_X, int p_Y)
        {
            X = p_X;
            Y = p_Y;
        }
    }
}
