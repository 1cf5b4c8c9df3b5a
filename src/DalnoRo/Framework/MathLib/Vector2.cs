/*
 * Implements a two-component single-precision vector with a fixed 8-byte sequential layout.
 * Arithmetic is offered both as operators that return new values and as static methods that write
 * into a ref result. The shared constants are built once in the static constructor and handed out
 * by value through the Zero, One and unit properties. Equality is an exact float comparison, and
 * CheckIntegrity flags NaN or infinite components, such as those produced by division by zero.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
    [StructLayout(LayoutKind.Sequential, Size = 8, Pack = 1)]
    [Serializable]
    public partial struct Vector2 : IEquatable<Vector2>
    {
        public float X;
        public float Y;

        /// <summary>
        /// These are filled once by the static constructor; the properties return copies, so
        /// callers cannot alter the shared values.
        /// </summary>
        private static Vector2 kUnitX;
        private static Vector2 kUnitY;
        private static Vector2 kZero;
        private static Vector2 kOne;

        public static unsafe int SizeInBytes
        {
            get
            {
                // sizeof on this unmanaged struct gives 8 bytes: the two float fields with no
                // padding.
                return sizeof(Vector2);
            }
        }

        public static Vector2 UnitX
        {
            get
            {
                return Vector2.kUnitX;
            }
        }
        public static Vector2 UnitY
        {
            get
            {
                return Vector2.kUnitY;
            }
        }
        public static Vector2 Zero
        {
            get
            {
                return Vector2.kZero;
            }
        }
        public static Vector2 One
        {
            get
            {
                return Vector2.kOne;
            }
        }

        public Vector2(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }
        /// <summary>
        /// Puts the same value in both components; for example, new Vector2(2f) is (2, 2).
        /// </summary>
        public Vector2(float value)
        {
            this.X = value;
            this.Y = value;
        }

        public static Vector2 operator -(Vector2 left, Vector2 right)
        {
            return new Vector2(left.X - right.X, left.Y - right.Y);
        }
        public static Vector2 operator -(Vector2 value)
        {
            return new Vector2(-value.X, -value.Y);
        }
        public static bool operator !=(Vector2 left, Vector2 right)
        {
            return !(left == right);
        }
        public static Vector2 operator *(Vector2 vector, float scale)
        {
            return new Vector2(vector.X * scale, vector.Y * scale);
        }
        public static Vector2 operator *(float scale, Vector2 vector)
        {
            return new Vector2(vector.X * scale, vector.Y * scale);
        }
        public static Vector2 operator /(Vector2 vector, float scale)
        {
            // Divides by multiplying with the reciprocal; for example, (2, 4) / 0.5 computes num =
            // 2 and gives (4, 8). A scale of zero makes num infinite, which gives infinite
            // components, or NaN for a component that is zero.
            float num = 1f / scale;
            return new Vector2(vector.X * num, vector.Y * num);
        }
        public static Vector2 operator +(Vector2 left, Vector2 right)
        {
            return new Vector2(left.X + right.X, left.Y + right.Y);
        }
        public static bool operator ==(Vector2 left, Vector2 right)
        {
            // Uses exact IEEE comparison: a NaN component makes a vector unequal to itself, and 0
            // and -0 compare equal.
            return ((left.X == right.X) && (left.Y == right.Y));
        }

        public static bool Equals(ref Vector2 value1, ref Vector2 value2)
        {
            return ((value1.X == value2.X) && (value1.Y == value2.Y));
        }
        public bool Equals(Vector2 other)
        {
            return ((this.X == other.X) && (this.Y == other.Y));
        }

        /// <summary>
        /// The ref overloads write each component of result only from the matching input
        /// components, so result may be the same variable as one of the inputs.
        /// </summary>
        public static void Add(ref Vector2 left, ref Vector2 right, ref Vector2 result)
        {
            result.X = left.X + right.X;
            result.Y = left.Y + right.Y;
        }
        public static Vector2 Add(Vector2 left, Vector2 right)
        {
            return new Vector2(left.X + right.X, left.Y + right.Y);
        }

        public static void Divide(ref Vector2 vector, float scale, ref Vector2 result)
        {
            float num = 1f / scale;
            result.X = vector.X * num;
            result.Y = vector.Y * num;
        }
        public static Vector2 Divide(Vector2 value, float scale)
        {
            float num = 1f / scale;
            return new Vector2(value.X * num, value.Y * num);
        }

        public float LengthSquared()
        {
            // Skips the square root, which makes it the cheaper way to compare magnitudes; (3, 4)
            // gives 25.
            return ((this.X * this.X) + (this.Y * this.Y));
        }

        public static void Multiply(ref Vector2 vector, float scale, ref Vector2 result)
        {
            result.X = vector.X * scale;
            result.Y = vector.Y * scale;
        }
        public static Vector2 Multiply(Vector2 value, float scale)
        {
            return new Vector2(value.X * scale, value.Y * scale);
        }

        /// <summary>
        /// Computes a component-wise product, unlike the scalar Multiply; for example, (2, 3) and
        /// (4, 5) give (8, 15).
        /// </summary>
        public static void HadamardMultiply(ref Vector2 left, ref Vector2 right, ref Vector2 result)
        {
            result.X = left.X * right.X;
            result.Y = left.Y * right.Y;
        }
        public static Vector2 HadamardMultiply(Vector2 left, Vector2 right)
        {
            return new Vector2(left.X * right.X, left.Y * right.Y);
        }

        public static void Negate(ref Vector2 value, ref Vector2 result)
        {
            result.X = -value.X;
            result.Y = -value.Y;
        }
        public static Vector2 Negate(Vector2 value)
        {
            return new Vector2(-value.X, -value.Y);
        }

        public static void Subtract(ref Vector2 left, ref Vector2 right, ref Vector2 result)
        {
            result.X = left.X - right.X;
            result.Y = left.Y - right.Y;
        }
        public static Vector2 Subtract(Vector2 left, Vector2 right)
        {
            return new Vector2(left.X - right.X, left.Y - right.Y);
        }

        public static void Transform(ref Vector2 vector, ref Quaternion rotation, ref Vector4 result)
        {
            // Turns the quaternion into a 4x4 rotation matrix via Matrix.RotationQuaternion and
            // delegates to the matrix overload of Transform, so the result is a Vector4.
            Matrix rotationMatrix4x4 = Matrix.RotationQuaternion(rotation);

            Transform(ref vector, ref rotationMatrix4x4, ref result);
        }
        public static Vector4 Transform(Vector2 vector, Quaternion rotation)
        {
            Matrix rotationMatrix4x4 = Matrix.RotationQuaternion(rotation);

            return Transform(vector, rotationMatrix4x4);
        }

        public override string ToString()
        {
            return "X:" + this.X.ToString() +
                   " Y:" + this.Y.ToString();
        }

        public bool CheckIntegrity()
        {
            // Returns false if either component is infinite or NaN, for example after a Divide by
            // zero.
            return (!(float.IsInfinity(X) || float.IsNaN(X) || float.IsInfinity(Y) || float.IsNaN(Y)));
        }

        static Vector2()
        {
            Vector2.kUnitX = new Vector2(1f, 0f);
            Vector2.kUnitY = new Vector2(0f, 1f);
            Vector2.kZero = new Vector2(0f, 0f);
            Vector2.kOne = new Vector2(1f, 1f);
        }
    }
}
