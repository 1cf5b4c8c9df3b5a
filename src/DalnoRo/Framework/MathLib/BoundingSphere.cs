using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius)
        {
            this.Center = center;
            this.Radius = radius;
        }

        /// <summary>
        /// The sign rule of BoundingBox.Intersects(box, plane): a sphere wholly on the side the
        /// normal points to returns Back, wholly on the other side Front, and touching the plane
        /// Intersecting.
        /// </summary>
        public static PlaneIntersectionType Intersects(BoundingSphere sphere, Plane plane)
        {
            float signedDistance = Vector3.Dot(sphere.Center, plane.Normal) + plane.Distance;
            if (signedDistance > sphere.Radius)
            {
                return PlaneIntersectionType.Back;
            }
            if (signedDistance < -sphere.Radius)
            {
                return PlaneIntersectionType.Front;
            }
            return PlaneIntersectionType.Intersecting;
        }

        /// <summary>
        /// The point of the box nearest the centre must lie within the radius; touching counts.
        /// </summary>
        public static bool Intersects(BoundingSphere sphere, BoundingBox box)
        {
            Vector3 nearest;
            nearest.X = Math.Max(box.Minimum.X, Math.Min(sphere.Center.X, box.Maximum.X));
            nearest.Y = Math.Max(box.Minimum.Y, Math.Min(sphere.Center.Y, box.Maximum.Y));
            nearest.Z = Math.Max(box.Minimum.Z, Math.Min(sphere.Center.Z, box.Maximum.Z));
            return (sphere.Center - nearest).LengthSquared() <= sphere.Radius * sphere.Radius;
        }
    }
}
