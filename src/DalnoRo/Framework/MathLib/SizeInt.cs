using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SizeInt
    {
        public int Width;
        public int Height;

        public SizeInt(int p_Width, int p_Height)
        {
            Width = p_Width;
            Height = p_Height;
        }
    }
}
