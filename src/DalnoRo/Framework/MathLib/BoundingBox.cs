/*
 * Axis-aligned box stored as two corners, with static tests against points, spheres, planes, rays
 * and other boxes. The box, plane and point tests are worked out here from per-axis comparisons,
 * while the sphere and ray tests hand off to BoundingSphere and Ray. Contains falls back to
 * Intersects when its strict inside test fails. The size and containment results assume Minimum is
 * at or below Maximum on every axis, and nothing here reorders corners.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct BoundingBox : IEquatable<BoundingBox>
	{
		public Vector3 Maximum;
		public Vector3 Minimum;

		/// <summary>
		/// Both corners sit at the origin, so Empty has zero size rather than being inverted. It is
		/// built once, in the static constructor.
		/// </summary>
		private static BoundingBox kEmpty;

		static BoundingBox()
		{
			Vector3 maximum = Vector3.Zero;
			Vector3 minimum = Vector3.Zero;
			kEmpty = new BoundingBox(minimum, maximum);
		}

		public BoundingBox(Vector3 minimum, Vector3 maximum)
		{
			this.Maximum = maximum;
			this.Minimum = minimum;
		}

		public float Width
		{
			get
			{
				return this.Maximum.X - this.Minimum.X;
			}
		}

		/// <summary>
		/// Height is taken from the Z span and Depth from the Y span, so keep that pairing when
		/// reading sizes.
		/// </summary>
		public float Height
		{
			get
			{
				return this.Maximum.Z - this.Minimum.Z;
			}
		}

		public float Depth
		{
			get
			{
				return this.Maximum.Y - this.Minimum.Y;
			}
		}

		public Vector3 Size
		{
			get
			{
				return this.Maximum - this.Minimum;
			}
		}

		public static BoundingBox Empty
		{
			get
			{
				return kEmpty;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(BoundingBox left, BoundingBox right)
		{
			return !(left == right);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(BoundingBox left, BoundingBox right)
		{
			return left.Minimum == right.Minimum && left.Maximum == right.Maximum;
		}

		/// <summary>
		/// The test is inclusive on every face, so a point lying exactly on Minimum or Maximum
		/// counts as Contains.
		/// </summary>
		public static ContainmentType Contains(BoundingBox box, Vector3 vector)
		{
			if (box.Minimum.X <= vector.X && box.Maximum.X >= vector.X && box.Minimum.Y <= vector.Y && box.Maximum.Y >= vector.Y && box.Minimum.Z <= vector.Z && box.Maximum.Z >= vector.Z)
			{
				return ContainmentType.Contains;
			}
			return ContainmentType.Disjoint;
		}

		public static ContainmentType Contains(BoundingBox box, BoundingSphere sphere)
		{
			float centerZ;
			float radius;
			float centerY;
			float centerX;
			centerX = sphere.Center.X;
			radius = sphere.Radius;
			// The comparisons are strict, so a sphere touching a face from inside falls through to
			// the intersection test and is reported as Intersects.
			if (box.Minimum.X < centerX - radius && box.Minimum.Y < (centerY = sphere.Center.Y) - radius && box.Minimum.Z < (centerZ = sphere.Center.Z) - radius && box.Maximum.X > radius + centerX && box.Maximum.Y > centerY + radius && box.Maximum.Z > centerZ + radius)
			{
				return ContainmentType.Contains;
			}
			return BoundingSphere.Intersects(sphere, box) ? ContainmentType.Intersects : ContainmentType.Disjoint;
		}

		public static ContainmentType Contains(BoundingBox box1, BoundingBox box2)
		{
			// Also strict: a box equal to box1, or sharing a face with it, yields Intersects
			// because Intersects is inclusive.
			if (box1.Minimum.X < box2.Minimum.X && box1.Minimum.Y < box2.Minimum.Y && box1.Minimum.Z < box2.Minimum.Z && box1.Maximum.X > box2.Maximum.X && box1.Maximum.Y > box2.Maximum.Y && box1.Maximum.Z > box2.Maximum.Z)
			{
				return ContainmentType.Contains;
			}
			return BoundingBox.Intersects(box1, box2) ? ContainmentType.Intersects : ContainmentType.Disjoint;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(ref BoundingBox value1, ref BoundingBox value2)
		{
			return value1 == value2;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(BoundingBox other)
		{
			return this == other;
		}

		/// <summary>
		/// A null array throws on Length, and an empty array gives the zero box. Example: (1,5,2),
		/// (3,0,2), (-1,2,4) seed the box at (1,5,2). The second point raises Max.X to 3 and lowers
		/// Min.Y to 0. The third lowers Min.X to -1 and raises Max.Z to 4, giving Min (-1,0,2) and
		/// Max (3,5,4).
		/// </summary>
		public static BoundingBox FromPoints(Vector3[] points)
		{
			float x;
			float y;
			float z;
			int count = points.Length;
			if (count == 0)
			{
				Vector3 vector = Vector3.Zero;
				Vector3 vector2 = Vector3.Zero;
				return new BoundingBox(vector2, vector);
			}
			BoundingBox result = new BoundingBox(points[0], points[0]);
			int i = 1;
			if (1 < count)
			{
				do
				{
					Vector3 vector3 = points[i];
					x = vector3.X;
					// The else-if is enough, because Minimum never exceeds Maximum from the seed
					// point on.
					if (x < result.Minimum.X)
					{
						result.Minimum.X = x;
					}
					else if (x > result.Maximum.X)
					{
						result.Maximum.X = x;
					}
					y = vector3.Y;
					if (y < result.Minimum.Y)
					{
						result.Minimum.Y = y;
					}
					else if (y > result.Maximum.Y)
					{
						result.Maximum.Y = y;
					}
					z = vector3.Z;
					if (z < result.Minimum.Z)
					{
						result.Minimum.Z = z;
					}
					else if (z > result.Maximum.Z)
					{
						result.Maximum.Z = z;
					}
					i++;
				}
				while (i < count);
			}
			return result;
		}

		public static BoundingBox FromSphere(BoundingSphere sphere)
		{
			BoundingBox result = new BoundingBox(sphere.Center, sphere.Center);
			float radius = sphere.Radius;
			result.Minimum.X -= radius;
			result.Minimum.Y -= radius;
			result.Minimum.Z -= radius;
			result.Maximum.X += radius;
			result.Maximum.Y += radius;
			result.Maximum.Z += radius;
			return result;
		}

		/// <summary>
		/// Corners 0-3 use Minimum.X and 4-7 use Maximum.X. Corners 0-3 step Y and Z as min/max
		/// with Z changing fastest, while 4-7 visit Maximum.Y before Minimum.Y. Callers that index
		/// corners depend on this order.
		/// </summary>
		public Vector3[] GetCorners()
		{
			Vector3[] result = new Vector3[8];
			result[0].X = this.Minimum.X;
			result[0].Y = this.Minimum.Y;
			result[0].Z = this.Minimum.Z;
			result[1].X = this.Minimum.X;
			result[1].Y = this.Minimum.Y;
			result[1].Z = this.Maximum.Z;
			result[2].X = this.Minimum.X;
			result[2].Y = this.Maximum.Y;
			result[2].Z = this.Minimum.Z;
			result[3].X = this.Minimum.X;
			result[3].Y = this.Maximum.Y;
			result[3].Z = this.Maximum.Z;
			result[4].X = this.Maximum.X;
			result[4].Y = this.Maximum.Y;
			result[4].Z = this.Minimum.Z;
			result[5].X = this.Maximum.X;
			result[5].Y = this.Maximum.Y;
			result[5].Z = this.Maximum.Z;
			result[6].X = this.Maximum.X;
			result[6].Y = this.Minimum.Y;
			result[6].Z = this.Minimum.Z;
			result[7].X = this.Maximum.X;
			result[7].Y = this.Minimum.Y;
			result[7].Z = this.Maximum.Z;
			return result;
		}

		public override int GetHashCode()
		{
			return this.Maximum.GetHashCode() ^ this.Minimum.GetHashCode();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Intersects(BoundingBox box, Ray ray, out float distance)
		{
			return Ray.Intersects(ray, box, out distance);
		}

		public static PlaneIntersectionType Intersects(BoundingBox box, Plane plane)
		{
			Vector3 center;
			float partialRadius;
			// Projects the half-extents onto the normal to get the box's radius along it, then
			// compares the center's signed distance against that radius. Example: box
			// (0,0,0)-(2,2,2), normal (0,1,0), Distance -5 gives radius 1 and signed distance -4.
			// Since -4+1 < 0, the result is Front.
			Vector3 extents = (box.Maximum - box.Minimum) / 2f;
			center = (box.Maximum + box.Minimum) / 2f;
			float projectedY = Math.Abs(plane.Normal.Y) * extents.Y;
			partialRadius = Math.Abs(plane.Normal.X) * extents.X + projectedY;
			float projectedRadius = Math.Abs(plane.Normal.Z) * extents.Z + partialRadius;
			float signedDistance = Vector3.Dot(center, plane.Normal) + plane.Distance;
			// A box wholly on the side the normal points to is Back, and one wholly on the other
			// side is Front. Touching counts as Intersecting.
			if (signedDistance - projectedRadius > 0f)
			{
				return PlaneIntersectionType.Back;
			}
			if (signedDistance + projectedRadius < 0f)
			{
				return PlaneIntersectionType.Front;
			}
			return PlaneIntersectionType.Intersecting;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Intersects(BoundingBox box, BoundingSphere sphere)
		{
			return BoundingSphere.Intersects(sphere, box);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Intersects(BoundingBox box1, BoundingBox box2)
		{
			// Per-axis overlap test that is inclusive, so boxes sharing only a face or an edge
			// intersect.
			return (!(box1.Minimum.X > box2.Maximum.X) && !(box1.Minimum.Y > box2.Maximum.Y) && !(box1.Minimum.Z > box2.Maximum.Z) && !(box1.Maximum.X < box2.Minimum.X) && !(box1.Maximum.Y < box2.Minimum.Y) && !(box1.Maximum.Z < box2.Minimum.Z));
		}

		/// <summary>
		/// Per-axis minimum of the Minimums and maximum of the Maximums. Merging with Empty
		/// stretches the result to include the origin.
		/// </summary>
		public static BoundingBox Merge(BoundingBox box1, BoundingBox box2)
		{
			float maximumZ;
			float maximumY;
			float maximumX;
			float minimumZ;
			float minimumY;
			float minimumX;
			BoundingBox result = new BoundingBox(box1.Minimum, box1.Maximum);
			minimumX = box2.Minimum.X;
			if (minimumX < result.Minimum.X)
			{
				result.Minimum.X = minimumX;
			}
			minimumY = box2.Minimum.Y;
			if (minimumY < result.Minimum.Y)
			{
				result.Minimum.Y = minimumY;
			}
			minimumZ = box2.Minimum.Z;
			if (minimumZ < result.Minimum.Z)
			{
				result.Minimum.Z = minimumZ;
			}
			maximumX = box2.Maximum.X;
			if (maximumX > result.Maximum.X)
			{
				result.Maximum.X = maximumX;
			}
			maximumY = box2.Maximum.Y;
			if (maximumY > result.Maximum.Y)
			{
				result.Maximum.Y = maximumY;
			}
			maximumZ = box2.Maximum.Z;
			if (maximumZ > result.Maximum.Z)
			{
				result.Maximum.Z = maximumZ;
			}
			return result;
		}

		public override string ToString()
		{
			return "Minimum:" + Minimum.ToString() + " Maximum:" + Maximum.ToString();
		}
	}
}
