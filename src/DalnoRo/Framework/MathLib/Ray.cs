/*
 * Ray made of a start Position and a Direction, with tests against triangles, planes, spheres and
 * boxes that give a hit flag and a distance measured along Direction. Each out distance is set
 * before any return: the triangle, plane and sphere tests start it at 0, and a box miss sets it to
 * NaN. BoundingBox and Plane route their ray queries here.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Ray : IEquatable<Ray>
	{
		public Vector3 Direction;

		public Vector3 Position;

		public Ray(Vector3 position, Vector3 direction)
		{
			this.Direction = direction;
			this.Position = position;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(Ray left, Ray right)
		{
			return !(left == right);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(Ray left, Ray right)
		{
			return left.Position == right.Position && left.Direction == right.Direction;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(ref Ray value1, ref Ray value2)
		{
			return value1 == value2;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(Ray other)
		{
			return this == other;
		}

		public override int GetHashCode()
		{
			return this.Direction.GetHashCode() ^ this.Position.GetHashCode();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Intersects(Ray ray, Vector3 vertex1, Vector3 vertex2, Vector3 vertex3, out float distance)
		{
			float inverseDeterminant;
			float determinant;
			float v;
			Vector3 crossOffsetEdge1;
			float u;
			Vector3 offset;
			Vector3 crossDirectionEdge2;
			Vector3 edge2;
			// Möller–Trumbore: barycentric u and v and the distance along the ray are solved
			// together from cross products of the edges out of vertex1.
			distance = 0f;
			Vector3 edge1 = vertex2 - vertex1;
			edge2 = vertex3 - vertex1;
			crossDirectionEdge2 = Vector3.Cross(ray.Direction, edge2);
			determinant = Vector3.Dot(edge1, crossDirectionEdge2);
			// -1E-45f rounds to minus float.Epsilon, the smallest positive float, so only a
			// determinant of exactly zero is rejected (a ray parallel to the triangle). A negative
			// determinant passes, so both faces are hit.
			if (determinant > -1E-45f && determinant < float.Epsilon)
			{
				return false;
			}
			inverseDeterminant = 1f / determinant;
			offset = ray.Position - vertex1;
			u = Vector3.Dot(offset, crossDirectionEdge2) * inverseDeterminant;
			if (u < 0f)
			{
				return false;
			}
			crossOffsetEdge1 = Vector3.Cross(offset, edge1);
			v = Vector3.Dot(ray.Direction, crossOffsetEdge1) * inverseDeterminant;
			if (v < 0f || v + u > 1f)
			{
				return false;
			}
			distance = Vector3.Dot(edge2, crossOffsetEdge1) * inverseDeterminant;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Intersects(Ray ray, Plane plane, out float distance)
		{
			distance = 0f;
			float directionDot = Vector3.Dot(ray.Direction, plane.Normal);
			if (directionDot > -1E-45f && directionDot < float.Epsilon)
			{
				return false;
			}
			// Solves Normal·(Position + t·Direction) + Distance = 0 for t. A negative t means the
			// plane lies behind the start.
			float hitDistance = -((Vector3.Dot(ray.Position, plane.Normal) + plane.Distance) / directionDot);
			if (hitDistance < 0f)
			{
				return false;
			}
			distance = hitDistance;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Intersects(Ray ray, BoundingSphere sphere, out float distance)
		{
			float radiusSquared;
			float projection;
			float centerDistanceSquared;
			float halfChord;
			float perpendicularSquared;
			distance = 0f;
			// Example: start at the origin, Direction (1,0,0), Center (5,0,0), Radius 2. This
			// gives projection 5, squared distance 25 and perpendicular 0. The half chord is 2,
			// and since the start is outside, the distance is 5-2 = 3.
			Vector3 offset = sphere.Center - ray.Position;
			Vector3 offsetCopy = offset;
			projection = Vector3.Dot(offset, ray.Direction);
			centerDistanceSquared = offsetCopy.LengthSquared();
			float radius = sphere.Radius;
			radiusSquared = radius * radius;
			if (projection < 0f && centerDistanceSquared > radiusSquared)
			{
				return false;
			}
			// This is the squared distance from the center to the ray's line, which holds when
			// Direction has unit length.
			perpendicularSquared = centerDistanceSquared - projection * projection;
			if (perpendicularSquared > radiusSquared)
			{
				return false;
			}
			halfChord = (float)Math.Sqrt((double)(radiusSquared - perpendicularSquared));
			// From outside, the near crossing is returned. From inside or on the surface, the exit
			// crossing is returned.
			if (centerDistanceSquared > radiusSquared)
			{
				distance = projection - halfChord;
			}
			else
			{
				distance = halfChord + projection;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Intersects(Ray ray, BoundingBox box, out float distance)
		{
			float distanceMaximum;
			return Ray.Intersects(ray, box, out distance, out distanceMaximum);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Intersects(Ray ray, BoundingBox box, out float distanceMinimum, out float distanceMaximum)
		{
			float nearest;
			float farthest;
			float nearY;
			float farY;
			float nearZ;
			float farZ;
			float swap;
			// Slab method: each axis gives an ordered entry and exit t, and [nearest, farthest]
			// shrinks to their overlap, so an empty overlap is a miss. A zero direction component
			// makes the reciprocal infinite, which leaves that slab unbounded when the start lies
			// between its faces.
			float positionX = ray.Position.X;
			float inverseX = 1f / ray.Direction.X;
			nearest = (box.Minimum.X - positionX) * inverseX;
			farthest = (box.Maximum.X - positionX) * inverseX;
			if (nearest > farthest)
			{
				swap = nearest;
				nearest = farthest;
				farthest = swap;
			}
			float positionY = ray.Position.Y;
			float inverseY = 1f / ray.Direction.Y;
			nearY = (box.Minimum.Y - positionY) * inverseY;
			farY = (box.Maximum.Y - positionY) * inverseY;
			if (nearY > farY)
			{
				swap = nearY;
				nearY = farY;
				farY = swap;
			}
			if (nearest > farY || nearY > farthest)
			{
				distanceMaximum = Single.NaN;
				distanceMinimum = Single.NaN;
				return false;
			}
			if (nearY > nearest)
			{
				nearest = nearY;
			}
			if (farY < farthest)
			{
				farthest = farY;
			}
			float positionZ = ray.Position.Z;
			float inverseZ = 1f / ray.Direction.Z;
			nearZ = (box.Minimum.Z - positionZ) * inverseZ;
			farZ = (box.Maximum.Z - positionZ) * inverseZ;
			if (nearZ > farZ)
			{
				swap = nearZ;
				nearZ = farZ;
				farZ = swap;
			}
			if (nearest > farZ || nearZ > farthest)
			{
				distanceMaximum = Single.NaN;
				distanceMinimum = Single.NaN;
				return false;
			}
			if (nearZ > nearest)
			{
				nearest = nearZ;
			}
			if (farZ < farthest)
			{
				farthest = farZ;
			}
			// Rejects boxes entered only beyond t = 10000000 and boxes wholly behind the start. A
			// start inside the box passes with a negative distanceMinimum.
			if (nearest > 10000000f || farthest < 0f)
			{
				distanceMaximum = Single.NaN;
				distanceMinimum = Single.NaN;
				return false;
			}
			// Example: Position (-5,0.5,0.5), Direction (1,0,0) and box (0,0,0)-(1,1,1). X gives
			// 5..6, while Y and Z give -inf..+inf, so the results are 5 and 6.
			distanceMinimum = nearest;
			distanceMaximum = farthest;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IntersectsFront(Ray ray, Vector3 vertex1, Vector3 vertex2, Vector3 vertex3, out float distance)
		{
			float determinant;
			float u;
			float v;
			Vector3 crossOffsetEdge1;
			Vector3 offset;
			Vector3 crossDirectionEdge2;
			Vector3 edge2;
			distance = 0f;
			Vector3 edge1 = vertex2 - vertex1;
			edge2 = vertex3 - vertex1;
			crossDirectionEdge2 = Vector3.Cross(ray.Direction, edge2);
			determinant = Vector3.Dot(edge1, crossDirectionEdge2);
			// One-sided: zero and negative determinants are rejected, so only triangles whose
			// winding faces the ray are hit.
			if (determinant < float.Epsilon)
			{
				return false;
			}
			offset = ray.Position - vertex1;
			u = Vector3.Dot(offset, crossDirectionEdge2);
			// u and v stay unscaled and are compared against the determinant instead of 1, so the
			// single division happens only after a hit is confirmed.
			if (u < 0f || u > determinant)
			{
				return false;
			}
			crossOffsetEdge1 = Vector3.Cross(offset, edge1);
			v = Vector3.Dot(ray.Direction, crossOffsetEdge1);
			if (v < 0f || v + u > determinant)
			{
				return false;
			}
			float inverseDeterminant = 1f / determinant;
			distance = Vector3.Dot(edge2, crossOffsetEdge1) * inverseDeterminant;
			return true;
		}

		public override string ToString()
		{
			return "Position:" + Position.ToString() + " Direction:" + Direction.ToString();
		}
	}
}
