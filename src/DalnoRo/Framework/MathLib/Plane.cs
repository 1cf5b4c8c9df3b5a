/*
 * Plane stored as Normal and Distance: a point p lies on it when Normal·p + Distance is 0, and the
 * sign of that sum is what the box and ray tests read. The box and sphere Intersects overloads
 * swap their arguments into the BoundingBox and BoundingSphere versions. The quaternion Transform
 * overloads turn the rotation into a matrix and defer to the matrix overloads.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
	[Serializable]
	public partial struct Plane : IEquatable<Plane>
	{
		public float Distance;
		public Vector3 Normal;

		public Plane(Vector3 normal, float d)
		{
			this.Distance = d;
			this.Normal = normal;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(Plane left, Plane right)
		{
			return !(left == right);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(Plane left, Plane right)
		{
			return left.Normal == right.Normal && left.Distance == right.Distance;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(ref Plane value1, ref Plane value2)
		{
			return value1.Normal == value2.Normal && value1.Distance == value2.Distance;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(Plane other)
		{
			return Plane.Equals(ref this, ref other);
		}

		public override int GetHashCode()
		{
			float distance = this.Distance;
			return this.Normal.GetHashCode() ^ distance.GetHashCode();
		}

		public static PlaneIntersectionType Intersects(Plane plane, BoundingSphere sphere)
		{
			return BoundingSphere.Intersects(sphere, plane);
		}

		public static PlaneIntersectionType Intersects(Plane plane, BoundingBox box)
		{
			return BoundingBox.Intersects(box, plane);
		}

		public void Normalize()
		{
			// Writes the normalized plane back over this instance through the static ref/out
			// overload.
			Plane.Normalize(ref this, out this);
		}

		public override string ToString()
		{
			float distance = this.Distance;
			return "Normal:" + Normal.ToString() + " D:" + distance.ToString();
		}

		public static void Transform(ref Plane plane, ref Quaternion rotation, out Plane result)
		{
			Matrix matrix = Matrix.RotationQuaternion(rotation);
			Plane.Transform(ref plane, ref matrix, out result);
		}

		public static Plane[] Transform(Plane[] planes, ref Quaternion rotation)
		{
			// The matrix is built once and reused for every plane. The result is a new array of
			// the same length, so empty input gives an empty array and a null array throws.
			Matrix matrix = Matrix.RotationQuaternion(rotation);
			Plane[] result = new Plane[planes.Length];
			for (int i = 0; i < planes.Length; i++)
			{
				Plane.Transform(ref planes[i], ref matrix, out result[i]);
			}
			return result;
		}

		public static Plane Transform(Plane plane, Quaternion rotation)
		{
			Matrix matrix = Matrix.RotationQuaternion(rotation);
			return Plane.Transform(plane, matrix);
		}

		/// <summary>
		/// Returns Position + Direction * t, with t taken from Ray.Intersects, or Vector3.Zero when
		/// the plane is parallel or behind. Example: Position (0,5,0), Direction (0,-1,0), Normal
		/// (0,1,0), Distance -2 gives t = 3 and the point (0,2,0).
		/// </summary>
		public static Vector3 GetPositionOn(ref Plane plane, ref Ray ray)
		{
			Vector3 position = Vector3.Zero;
			float distance;
			if (Ray.Intersects(ray, plane, out distance))
			{
				Vector3 vector3 = ray.Direction * distance;
				position = ray.Position + vector3;
			}
			return position;
		}
	}
}
