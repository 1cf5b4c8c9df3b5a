using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
    /// <summary>
    /// Pack = 1 with Size = 12 stores three consecutive floats, so a vertex finds X, Y and Z at
    /// bytes 0, 4 and 8 of its Position.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12, Pack = 1)]
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        private static Vector3 kZero;

        public float X;
        public float Y;
        public float Z;

        public static Vector3 Zero
        {
            get
            {
                return Vector3.kZero;
            }
        }

        public static Vector3 operator -(Vector3 left, Vector3 right)
        {
            Vector3 result;
            result.X = left.X - right.X;
            result.Y = left.Y - right.Y;
            result.Z = left.Z - right.Z;
            return result;
        }
        public static Vector3 operator -(Vector3 value)
        {
            Vector3 result;
            result.X = -value.X;
            result.Y = -value.Y;
            result.Z = -value.Z;
            return result;
        }
        public static bool operator !=(Vector3 left, Vector3 right)
        {
            return !(left == right);
        }

        public static Vector3 operator *(Vector3 vector, float scale)
        {
            Vector3 result;
            result.X = vector.X * scale;
            result.Y = vector.Y * scale;
            result.Z = vector.Z * scale;
            return result;
        }
        public static Vector3 operator *(float scale, Vector3 vector)
        {
            return vector * scale;
        }

        public static Vector3 operator /(Vector3 vector, float scale)
        {
            // As in Vector3d, a scale of zero gives infinite or NaN components.
            return vector * (1f / scale);
        }

        public static Vector3 operator +(Vector3 left, Vector3 right)
        {
            Vector3 result;
            result.X = left.X + right.X;
            result.Y = left.Y + right.Y;
            result.Z = left.Z + right.Z;
            return result;
        }
        public static bool operator ==(Vector3 left, Vector3 right)
        {
            return (left.X == right.X && left.Y == right.Y && left.Z == right.Z);
        }

        public static Vector3 Cross(Vector3 left, Vector3 right)
        {
            Vector3 temp;
            temp.X = (left.Y * right.Z) - (left.Z * right.Y);
            temp.Y = (left.Z * right.X) - (left.X * right.Z);
            temp.Z = (left.X * right.Y) - (left.Y * right.X);
            return temp;
        }

        public static float Dot(Vector3 left, Vector3 right)
        {
            return (left.X * right.X) + (left.Y * right.Y) + (left.Z * right.Z);
        }

        public float LengthSquared()
        {
            return (X * X) + (Y * Y) + (Z * Z);
        }

        public void Normalize()
        {
            // A zero-length vector keeps a scale of 0 and so stays the zero vector, as in
            // Vector3d.Normalize.
            float val = (float)System.Math.Sqrt((double)this.LengthSquared());
            if (val > 0)
            {
                val = 1 / val;
            }
            this = this * val;
        }

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public bool Equals(Vector3 other)
        {
            return this == other;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }
        public override string ToString()
        {
            return "X:" + this.X.ToString() +
                    " Y:" + this.Y.ToString() +
                    " Z:" + this.Z.ToString();
        }

        static Vector3()
        {
            Vector3.kZero = new Vector3(0, 0, 0);
        }
    }
}
