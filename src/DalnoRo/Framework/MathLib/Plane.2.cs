using System;

namespace DalnoRo.Framework.MathLib
{
	public partial struct Plane
	{
		/// <summary>
		/// Divides the normal and the distance by the normal's length. The input is read before
		/// the result is written, because Normalize() passes the same plane as both.
		/// </summary>
		public static void Normalize(ref Plane plane, out Plane result)
		{
			float inverseLength = 1f / (float)Math.Sqrt((double)plane.Normal.LengthSquared());
			result = new Plane(plane.Normal * inverseLength, plane.Distance * inverseLength);
		}

		/// <summary>
		/// Rotation only: the normal is turned by the upper 3x3 part of the matrix and the
		/// distance is kept.
		/// </summary>
		private static void Transform(ref Plane plane, ref Matrix rotation, out Plane result)
		{
			Vector3 normal = plane.Normal;
			Vector3 turned;
			turned.X = (normal.X * rotation.M11) + (normal.Y * rotation.M21) + (normal.Z * rotation.M31);
			turned.Y = (normal.X * rotation.M12) + (normal.Y * rotation.M22) + (normal.Z * rotation.M32);
			turned.Z = (normal.X * rotation.M13) + (normal.Y * rotation.M23) + (normal.Z * rotation.M33);
			result = new Plane(turned, plane.Distance);
		}

		private static Plane Transform(Plane plane, Matrix rotation)
		{
			Plane result;
			Plane.Transform(ref plane, ref rotation, out result);
			return result;
		}
	}
}
