/*
 * Checks the math types against values worked out by hand. The cases cover cubic Bezier values and
 * derivatives, ray hits on triangles, planes, spheres and boxes, building and merging boxes, box
 * containment, which side of a plane a shape lies on, normalizing and turning planes and vectors
 * by quaternions, rectangle union, double-precision vectors and triangle normals. Results that
 * pass through square roots or quaternion products are compared with AssertNear instead of exact
 * equality.
 */
using System;
using DalnoRo.Framework.Graphics;
using DalnoRo.Framework.MathLib;
using Xunit;

namespace DalnoRo.Framework.Tests
{
    public class MathLibTests
    {
        /// <summary>
        /// Compares each component to five decimal places, because results built from irrational
        /// inputs such as sqrt(0.5) need not match exactly.
        /// </summary>
        private static void AssertNear(Vector3 p_expected, Vector3 p_actual)
        {
            Assert.Equal(p_expected.X, p_actual.X, 5);
            Assert.Equal(p_expected.Y, p_actual.Y, 5);
            Assert.Equal(p_expected.Z, p_actual.Z, 5);
        }

        [Fact]
        public void Bezier3_AtHalf_GivesValueAndDerivatives()
        {
            float value, derivative1st, derivative2nd;
            // With control values 0, 1, 2, 3 at t = 0.5, the value is 3·0.25·0.5·1 + 3·0.5·0.25·2
            // + 0.125·3 = 1.5. The first derivative is 3·(0.25·1 + 0.5·1 + 0.25·1) = 3. The second
            // derivative is 0 because evenly spaced control values make the curve a straight line.
            Bezier3.Evaluate(out value, out derivative1st, out derivative2nd, 0f, 1f, 2f, 3f, 0.5f);
            Assert.Equal(1.5f, value);
            Assert.Equal(3f, derivative1st);
            Assert.Equal(0f, derivative2nd);

            Vector3 point, tangent;
            // X repeats the scalar case. For Y only the last control value is 3, so the value is
            // 0.125·3 = 0.375 and the tangent is 3·0.25·3 = 2.25.
            Bezier3.Evaluate(out point, out tangent, Vector3.Zero, new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 3, 0), 0.5f);
            AssertNear(new Vector3(1.5f, 0.375f, 0), point);
            AssertNear(new Vector3(3f, 2.25f, 0), tangent);
        }

        [Fact]
        public void Ray_Triangle_HitsFromEitherSideButFrontOnlyFromFront()
        {
            Vector3 v1 = new Vector3(-1, -1, 5), v2 = new Vector3(1, -1, 5), v3 = new Vector3(0, 1, 5);
            Ray ray = new Ray(Vector3.Zero, new Vector3(0, 0, 1));
            float distance;
            // The ray from the origin along +Z meets the triangle's plane z = 5 inside the
            // triangle, 5 units out.
            Assert.True(Ray.Intersects(ray, v1, v2, v3, out distance));
            Assert.Equal(5f, distance, 5);
            // The winding v1, v2, v3 faces +Z, away from the ray; reversed, it faces the ray.
            Assert.False(Ray.IntersectsFront(ray, v1, v2, v3, out distance));
            Assert.True(Ray.IntersectsFront(ray, v1, v3, v2, out distance));
            Assert.Equal(5f, distance, 5);
            // Beside the triangle, and parallel to its plane.
            Assert.False(Ray.Intersects(new Ray(new Vector3(5, 0, 0), ray.Direction), v1, v2, v3, out distance));
            Assert.False(Ray.Intersects(new Ray(Vector3.Zero, new Vector3(1, 0, 0)), v1, v2, v3, out distance));
        }

