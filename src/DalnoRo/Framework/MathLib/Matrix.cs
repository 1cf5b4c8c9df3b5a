using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
    /// <summary>
    /// A 4x4 matrix for row vectors, v' = v·M, so the translation sits in the fourth row.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64, Pack = 1)]
    [Serializable]
    public struct Matrix
    {
        public float M11;
        public float M12;
        public float M13;
        public float M14;
        public float M21;
        public float M22;
        public float M23;
        public float M24;
        public float M31;
        public float M32;
        public float M33;
        public float M34;
        public float M41;
        public float M42;
        public float M43;
        public float M44;

        /// <summary>
        /// The rotation of a unit quaternion. Example: a 90 degree turn about Z takes (1,0,0) to
        /// (0,1,0).
        /// </summary>
        public static Matrix RotationQuaternion(Quaternion rotation)
        {
            float xx = rotation.X * rotation.X;
            float yy = rotation.Y * rotation.Y;
            float zz = rotation.Z * rotation.Z;
            float xy = rotation.X * rotation.Y;
            float xz = rotation.X * rotation.Z;
            float yz = rotation.Y * rotation.Z;
            float xw = rotation.X * rotation.W;
            float yw = rotation.Y * rotation.W;
            float zw = rotation.Z * rotation.W;
            Matrix result = new Matrix();
            result.M11 = 1f - 2f * (yy + zz);
            result.M12 = 2f * (xy + zw);
            result.M13 = 2f * (xz - yw);
            result.M21 = 2f * (xy - zw);
            result.M22 = 1f - 2f * (xx + zz);
            result.M23 = 2f * (yz + xw);
            result.M31 = 2f * (xz + yw);
            result.M32 = 2f * (yz - xw);
            result.M33 = 1f - 2f * (xx + yy);
            result.M44 = 1f;
            return result;
        }
    }
}
