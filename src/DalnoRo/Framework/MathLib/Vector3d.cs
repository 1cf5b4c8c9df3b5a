/*
 * Implements a three-component double-precision vector laid out as three consecutive doubles in 24
 * bytes, and it can be built from a float Vector3. Arithmetic comes both as operators that return
 * new values and as static methods that write into a ref or out result. Most of the ref overloads
 * compute component by component, while Cross and Normalize build a temporary first. Normalize
 * leaves a zero vector at zero instead of dividing by zero, Divide multiplies by the reciprocal,
 * and CheckIntegrity flags NaN or infinite components.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
    [StructLayout(LayoutKind.Sequential, Size = 24, Pack = 1)]
    [Serializable]
    public struct Vector3d : IEquatable<Vector3d>
    {
        /// <summary>
        /// These shared constants are filled once by the static constructor and returned by value
        /// from the properties, so callers cannot change them.
        /// </summary>
        private static Vector3d kUnitX;
        private static Vector3d kUnitY;
        private static Vector3d kUnitZ;
        private static Vector3d kZero;
        private static Vector3d kOne;

        public double X;
        public double Y;
        public double Z;

        public static unsafe int SizeInBytes
        {
            get
            {
                // Three doubles with Pack = 1 give 24 bytes, which matches the declared Size.
                return sizeof(Vector3d);
            }
        }

        public static Vector3d UnitX
        {
            get
            {
                return Vector3d.kUnitX;
            }
        }
        public static Vector3d UnitY
        {
            get
            {
                return Vector3d.kUnitY;
            }
        }
        public static Vector3d UnitZ
        {
            get
            {
                return Vector3d.kUnitZ;
            }
        }
        public static Vector3d Zero
        {
            get
            {
                return Vector3d.kZero;
            }
        }
        public static Vector3d One
        {
            get
            {
                return Vector3d.kOne;
            }
        }

        public static Vector3d operator -(Vector3d left, Vector3d right)
        {
            Vector3d result;
            // Writing every field of the local result assigns it fully, which C# requires before
            // it can be returned.
            result.X = left.X - right.X;
            result.Y = left.Y - right.Y;
            result.Z = left.Z - right.Z;
            return result;
        }
        public static Vector3d operator -(Vector3d value)
        {
            Vector3d result;
            result.X = -value.X;
            result.Y = -value.Y;
            result.Z = -value.Z;
            return result;
        }
        public static bool operator !=(Vector3d left, Vector3d right)
        {
            return !(left == right);
        }

        public static Vector3d operator *(Vector3d vector, double scale)
        {
            Vector3d result;
            result.X = vector.X * scale;
            result.Y = vector.Y * scale;
            result.Z = vector.Z * scale;
            return result;
        }
        public static Vector3d operator *(double scale, Vector3d vector)
        {
            Vector3d result;
            result.X = vector.X * scale;
            result.Y = vector.Y * scale;
            result.Z = vector.Z * scale;
            return result;
        }

        public static Vector3d operator /(Vector3d vector, double scale)
        {
            // Multiplies by the reciprocal: (2, 4, 6) / 2 uses num = 0.5 and gives (1, 2, 3).
            // Dividing by zero makes num infinite, so non-zero components become infinite and zero
            // components become NaN.
            double num = 1 / scale;
            Vector3d result;
            result.X = vector.X * num;
            result.Y = vector.Y * num;
            result.Z = vector.Z * num;
            return result;
        }

        public static Vector3d operator +(Vector3d left, Vector3d right)
        {
            Vector3d result;
            result.X = left.X + right.X;
            result.Y = left.Y + right.Y;
            result.Z = left.Z + right.Z;
            return result;
        }
        public static bool operator ==(Vector3d left, Vector3d right)
        {
            // Compares all three components exactly, with no tolerance; a NaN component makes the
            // vector unequal to itself.
            return (left.X == right.X && left.Y == right.Y && left.Z == right.Z);
        }

        public static void Add(ref Vector3d left, ref Vector3d right, ref Vector3d result)
        {
            result.X = left.X + right.X;
            result.Y = left.Y + right.Y;
            result.Z = left.Z + right.Z;
        }
        public static Vector3d Add(Vector3d left, Vector3d right)
        {
            Vector3d result;
            result.X = left.X + right.X;
            result.Y = left.Y + right.Y;
            result.Z = left.Z + right.Z;
            return result;
        }

        public static void Cross(ref Vector3d left, ref Vector3d right, ref Vector3d result)
        {
            // The cross product is built into a temporary from copies of the inputs before result
            // is written, so result may be the same variable as left or right.
            Vector3d temp = Vector3d.Cross(left, right);
            result = temp;
        }
        public static Vector3d Cross(Vector3d left, Vector3d right)
        {
            Vector3d temp;
            // Applies the cross product formula: UnitX × UnitY gives (0·0 − 0·1, 0·0 − 1·0, 1·1 −
            // 0·0) = (0, 0, 1). Swapping the arguments negates the result.
            temp.X = (left.Y * right.Z) - (left.Z * right.Y);
            temp.Y = (left.Z * right.X) - (left.X * right.Z);
            temp.Z = (left.X * right.Y) - (left.Y * right.X);
            return temp;
        }

        public static double Distance(Vector3d value1, Vector3d value2)
        {
            // Takes the square root of DistanceSquared: from (0, 0, 0) to (1, 2, 2) the squared
            // distance is 1 + 4 + 4 = 9, so the distance is 3.
            return (double)System.Math.Sqrt((double)Vector3d.DistanceSquared(value1, value2));
        }
        public static double DistanceSquared(Vector3d value1, Vector3d value2)
        {
            // The difference value2 − value1 is squared component-wise, so swapping the arguments
            // does not change the result.
            Vector3d unsquaredDistance = value2 - value1;
            return unsquaredDistance.X * unsquaredDistance.X + unsquaredDistance.Y * unsquaredDistance.Y + unsquaredDistance.Z * unsquaredDistance.Z;
        }

        public static void Divide(ref Vector3d vector, double scale, ref Vector3d result)
        {
            double num = 1 / scale;
            result.X = vector.X * num;
            result.Y = vector.Y * num;
            result.Z = vector.Z * num;
        }
        public static Vector3d Divide(Vector3d value, double scale)
        {
            double num = 1 / scale;
            Vector3d result;
            result.X = value.X * num;
            result.Y = value.Y * num;
            result.Z = value.Z * num;
            return result;
        }

        public static double Dot(Vector3d left, Vector3d right)
        {
            // Sums the three component products; perpendicular vectors such as UnitX and UnitY
            // give 0.
            double result = (left.Y * right.Y) + (left.X * right.X) + (left.Z * right.Z);
            return result;
        }

        public double Length()
        {
            double result;
            // Length is the square root of LengthSquared; (3, 0, 4) gives 25 and then 5.
            double num = this.LengthSquared();
            result = (double)System.Math.Sqrt((double)num);
            return result;
        }
        public double LengthSquared()
        {
            double num = Y;
            double num2 = X;
            double num3 = Z;
            double result = (num2 * num2) + (num * num) + (num3 * num3);
            return result;
        }

        public static void Multiply(ref Vector3d vector, double scale, ref Vector3d result)
        {
            result.X = vector.X * scale;
            result.Y = vector.Y * scale;
            result.Z = vector.Z * scale;
        }
        public static Vector3d Multiply(Vector3d value, double scale)
        {
            Vector3d result;
            result.X = value.X * scale;
            result.Y = value.Y * scale;
            result.Z = value.Z * scale;
            return result;
        }

        /// <summary>
        /// Computes a component-wise product; for example, (1, 2, 3) and (4, 5, 6) give (4, 10,
        /// 18).
        /// </summary>
        public static void HadamardMultiply(ref Vector3d left, ref Vector3d right, ref Vector3d result)
        {
            result.X = left.X * right.X;
            result.Y = left.Y * right.Y;
            result.Z = left.Z * right.Z;
        }
        public static Vector3d HadamardMultiply(Vector3d left, Vector3d right)
        {
            Vector3d result;
            result.X = left.X * right.X;
            result.Y = left.Y * right.Y;
            result.Z = left.Z * right.Z;
            return result;
        }

        public static void Negate(ref Vector3d value, ref Vector3d result)
        {
            result.X = -value.X;
            result.Y = -value.Y;
            result.Z = -value.Z;
        }
        public static Vector3d Negate(Vector3d value)
        {
            Vector3d result;
            result.X = -value.X;
            result.Y = -value.Y;
            result.Z = -value.Z;
            return result;
        }

        public void Normalize()
        {
            Vector3d temp = Vector3d.Normalize(this);
            // Assigning to this replaces the whole struct with its normalized copy.
            this = temp;
        }
        public static void Normalize(ref Vector3d vector, ref Vector3d result)
        {
            Vector3d temp = Vector3d.Normalize(vector);
            result = temp;
        }
        public static Vector3d Normalize(Vector3d vector)
        {
            // A zero-length vector leaves val at 0, so the result is the zero vector rather than
            // NaN. Otherwise, (3, 0, 4) has length 5, val becomes 0.2, and the result is (0.6, 0,
            // 0.8).
            double val = (double)System.Math.Sqrt((double)vector.LengthSquared());
            if (val > 0)
            {
                val = 1 / val;
            }
            return vector * val;
        }

        /// <summary>
        /// Unlike the other in-place overloads, result is an out parameter, so every component has
        /// to be assigned here, and each one is.
        /// </summary>
        public static void Subtract(ref Vector3d left, ref Vector3d right, out Vector3d result)
        {
            result.X = left.X - right.X;
            result.Y = left.Y - right.Y;
            result.Z = left.Z - right.Z;
        }
        public static Vector3d Subtract(Vector3d left, Vector3d right)
        {
            Vector3d result;
            result.X = left.X - right.X;
            result.Y = left.Y - right.Y;
            result.Z = left.Z - right.Z;
            return result;
        }

        /// <summary>
        /// Widens each float component to double, a conversion that is exact.
        /// </summary>
        public Vector3d(Vector3 value)
        {
            X = value.X;
            Y = value.Y;
            Z = value.Z;
        }
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        /// <summary>
        /// Fills all three components with the same value; for example, new Vector3d(1) equals One.
        /// </summary>
        public Vector3d(double value)
        {
            X = value;
            Y = value;
            Z = value;
        }

        public static bool Equals(ref Vector3d value1, ref Vector3d value2)
        {
            return (value1.X == value2.X && value1.Y == value2.Y && value1.Z == value2.Z);
        }
        public bool Equals(Vector3d other)
        {
            return (X == other.X && Y == other.Y && Z == other.Z);
        }

        public override int GetHashCode()
        {
            // Combines the component hashes with XOR, so the hash does not depend on the order of
            // the components.
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }
        public override string ToString()
        {
            return "X:" + this.X.ToString() +
                    " Y:" + this.Y.ToString() +
                    " Z:" + this.Z.ToString();
        }

        public bool CheckIntegrity()
        {
            // True only when all three components are finite, that is, neither infinite nor NaN.
            return ((!double.IsInfinity(X) && (!double.IsNaN(X)) && (!double.IsInfinity(Y) && (!double.IsNaN(Y))) && (!double.IsInfinity(Z) && (!double.IsNaN(Z)))));
        }

        static Vector3d()
        {
            Vector3d.kUnitX = new Vector3d(1, 0, 0);
            Vector3d.kUnitY = new Vector3d(0, 1, 0);
            Vector3d.kUnitZ = new Vector3d(0, 0, 1);
            Vector3d.kZero = new Vector3d(0, 0, 0);
            Vector3d.kOne = new Vector3d(1, 1, 1);
        }
    }
}