        [Fact]
        public void Ray_Plane_HitsAheadOnly()
        {
            // The normal (0,0,1) with distance -5 holds the points where z - 5 = 0, so the ray
            // along +Z meets the plane at (0,0,5), a distance of 5.
            Plane plane = new Plane(new Vector3(0, 0, 1), -5f);
            float distance;
            Ray ray = new Ray(Vector3.Zero, new Vector3(0, 0, 1));
            Assert.True(Ray.Intersects(ray, plane, out distance));
            Assert.Equal(5f, distance);
            Assert.Equal(new Vector3(0, 0, 5), Plane.GetPositionOn(ref plane, ref ray));
            // A ray parallel to the plane and a ray pointing away from it both miss, so a crossing
            // behind the origin does not count.
            Assert.False(Ray.Intersects(new Ray(Vector3.Zero, new Vector3(1, 0, 0)), plane, out distance));
            Assert.False(Ray.Intersects(new Ray(Vector3.Zero, new Vector3(0, 0, -1)), plane, out distance));
        }

        [Fact]
        public void Ray_Sphere_NearHitFromOutsideExitFromInside()
        {
            BoundingSphere sphere = new BoundingSphere(new Vector3(0, 0, 10), 2f);
            float distance;
            // From outside, the hit is the near surface at 10 - 2 = 8. From the centre, which is
            // inside, the hit is the exit 2 units ahead.
            Assert.True(Ray.Intersects(new Ray(Vector3.Zero, new Vector3(0, 0, 1)), sphere, out distance));
            Assert.Equal(8f, distance);
            Assert.True(Ray.Intersects(new Ray(new Vector3(0, 0, 10), new Vector3(0, 0, 1)), sphere, out distance));
            Assert.Equal(2f, distance);
            // A ray offset 3 from the axis passes outside the radius of 2, and a ray going the
            // other way has the sphere behind it.
            Assert.False(Ray.Intersects(new Ray(new Vector3(3, 0, 0), new Vector3(0, 0, 1)), sphere, out distance));
            Assert.False(Ray.Intersects(new Ray(Vector3.Zero, new Vector3(0, 0, -1)), sphere, out distance));
        }

        [Fact]
        public void Ray_Box_GivesEntryAndExitOrNaN()
        {
            BoundingBox box = new BoundingBox(new Vector3(2, 2, 2), new Vector3(4, 4, 4));
            float near, far;
            // Along (1,1,1) every axis enters the box at t = 2 and leaves at t = 4. The distances
            // come back as those multiples of the direction as given, not as lengths, which would
            // be 2·sqrt(3) and 4·sqrt(3).
            Assert.True(Ray.Intersects(new Ray(Vector3.Zero, new Vector3(1, 1, 1)), box, out near, out far));
            Assert.Equal(2f, near);
            Assert.Equal(4f, far);
            // On a miss, both out values are set to NaN, not left at some distance.
            Assert.False(Ray.Intersects(new Ray(Vector3.Zero, new Vector3(-1, -1, -1)), box, out near, out far));
            Assert.True(float.IsNaN(near) && float.IsNaN(far));
        }

        [Fact]
        public void BoundingBox_FromSphereFromPointsMergeAndCorners()
        {
            // FromSphere takes the centre minus and plus the radius on each axis: (1-2, 2-2, 3-2)
            // and (1+2, 2+2, 3+2).
            BoundingBox box = BoundingBox.FromSphere(new BoundingSphere(new Vector3(1, 2, 3), 2f));
            Assert.Equal(new Vector3(-1, 0, 1), box.Minimum);
            Assert.Equal(new Vector3(3, 4, 5), box.Maximum);

            // FromPoints takes the per-axis minimum and maximum of the points, and Merge takes the
            // per-axis extremes of both boxes. For example, x spans -2..1 and -1..3, which gives
            // -2..3.
            BoundingBox points = BoundingBox.FromPoints(new Vector3[] { new Vector3(1, 5, -1), new Vector3(-2, 0, 4), new Vector3(0, 7, 2) });
            Assert.True(points == new BoundingBox(new Vector3(-2, 0, -1), new Vector3(1, 7, 4)));
            BoundingBox merged = BoundingBox.Merge(points, box);
            Assert.True(merged == new BoundingBox(new Vector3(-2, 0, -1), new Vector3(3, 7, 5)));
            // The test fixes only that corner 0 is the minimum and corner 5 the maximum.
            Vector3[] corners = merged.GetCorners();
            Assert.Equal(merged.Minimum, corners[0]);
            Assert.Equal(merged.Maximum, corners[5]);
        }

        [Fact]
        public void BoundingBox_Contains_IsStrictForBoxesAndSpheresInclusiveForPoints()
        {
            BoundingBox box = new BoundingBox(Vector3.Zero, new Vector3(4, 4, 4));
            // A point lying on a face counts as contained. A box or sphere that only reaches or
            // touches a face from either side is Intersects, and Disjoint needs a real gap. In the
            // corner case, each face is 1.5 away, but the corner (4,4,4) is 1.5·sqrt(3) ≈ 2.6
            // away, more than the radius of 2.
            Assert.Equal(ContainmentType.Contains, BoundingBox.Contains(box, new Vector3(4, 2, 2)));
            Assert.Equal(ContainmentType.Disjoint, BoundingBox.Contains(box, new Vector3(5, 2, 2)));
            Assert.Equal(ContainmentType.Contains, BoundingBox.Contains(box, new BoundingBox(new Vector3(1, 1, 1), new Vector3(3, 3, 3))));
            Assert.Equal(ContainmentType.Intersects, BoundingBox.Contains(box, new BoundingBox(new Vector3(1, 1, 1), new Vector3(4, 3, 3))));
            Assert.Equal(ContainmentType.Intersects, BoundingBox.Contains(box, new BoundingBox(new Vector3(4, 0, 0), new Vector3(6, 4, 4))));
            Assert.Equal(ContainmentType.Disjoint, BoundingBox.Contains(box, new BoundingBox(new Vector3(5, 0, 0), new Vector3(6, 4, 4))));
            Assert.Equal(ContainmentType.Contains, BoundingBox.Contains(box, new BoundingSphere(new Vector3(2, 2, 2), 1f)));
            Assert.Equal(ContainmentType.Intersects, BoundingBox.Contains(box, new BoundingSphere(new Vector3(2, 2, 2), 2f)));
            Assert.Equal(ContainmentType.Intersects, BoundingBox.Contains(box, new BoundingSphere(new Vector3(6, 2, 2), 2f)));
            // Diagonally off a corner: within reach of each face's plane, but not of the box.
            Assert.Equal(ContainmentType.Disjoint, BoundingBox.Contains(box, new BoundingSphere(new Vector3(5.5f, 5.5f, 5.5f), 2f)));
        }

        [Fact]
        public void Plane_SidesOfSpheresAndBoxes()
        {
            // The plane is z = 5 with its normal toward +Z. This library reports shapes wholly on
            // the side the normal points to (z > 5) as Back, wholly on the other side as Front,
            // and shapes that straddle z = 5 as Intersecting.
            Plane plane = new Plane(new Vector3(0, 0, 1), -5f);
            Assert.Equal(PlaneIntersectionType.Back, Plane.Intersects(plane, new BoundingSphere(new Vector3(0, 0, 8), 2f)));
            Assert.Equal(PlaneIntersectionType.Front, Plane.Intersects(plane, new BoundingSphere(new Vector3(0, 0, 2), 2f)));
            Assert.Equal(PlaneIntersectionType.Intersecting, Plane.Intersects(plane, new BoundingSphere(new Vector3(0, 0, 6), 2f)));
            Assert.Equal(PlaneIntersectionType.Back, Plane.Intersects(plane, new BoundingBox(new Vector3(0, 0, 6), new Vector3(1, 1, 7))));
            Assert.Equal(PlaneIntersectionType.Front, Plane.Intersects(plane, new BoundingBox(new Vector3(0, 0, 1), new Vector3(1, 1, 2))));
            Assert.Equal(PlaneIntersectionType.Intersecting, Plane.Intersects(plane, new BoundingBox(new Vector3(0, 0, 4), new Vector3(1, 1, 5))));
        }

        [Fact]
        public void Plane_NormalizeAndTransformByQuaternion()
        {
            // The normal (0,3,4) has length 5, so normalizing divides the normal and the distance
            // by 5, giving (0, 0.6, 0.8) and 10/5 = 2.
            Plane plane = new Plane(new Vector3(0, 3, 4), 10f);
            plane.Normalize();
            AssertNear(new Vector3(0, 0.6f, 0.8f), plane.Normal);
            Assert.Equal(2f, plane.Distance, 5);

            // A 90 degree turn about Z takes X to Y and Y to -X.
            float half = (float)Math.Sqrt(0.5);
            Quaternion turn = new Quaternion(0, 0, half, half);
            // A turn about the origin moves only the normals. Each plane keeps its distance, so x
            // = 1 becomes y = 1 and y = 2 becomes x = -2.
            Plane[] turned = Plane.Transform(new Plane[] { new Plane(new Vector3(1, 0, 0), -1f), new Plane(new Vector3(0, 1, 0), -2f) }, ref turn);
            Assert.Equal(2, turned.Length);
            AssertNear(new Vector3(0, 1, 0), turned[0].Normal);
            Assert.Equal(-1f, turned[0].Distance);
            AssertNear(new Vector3(-1, 0, 0), turned[1].Normal);
            Assert.Equal(-2f, turned[1].Distance);
            // The single-plane overload, which takes the quaternion by value, turns a plane the
            // same way as the array overload.
            AssertNear(new Vector3(0, 1, 0), Plane.Transform(new Plane(new Vector3(1, 0, 0), -1f), turn).Normal);
        }

        [Fact]
        public void Vector2_TransformByQuaternion()
        {
            float half = (float)Math.Sqrt(0.5);
            // The 2D point is turned as (x, y, 0) and comes back as a Vector4 with W = 1.
            Vector4 turned = Vector2.Transform(new Vector2(2, 0), new Quaternion(0, 0, half, half));
            Assert.Equal(0f, turned.X, 5);
            Assert.Equal(2f, turned.Y, 5);
            Assert.Equal(0f, turned.Z, 5);
            Assert.Equal(1f, turned.W, 5);
        }

        [Fact]
        public void RectInt_Union_CoversBoth()
        {
            // The last two values are width and height: (5,5,10,10) spans 5..15, so the union
            // reaches 15. In the second case, spans 5..15 and 0..4 on x and 5..15 and 0..20 on y
            // give (0,0,15,20).
            Assert.True(RectInt.Union(new RectInt(0, 0, 10, 10), new RectInt(5, 5, 10, 10)) == new RectInt(0, 0, 15, 15));
            Assert.True(RectInt.Union(new RectInt(5, 5, 10, 10), new RectInt(0, 0, 4, 20)) == new RectInt(0, 0, 15, 20));
        }

        [Fact]
        public void Vector3d_CrossAndNormalize()
        {
            // The values are doubles and are compared to ten places. (3,0,4) has length 5 and
            // normalizes to (0.6, 0, 0.8), while normalizing the zero vector gives zero, not NaN.
            Assert.Equal(Vector3d.UnitZ, Vector3d.Cross(Vector3d.UnitX, Vector3d.UnitY));
            Vector3d vector = new Vector3d(new Vector3(3, 0, 4));
            vector.Normalize();
            Assert.Equal(0.6, vector.X, 10);
            Assert.Equal(0.8, vector.Z, 10);
            Assert.Equal(Vector3d.Zero, Vector3d.Normalize(Vector3d.Zero));
        }

        [Fact]
        public void STriangle_FromRenderVertices_ComputesNormal()
        {
            SRenderVertex v0 = new SRenderVertex(Vector3.Zero, Vector3.Zero, new Vector2(0, 0));
            SRenderVertex v1 = new SRenderVertex(new Vector3(2, 0, 0), Vector3.Zero, new Vector2(1, 0));
            SRenderVertex v2 = new SRenderVertex(new Vector3(0, 2, 0), Vector3.Zero, new Vector2(0, 1));
            // The normal comes from the positions, since the vertex normals here are all zero: the
            // edges (2,0,0) and (0,2,0) cross to (0,0,4), which normalizes to (0,0,1).
            STriangle triangle = new STriangle(v0, v1, v2);
            Assert.Equal(new Vector2(1, 0), triangle.Vertex1.TextureCoordinates);
            Assert.Equal(new Vector3(0, 0, 1), triangle.ComputeNormal());
            // A degenerate triangle gives the zero vector, not NaN.
            Assert.Equal(Vector3.Zero, new STriangle(v0, v0, v1).ComputeNormal());
        }
    }
}
