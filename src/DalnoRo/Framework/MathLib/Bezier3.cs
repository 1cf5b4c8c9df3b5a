using System;
using System.Runtime.InteropServices;
using DalnoRo.Framework;

namespace DalnoRo.Framework.MathLib
{
    /// <summary>
    /// Static helper for cubic Bézier curves with four control points P0..P3. Each Evaluate
    /// overload returns the point at t, and optionally the first and second derivatives with
    /// respect to t. The overloads cover Vector3d, Vector3, Vector2, float and double. Worked
    /// example at t = 0.5: the value weights are 0.125, 0.375, 0.375 and 0.125, which sum to 1, so
    /// the result is a weighted average of the control points.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1)]
    public class Bezier3
    {
        /// <summary>
        /// Copies the four points into a new array on every call and forwards to the array
        /// overload. Callers in tight loops can avoid this allocation by passing a reused array.
        /// The same holds for every per-point overload below.
        /// </summary>
        public static void Evaluate(out Vector3d p_Value, out Vector3d p_Derivative1st, out Vector3d p_Derivative2nd, Vector3d p_P0, Vector3d p_P1, Vector3d p_P2, Vector3d p_P3, double p_T)
        {
            Vector3d[] coeffs = new Vector3d[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            // The array overload reads indices 0..3 in that order, so the argument order P0, P1,
            // P2, P3 must be kept.
            Evaluate(out p_Value, out p_Derivative1st, out p_Derivative2nd, coeffs, p_T);
        }

        public static void Evaluate(out Vector3d p_Value, out Vector3d p_Derivative1st, Vector3d p_P0, Vector3d p_P1, Vector3d p_P2, Vector3d p_P3, double p_T)
        {
            Vector3d[] coeffs = new Vector3d[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, coeffs, p_T);
        }

        public static void Evaluate(out Vector3d p_Value, Vector3d p_P0, Vector3d p_P1, Vector3d p_P2, Vector3d p_P3, double p_T)
        {
            Vector3d[] coeffs = new Vector3d[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, coeffs, p_T);
        }

        /// <summary>
        /// Core Vector3d evaluation. p_Coeffs must hold at least four entries. Indices above 3 are
        /// ignored, fewer than four throws IndexOutOfRangeException, and a null array throws
        /// NullReferenceException. p_T is not clamped, so values outside [0,1] extrapolate the
        /// cubic instead of stopping at an end point.
        /// </summary>
        public static void Evaluate(out Vector3d p_Value, out Vector3d p_Derivative1st, out Vector3d p_Derivative2nd, Vector3d[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            // Each scalar weight passes through a float cast before scaling the Vector3d. The
            // weights therefore carry single precision even though the points and t are doubles.
            Vector3d term3 = (double)(float)(tSquared * p_T) * p_Coeffs[3];
            Vector3d term2 = (double)(float)(oneMinusT * 3.0 * tSquared) * p_Coeffs[2];
            double threeOneMinusTSquared = oneMinusTSquared * 3.0;
            Vector3d term1 = (double)(float)(threeOneMinusTSquared * p_T) * p_Coeffs[1];
            // Bernstein form: (1-t)^3·P0 + 3(1-t)^2·t·P1 + 3(1-t)·t^2·P2 + t^3·P3. At t = 0 only
            // P0 has a nonzero weight, and at t = 1 only P3 does, so the curve passes through both
            // end points.
            Vector3d value = (double)(float)(oneMinusTSquared * oneMinusT) * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            // The first derivative is written over differences of neighbouring points:
            // 3(1-t)^2·(P1-P0) + 6(1-t)t·(P2-P1) + 3t^2·(P3-P2). At t = 0 this gives 3(P1-P0); at
            // t = 1 it gives 3(P3-P2).
            Vector3d delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector3d slope23 = (double)(float)(tSquared * 3.0) * delta23;
            Vector3d delta12 = p_Coeffs[2] - p_Coeffs[1];
            // 6(1-t) is shared between the middle slope weight and the second-derivative weight of
            // (P0 - 2P1 + P2), so it is computed once.
            double sixOneMinusT = oneMinusT * 6.0;
            Vector3d slope12 = (double)(float)(sixOneMinusT * p_T) * delta12;
            Vector3d delta01 = p_Coeffs[1] - p_Coeffs[0];
            // At t = 0.5 the slope weights are 0.75, 1.5 and 0.75.
            Vector3d derivative1st = (double)(float)threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
            // Second derivative: 6(1-t)·(P0 - 2P1 + P2) + 6t·(P1 - 2P2 + P3). It is linear in t,
            // moving from 6(P0-2P1+P2) at t = 0 to 6(P1-2P2+P3) at t = 1. At t = 0.5 both weights
            // are 3.
            Vector3d twiceP2 = 2.0 * p_Coeffs[2];
            Vector3d second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector3d curve123 = (double)(float)(p_T * 6.0) * second123;
            Vector3d twiceP1 = 2.0 * p_Coeffs[1];
            Vector3d second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            Vector3d derivative2nd = (double)(float)sixOneMinusT * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        /// <summary>
        /// Same as the three-output overload, without the second derivative. The array rules are
        /// the same: at least four entries, and no clamping of p_T.
        /// </summary>
        public static void Evaluate(out Vector3d p_Value, out Vector3d p_Derivative1st, Vector3d[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            Vector3d term3 = (double)(float)(tSquared * p_T) * p_Coeffs[3];
            Vector3d term2 = (double)(float)(oneMinusT * 3.0 * tSquared) * p_Coeffs[2];
            double threeOneMinusTSquared = oneMinusTSquared * 3.0;
            Vector3d term1 = (double)(float)(threeOneMinusTSquared * p_T) * p_Coeffs[1];
            Vector3d value = (double)(float)(oneMinusTSquared * oneMinusT) * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            Vector3d delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector3d slope23 = (double)(float)(tSquared * 3.0) * delta23;
            Vector3d delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector3d slope12 = (double)(float)(oneMinusT * 6.0 * p_T) * delta12;
            Vector3d delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector3d derivative1st = (double)(float)threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        /// <summary>
        /// Value only. The weights sum to 1 for every t, so four equal points return that same
        /// point for any t, up to rounding.
        /// </summary>
        public static void Evaluate(out Vector3d p_Value, Vector3d[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            Vector3d term3 = (double)(float)(tSquared * p_T) * p_Coeffs[3];
            Vector3d term2 = (double)(float)(oneMinusT * 3.0 * tSquared) * p_Coeffs[2];
            Vector3d term1 = (double)(float)(oneMinusTSquared * 3.0 * p_T) * p_Coeffs[1];
            Vector3d value = (double)(float)(oneMinusTSquared * oneMinusT) * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
        }

        public static void Evaluate(out Vector3 p_Value, out Vector3 p_Derivative1st, out Vector3 p_Derivative2nd, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, float p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, out p_Derivative2nd, coeffs, p_T);
        }

        public static void Evaluate(out Vector3 p_Value, out Vector3 p_Derivative1st, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, float p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, coeffs, p_T);
        }

        public static void Evaluate(out Vector3 p_Value, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, float p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, coeffs, p_T);
        }

        /// <summary>
        /// Float Vector3 version. All weights are computed once up front and then applied. Array
        /// and t rules match the Vector3d overloads.
        /// </summary>
        public static void Evaluate(out Vector3 p_Value, out Vector3 p_Derivative1st, out Vector3 p_Derivative2nd, Vector3[] p_Coeffs, float p_T)
        {
            float tSquared = p_T * p_T;
            float oneMinusT = 1f - p_T;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float weight0 = oneMinusTSquared * oneMinusT;
            float threeOneMinusTSquared = oneMinusTSquared * 3f;
            float weight1 = threeOneMinusTSquared * p_T;
            float weight2 = oneMinusT * 3f * tSquared;
            float weight3 = tSquared * p_T;
            float sixOneMinusT = oneMinusT * 6f;
            // Equal to 6(1-t)·t, the weight of (P2-P1) in the first derivative. At t = 0.25 it is
            // 6·0.75·0.25 = 1.125.
            float slopeWeight12 = sixOneMinusT * p_T;
            float slopeWeight23 = tSquared * 3f;
            float curveWeight123 = p_T * 6f;
            Vector3 term3 = weight3 * p_Coeffs[3];
            Vector3 term2 = weight2 * p_Coeffs[2];
            Vector3 term1 = weight1 * p_Coeffs[1];
            Vector3 value = weight0 * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            Vector3 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector3 slope23 = slopeWeight23 * delta23;
            Vector3 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector3 slope12 = slopeWeight12 * delta12;
            Vector3 delta01 = p_Coeffs[1] - p_Coeffs[0];
            // threeOneMinusTSquared is reused here as the weight of (P1-P0). It is the same
            // 3(1-t)^2 that forms weight1 before multiplying by t.
            Vector3 derivative1st = threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
            Vector3 twiceP2 = 2f * p_Coeffs[2];
            Vector3 second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector3 curve123 = curveWeight123 * second123;
            Vector3 twiceP1 = 2f * p_Coeffs[1];
            Vector3 second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            Vector3 derivative2nd = sixOneMinusT * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        public static void Evaluate(out Vector3 p_Value, out Vector3 p_Derivative1st, Vector3[] p_Coeffs, float p_T)
        {
            float tSquared = p_T * p_T;
            float oneMinusT = 1f - p_T;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float weight0 = oneMinusTSquared * oneMinusT;
            float threeOneMinusTSquared = oneMinusTSquared * 3f;
            float weight1 = threeOneMinusTSquared * p_T;
            float weight2 = oneMinusT * 3f * tSquared;
            float weight3 = tSquared * p_T;
            float slopeWeight12 = oneMinusT * 6f * p_T;
            float slopeWeight23 = tSquared * 3f;
            Vector3 term3 = weight3 * p_Coeffs[3];
            Vector3 term2 = weight2 * p_Coeffs[2];
            Vector3 term1 = weight1 * p_Coeffs[1];
            Vector3 value = weight0 * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            Vector3 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector3 slope23 = slopeWeight23 * delta23;
            Vector3 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector3 slope12 = slopeWeight12 * delta12;
            Vector3 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector3 derivative1st = threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        /// <summary>
        /// Value-only float Vector3 version. It needs at least four entries in p_Coeffs.
        /// </summary>
        public static void Evaluate(out Vector3 p_Value, Vector3[] p_Coeffs, float p_T)
        {
            float tSquared = p_T * p_T;
            float oneMinusT = 1f - p_T;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float weight0 = oneMinusTSquared * oneMinusT;
            float weight1 = oneMinusTSquared * 3f * p_T;
            float weight2 = oneMinusT * 3f * tSquared;
            float weight3 = tSquared * p_T;
            Vector3 term3 = weight3 * p_Coeffs[3];
            Vector3 term2 = weight2 * p_Coeffs[2];
            Vector3 term1 = weight1 * p_Coeffs[1];
            Vector3 value = weight0 * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
        }

        public static void Evaluate(out Vector3 p_Value, out Vector3 p_Derivative1st, out Vector3 p_Derivative2nd, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, double p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, out p_Derivative2nd, coeffs, p_T);
        }

        public static void Evaluate(out Vector3 p_Value, out Vector3 p_Derivative1st, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, double p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, coeffs, p_T);
        }

        public static void Evaluate(out Vector3 p_Value, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, double p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, coeffs, p_T);
        }

        /// <summary>
        /// Mixed precision: t and the weights are computed in double and cast to float before
        /// scaling the Vector3 points. The result therefore has the precision of Vector3.
        /// </summary>
        public static void Evaluate(out Vector3 p_Value, out Vector3 p_Derivative1st, out Vector3 p_Derivative2nd, Vector3[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            Vector3 term3 = (float)(tSquared * p_T) * p_Coeffs[3];
            Vector3 term2 = (float)(oneMinusT * 3.0 * tSquared) * p_Coeffs[2];
            double threeOneMinusTSquared = oneMinusTSquared * 3.0;
            Vector3 term1 = (float)(threeOneMinusTSquared * p_T) * p_Coeffs[1];
            Vector3 value = (float)(oneMinusTSquared * oneMinusT) * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            Vector3 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector3 slope23 = (float)(tSquared * 3.0) * delta23;
            Vector3 delta12 = p_Coeffs[2] - p_Coeffs[1];
            double sixOneMinusT = oneMinusT * 6.0;
            Vector3 slope12 = (float)(sixOneMinusT * p_T) * delta12;
            Vector3 delta01 = p_Coeffs[1] - p_Coeffs[0];
            // The (P1-P0) weight is 3(1-t)^2, cast to float just before use.
            Vector3 derivative1st = (float)threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
            Vector3 twiceP2 = 2f * p_Coeffs[2];
            Vector3 second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector3 curve123 = (float)(p_T * 6.0) * second123;
            Vector3 twiceP1 = 2f * p_Coeffs[1];
            Vector3 second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            Vector3 derivative2nd = (float)sixOneMinusT * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        public static void Evaluate(out Vector3 p_Value, out Vector3 p_Derivative1st, Vector3[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            Vector3 term3 = (float)(tSquared * p_T) * p_Coeffs[3];
            Vector3 term2 = (float)(oneMinusT * 3.0 * tSquared) * p_Coeffs[2];
            double threeOneMinusTSquared = oneMinusTSquared * 3.0;
            Vector3 term1 = (float)(threeOneMinusTSquared * p_T) * p_Coeffs[1];
            Vector3 value = (float)(oneMinusTSquared * oneMinusT) * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            Vector3 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector3 slope23 = (float)(tSquared * 3.0) * delta23;
            Vector3 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector3 slope12 = (float)(oneMinusT * 6.0 * p_T) * delta12;
            Vector3 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector3 derivative1st = (float)threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        /// <summary>
        /// Value-only overload that takes a Vector3 array and a double t. The weights are narrowed
        /// to float individually.
        /// </summary>
        public static void Evaluate(out Vector3 p_Value, Vector3[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            Vector3 term3 = (float)(tSquared * p_T) * p_Coeffs[3];
            Vector3 term2 = (float)(oneMinusT * 3.0 * tSquared) * p_Coeffs[2];
            Vector3 term1 = (float)(oneMinusTSquared * 3.0 * p_T) * p_Coeffs[1];
            Vector3 value = (float)(oneMinusTSquared * oneMinusT) * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
        }

        public static void Evaluate(out Vector2 p_Value, out Vector2 p_Derivative1st, out Vector2 p_Derivative2nd, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, float p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, out p_Derivative2nd, coeffs, p_T);
        }

        public static void Evaluate(out Vector2 p_Value, out Vector2 p_Derivative1st, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, float p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, coeffs, p_T);
        }

        public static void Evaluate(out Vector2 p_Value, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, float p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, coeffs, p_T);
        }

        /// <summary>
        /// Vector2 counterpart of the float Vector3 evaluation. The formulas and the four-entry
        /// array requirement are identical.
        /// </summary>
        public static void Evaluate(out Vector2 p_Value, out Vector2 p_Derivative1st, out Vector2 p_Derivative2nd, Vector2[] p_Coeffs, float p_T)
        {
            float tSquared = p_T * p_T;
            float oneMinusT = 1f - p_T;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float weight0 = oneMinusTSquared * oneMinusT;
            float threeOneMinusTSquared = oneMinusTSquared * 3f;
            float weight1 = threeOneMinusTSquared * p_T;
            float weight2 = oneMinusT * 3f * tSquared;
            float weight3 = tSquared * p_T;
            float sixOneMinusT = oneMinusT * 6f;
            float slopeWeight12 = sixOneMinusT * p_T;
            float slopeWeight23 = tSquared * 3f;
            float curveWeight123 = p_T * 6f;
            Vector2 term3 = weight3 * p_Coeffs[3];
            Vector2 term2 = weight2 * p_Coeffs[2];
            Vector2 term1 = weight1 * p_Coeffs[1];
            Vector2 value = weight0 * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            Vector2 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector2 slope23 = slopeWeight23 * delta23;
            Vector2 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector2 slope12 = slopeWeight12 * delta12;
            Vector2 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector2 derivative1st = threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
            Vector2 twiceP2 = 2f * p_Coeffs[2];
            Vector2 second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector2 curve123 = curveWeight123 * second123;
            Vector2 twiceP1 = 2f * p_Coeffs[1];
            Vector2 second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            Vector2 derivative2nd = sixOneMinusT * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        public static void Evaluate(out Vector2 p_Value, out Vector2 p_Derivative1st, Vector2[] p_Coeffs, float p_T)
        {
            float tSquared = p_T * p_T;
            float oneMinusT = 1f - p_T;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float weight0 = oneMinusTSquared * oneMinusT;
            float threeOneMinusTSquared = oneMinusTSquared * 3f;
            float weight1 = threeOneMinusTSquared * p_T;
            float weight2 = oneMinusT * 3f * tSquared;
            float weight3 = tSquared * p_T;
            float slopeWeight12 = oneMinusT * 6f * p_T;
            float slopeWeight23 = tSquared * 3f;
            Vector2 term3 = weight3 * p_Coeffs[3];
            Vector2 term2 = weight2 * p_Coeffs[2];
            Vector2 term1 = weight1 * p_Coeffs[1];
            Vector2 value = weight0 * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            Vector2 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector2 slope23 = slopeWeight23 * delta23;
            Vector2 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector2 slope12 = slopeWeight12 * delta12;
            Vector2 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector2 derivative1st = threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        public static void Evaluate(out Vector2 p_Value, Vector2[] p_Coeffs, float p_T)
        {
            float tSquared = p_T * p_T;
            float oneMinusT = 1f - p_T;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float weight0 = oneMinusTSquared * oneMinusT;
            float weight1 = oneMinusTSquared * 3f * p_T;
            float weight2 = oneMinusT * 3f * tSquared;
            float weight3 = tSquared * p_T;
            Vector2 term3 = weight3 * p_Coeffs[3];
            Vector2 term2 = weight2 * p_Coeffs[2];
            Vector2 term1 = weight1 * p_Coeffs[1];
            Vector2 value = weight0 * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
        }

        public static void Evaluate(out Vector2 p_Value, out Vector2 p_Derivative1st, out Vector2 p_Derivative2nd, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, double p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, out p_Derivative2nd, coeffs, p_T);
        }

        public static void Evaluate(out Vector2 p_Value, out Vector2 p_Derivative1st, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, double p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, coeffs, p_T);
        }

        public static void Evaluate(out Vector2 p_Value, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, double p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, coeffs, p_T);
        }

        /// <summary>
        /// Vector2 points with a double t. Each weight is computed in double and cast to float
        /// before scaling.
        /// </summary>
        public static void Evaluate(out Vector2 p_Value, out Vector2 p_Derivative1st, out Vector2 p_Derivative2nd, Vector2[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            Vector2 term3 = (float)(tSquared * p_T) * p_Coeffs[3];
            Vector2 term2 = (float)(oneMinusT * 3.0 * tSquared) * p_Coeffs[2];
            double threeOneMinusTSquared = oneMinusTSquared * 3.0;
            Vector2 term1 = (float)(threeOneMinusTSquared * p_T) * p_Coeffs[1];
            Vector2 value = (float)(oneMinusTSquared * oneMinusT) * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            Vector2 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector2 slope23 = (float)(tSquared * 3.0) * delta23;
            Vector2 delta12 = p_Coeffs[2] - p_Coeffs[1];
            double sixOneMinusT = oneMinusT * 6.0;
            Vector2 slope12 = (float)(sixOneMinusT * p_T) * delta12;
            Vector2 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector2 derivative1st = (float)threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
            Vector2 twiceP2 = 2f * p_Coeffs[2];
            Vector2 second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector2 curve123 = (float)(p_T * 6.0) * second123;
            Vector2 twiceP1 = 2f * p_Coeffs[1];
            Vector2 second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            Vector2 derivative2nd = (float)sixOneMinusT * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        public static void Evaluate(out Vector2 p_Value, out Vector2 p_Derivative1st, Vector2[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            Vector2 term3 = (float)(tSquared * p_T) * p_Coeffs[3];
            Vector2 term2 = (float)(oneMinusT * 3.0 * tSquared) * p_Coeffs[2];
            double threeOneMinusTSquared = oneMinusTSquared * 3.0;
            Vector2 term1 = (float)(threeOneMinusTSquared * p_T) * p_Coeffs[1];
            Vector2 value = (float)(oneMinusTSquared * oneMinusT) * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
            Vector2 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector2 slope23 = (float)(tSquared * 3.0) * delta23;
            Vector2 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector2 slope12 = (float)(oneMinusT * 6.0 * p_T) * delta12;
            Vector2 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector2 derivative1st = (float)threeOneMinusTSquared * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        public static void Evaluate(out Vector2 p_Value, Vector2[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            Vector2 term3 = (float)(tSquared * p_T) * p_Coeffs[3];
            Vector2 term2 = (float)(oneMinusT * 3.0 * tSquared) * p_Coeffs[2];
            Vector2 term1 = (float)(oneMinusTSquared * 3.0 * p_T) * p_Coeffs[1];
            Vector2 value = (float)(oneMinusTSquared * oneMinusT) * p_Coeffs[0] + term1 + term2 + term3;
            p_Value = value;
        }

        /// <summary>
        /// Scalar float overloads evaluate one coordinate of a curve. Calling them per axis gives
        /// the same formulas as the vector versions.
        /// </summary>
        public static void Evaluate(out float p_Value, out float p_Derivative1st, out float p_Derivative2nd, float p_P0, float p_P1, float p_P2, float p_P3, float p_T)
        {
            float[] coeffs = new float[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, out p_Derivative2nd, coeffs, p_T);
        }

        public static void Evaluate(out float p_Value, out float p_Derivative1st, float p_P0, float p_P1, float p_P2, float p_P3, float p_T)
        {
            float[] coeffs = new float[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, coeffs, p_T);
        }

        public static void Evaluate(out float p_Value, float p_P0, float p_P1, float p_P2, float p_P3, float p_T)
        {
            float[] coeffs = new float[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, coeffs, p_T);
        }

        /// <summary>
        /// Scalar float core. Example with P = 0, 1, 2, 3 (evenly spaced) at t = 0.5: the value is
        /// 1.5, the first derivative is 3 (equal to 3·step for evenly spaced points), and the
        /// second derivative is 0.
        /// </summary>
        public static void Evaluate(out float p_Value, out float p_Derivative1st, out float p_Derivative2nd, float[] p_Coeffs, float p_T)
        {
            float tSquared = p_T * p_T;
            float oneMinusT = 1f - p_T;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float weight0 = oneMinusTSquared * oneMinusT;
            float threeOneMinusTSquared = oneMinusTSquared * 3f;
            float weight1 = threeOneMinusTSquared * p_T;
            float weight2 = oneMinusT * 3f * tSquared;
            float weight3 = tSquared * p_T;
            float sixOneMinusT = oneMinusT * 6f;
            float slopeWeight12 = sixOneMinusT * p_T;
            float slopeWeight23 = tSquared * 3f;
            float curveWeight123 = p_T * 6f;
            // The terms are summed in the order P1, P0, P2, P3. Changing the order can change the
            // float rounding in the last bits.
            p_Value = p_Coeffs[1] * weight1 + p_Coeffs[0] * weight0 + p_Coeffs[2] * weight2 + p_Coeffs[3] * weight3;
            float coeff2 = p_Coeffs[2];
            float coeff1 = p_Coeffs[1];
            // Differences of neighbouring points are weighted 3(1-t)^2, 6(1-t)t and 3t^2. These
            // weights sum to 3 for every t, so evenly spaced points give a constant slope.
            p_Derivative1st = (coeff1 - p_Coeffs[0]) * threeOneMinusTSquared + (coeff2 - coeff1) * slopeWeight12 + (p_Coeffs[3] - coeff2) * slopeWeight23;
            coeff2 = p_Coeffs[2];
            coeff1 = p_Coeffs[1];
            // The bracketed groups are (P1 - 2P2 + P3) and (P0 - 2P1 + P2), weighted 6t and
            // 6(1-t).
            p_Derivative2nd = (p_Coeffs[3] - coeff2 * 2f + coeff1) * curveWeight123 + (p_Coeffs[0] + (coeff2 - coeff1 * 2f)) * sixOneMinusT;
        }

        public static void Evaluate(out float p_Value, out float p_Derivative1st, float[] p_Coeffs, float p_T)
        {
            float tSquared = p_T * p_T;
            float oneMinusT = 1f - p_T;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float weight0 = oneMinusTSquared * oneMinusT;
            float threeOneMinusTSquared = oneMinusTSquared * 3f;
            float weight1 = threeOneMinusTSquared * p_T;
            float weight2 = oneMinusT * 3f * tSquared;
            float weight3 = tSquared * p_T;
            float slopeWeight12 = oneMinusT * 6f * p_T;
            float slopeWeight23 = tSquared * 3f;
            p_Value = p_Coeffs[1] * weight1 + p_Coeffs[0] * weight0 + p_Coeffs[2] * weight2 + p_Coeffs[3] * weight3;
            float coeff2 = p_Coeffs[2];
            float coeff1 = p_Coeffs[1];
            p_Derivative1st = (coeff1 - p_Coeffs[0]) * threeOneMinusTSquared + (coeff2 - coeff1) * slopeWeight12 + (p_Coeffs[3] - coeff2) * slopeWeight23;
        }

        public static void Evaluate(out float p_Value, float[] p_Coeffs, float p_T)
        {
            float tSquared = p_T * p_T;
            float oneMinusT = 1f - p_T;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float weight0 = oneMinusTSquared * oneMinusT;
            float weight1 = oneMinusTSquared * 3f * p_T;
            float weight2 = oneMinusT * 3f * tSquared;
            float weight3 = tSquared * p_T;
            p_Value = p_Coeffs[1] * weight1 + p_Coeffs[0] * weight0 + p_Coeffs[2] * weight2 + p_Coeffs[3] * weight3;
        }

        public static void Evaluate(out double p_Value, out double p_Derivative1st, out double p_Derivative2nd, double p_P0, double p_P1, double p_P2, double p_P3, double p_T)
        {
            double[] coeffs = new double[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, out p_Derivative2nd, coeffs, p_T);
        }

        public static void Evaluate(out double p_Value, out double p_Derivative1st, double p_P0, double p_P1, double p_P2, double p_P3, double p_T)
        {
            double[] coeffs = new double[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, out p_Derivative1st, coeffs, p_T);
        }

        public static void Evaluate(out double p_Value, double p_P0, double p_P1, double p_P2, double p_P3, double p_T)
        {
            double[] coeffs = new double[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            Evaluate(out p_Value, coeffs, p_T);
        }

        /// <summary>
        /// Double scalar core. Everything stays in double with no float casts, unlike the Vector3d
        /// overloads.
        /// </summary>
        public static void Evaluate(out double p_Value, out double p_Derivative1st, out double p_Derivative2nd, double[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            double threeOneMinusTSquared = oneMinusTSquared * 3.0;
            p_Value = p_Coeffs[1] * (threeOneMinusTSquared * p_T) + p_Coeffs[0] * (oneMinusTSquared * oneMinusT) + p_Coeffs[2] * (oneMinusT * 3.0 * tSquared) + p_Coeffs[3] * (tSquared * p_T);
            double coeff2 = p_Coeffs[2];
            double coeff1 = p_Coeffs[1];
            double sixOneMinusT = oneMinusT * 6.0;
            // sixOneMinusT·t is the middle slope weight. sixOneMinusT is kept for the second
            // derivative below.
            p_Derivative1st = (coeff1 - p_Coeffs[0]) * threeOneMinusTSquared + sixOneMinusT * p_T * (coeff2 - coeff1) + (p_Coeffs[3] - coeff2) * (tSquared * 3.0);
            coeff1 = p_Coeffs[1];
            coeff2 = p_Coeffs[2];
            p_Derivative2nd = (p_Coeffs[3] - coeff2 * 2.0 + coeff1) * (p_T * 6.0) + (p_Coeffs[0] + (coeff2 - coeff1 * 2.0)) * sixOneMinusT;
        }

        public static void Evaluate(out double p_Value, out double p_Derivative1st, double[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            double threeOneMinusTSquared = oneMinusTSquared * 3.0;
            p_Value = p_Coeffs[1] * (threeOneMinusTSquared * p_T) + p_Coeffs[0] * (oneMinusTSquared * oneMinusT) + p_Coeffs[2] * (oneMinusT * 3.0 * tSquared) + p_Coeffs[3] * (tSquared * p_T);
            double coeff2 = p_Coeffs[2];
            double coeff1 = p_Coeffs[1];
            p_Derivative1st = (coeff1 - p_Coeffs[0]) * threeOneMinusTSquared + oneMinusT * 6.0 * p_T * (coeff2 - coeff1) + (p_Coeffs[3] - coeff2) * (tSquared * 3.0);
        }

        /// <summary>
        /// Value-only double scalar version. It needs at least four entries in p_Coeffs.
        /// </summary>
        public static void Evaluate(out double p_Value, double[] p_Coeffs, double p_T)
        {
            double tSquared = p_T * p_T;
            double oneMinusT = 1.0 - p_T;
            double oneMinusTSquared = oneMinusT * oneMinusT;
            p_Value = p_Coeffs[1] * (oneMinusTSquared * 3.0 * p_T) + p_Coeffs[0] * (oneMinusTSquared * oneMinusT) + p_Coeffs[2] * (oneMinusT * 3.0 * tSquared) + p_Coeffs[3] * (tSquared * p_T);
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector3d p_Derivative1st, Vector3d p_P0, Vector3d p_P1, Vector3d p_P2, Vector3d p_P3, double p_T)
        {
            Vector3d[] coeffs = new Vector3d[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative1st(out p_Derivative1st, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector3d p_Derivative1st, Vector3d[] p_Coeffs, double p_T)
        {
            // Only 1-t is precomputed. The three slope weights are formed inline, and each is cast
            // to float before scaling the Vector3d differences.
            double oneMinusT = 1.0 - p_T;
            Vector3d delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector3d slope23 = (double)(float)(p_T * 3.0 * p_T) * delta23;
            Vector3d delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector3d slope12 = (double)(float)(oneMinusT * 6.0 * p_T) * delta12;
            Vector3d delta01 = p_Coeffs[1] - p_Coeffs[0];
            // At t = 0 only this term remains, giving 3(P1-P0), the tangent at the start point.
            Vector3d derivative1st = (double)(float)(oneMinusT * 3.0 * oneMinusT) * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector3 p_Derivative1st, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, float p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative1st(out p_Derivative1st, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector3 p_Derivative1st, Vector3[] p_Coeffs, float p_T)
        {
            // The three slope weights sum to 3 for any t. Example at t = 0.5: 0.75 + 1.5 + 0.75.
            float oneMinusT = 1f - p_T;
            float slopeWeight01 = oneMinusT * 3f * oneMinusT;
            float slopeWeight12 = oneMinusT * 6f * p_T;
            float slopeWeight23 = p_T * 3f * p_T;
            Vector3 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector3 slope23 = slopeWeight23 * delta23;
            Vector3 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector3 slope12 = slopeWeight12 * delta12;
            Vector3 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector3 derivative1st = slopeWeight01 * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector3 p_Derivative1st, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, double p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative1st(out p_Derivative1st, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector3 p_Derivative1st, Vector3[] p_Coeffs, double p_T)
        {
            // Weights are computed in double and narrowed to float, because Vector3 is scaled by a
            // float.
            double oneMinusT = 1.0 - p_T;
            Vector3 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector3 slope23 = (float)(p_T * 3.0 * p_T) * delta23;
            Vector3 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector3 slope12 = (float)(oneMinusT * 6.0 * p_T) * delta12;
            Vector3 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector3 derivative1st = (float)(oneMinusT * 3.0 * oneMinusT) * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector2 p_Derivative1st, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, float p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative1st(out p_Derivative1st, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector2 p_Derivative1st, Vector2[] p_Coeffs, float p_T)
        {
            // Vector2 first derivative with a float t. p_Coeffs must hold at least four entries.
            float oneMinusT = 1f - p_T;
            float slopeWeight01 = oneMinusT * 3f * oneMinusT;
            float slopeWeight12 = oneMinusT * 6f * p_T;
            float slopeWeight23 = p_T * 3f * p_T;
            Vector2 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector2 slope23 = slopeWeight23 * delta23;
            Vector2 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector2 slope12 = slopeWeight12 * delta12;
            Vector2 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector2 derivative1st = slopeWeight01 * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector2 p_Derivative1st, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, double p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative1st(out p_Derivative1st, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out Vector2 p_Derivative1st, Vector2[] p_Coeffs, double p_T)
        {
            // Vector2 first derivative with a double t. Each weight is cast to float before use.
            double oneMinusT = 1.0 - p_T;
            Vector2 delta23 = p_Coeffs[3] - p_Coeffs[2];
            Vector2 slope23 = (float)(p_T * 3.0 * p_T) * delta23;
            Vector2 delta12 = p_Coeffs[2] - p_Coeffs[1];
            Vector2 slope12 = (float)(oneMinusT * 6.0 * p_T) * delta12;
            Vector2 delta01 = p_Coeffs[1] - p_Coeffs[0];
            Vector2 derivative1st = (float)(oneMinusT * 3.0 * oneMinusT) * delta01 + slope12 + slope23;
            p_Derivative1st = derivative1st;
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out float p_Derivative1st, float p_P0, float p_P1, float p_P2, float p_P3, float p_T)
        {
            float[] coeffs = new float[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative1st(out p_Derivative1st, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out float p_Derivative1st, float[] p_Coeffs, float p_T)
        {
            // Scalar float first derivative. P1 and P2 appear in two differences each, so they are
            // read once into locals.
            float oneMinusT = 1f - p_T;
            float slopeWeight01 = oneMinusT * 3f * oneMinusT;
            float slopeWeight12 = oneMinusT * 6f * p_T;
            float slopeWeight23 = p_T * 3f * p_T;
            float coeff2 = p_Coeffs[2];
            float coeff1 = p_Coeffs[1];
            p_Derivative1st = (coeff1 - p_Coeffs[0]) * slopeWeight01 + (coeff2 - coeff1) * slopeWeight12 + (p_Coeffs[3] - coeff2) * slopeWeight23;
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out double p_Derivative1st, double p_P0, double p_P1, double p_P2, double p_P3, double p_T)
        {
            double[] coeffs = new double[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative1st(out p_Derivative1st, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 1st derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative1st">The result 1st derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative1st(out double p_Derivative1st, double[] p_Coeffs, double p_T)
        {
            // Double scalar first derivative. At t = 1 only (P3-P2)·3 remains.
            double oneMinusT = 1.0 - p_T;
            double coeff1 = p_Coeffs[1];
            double coeff2 = p_Coeffs[2];
            p_Derivative1st = (coeff1 - p_Coeffs[0]) * (oneMinusT * 3.0 * oneMinusT) + oneMinusT * 6.0 * p_T * (coeff2 - coeff1) + (p_Coeffs[3] - coeff2) * (p_T * 3.0 * p_T);
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector3d p_Derivative2nd, Vector3d p_P0, Vector3d p_P1, Vector3d p_P2, Vector3d p_P3, double p_T)
        {
            Vector3d[] coeffs = new Vector3d[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative2nd(out p_Derivative2nd, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector3d p_Derivative2nd, Vector3d[] p_Coeffs, double p_T)
        {
            // The second derivative does not depend on t^2, so only the two linear weights 6t and
            // 6(1-t) are needed.
            Vector3d twiceP2 = 2.0 * p_Coeffs[2];
            Vector3d second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector3d curve123 = (double)(float)(p_T * 6.0) * second123;
            Vector3d twiceP1 = 2.0 * p_Coeffs[1];
            Vector3d second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            // At t = 0 this gives 6(P0 - 2P1 + P2). The float cast on the weight applies as in the
            // other Vector3d overloads.
            Vector3d derivative2nd = (double)(float)((1.0 - p_T) * 6.0) * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector3 p_Derivative2nd, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, float p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative2nd(out p_Derivative2nd, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector3 p_Derivative2nd, Vector3[] p_Coeffs, float p_T)
        {
            // The two weights always sum to 6. Example at t = 0.25: 4.5 and 1.5.
            float sixOneMinusT = (1f - p_T) * 6f;
            float sixT = p_T * 6f;
            Vector3 twiceP2 = 2f * p_Coeffs[2];
            Vector3 second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector3 curve123 = sixT * second123;
            Vector3 twiceP1 = 2f * p_Coeffs[1];
            Vector3 second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            Vector3 derivative2nd = sixOneMinusT * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector3 p_Derivative2nd, Vector3 p_P0, Vector3 p_P1, Vector3 p_P2, Vector3 p_P3, double p_T)
        {
            Vector3[] coeffs = new Vector3[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative2nd(out p_Derivative2nd, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector3 p_Derivative2nd, Vector3[] p_Coeffs, double p_T)
        {
            // Vector3 second derivative with a double t. Weights are narrowed to float before
            // scaling.
            Vector3 twiceP2 = 2f * p_Coeffs[2];
            Vector3 second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector3 curve123 = (float)(p_T * 6.0) * second123;
            Vector3 twiceP1 = 2f * p_Coeffs[1];
            Vector3 second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            Vector3 derivative2nd = (float)((1.0 - p_T) * 6.0) * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector2 p_Derivative2nd, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, float p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative2nd(out p_Derivative2nd, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector2 p_Derivative2nd, Vector2[] p_Coeffs, float p_T)
        {
            // Vector2 second derivative. It is the same as the Vector3 version apart from the
            // vector type.
            float sixOneMinusT = (1f - p_T) * 6f;
            float sixT = p_T * 6f;
            Vector2 twiceP2 = 2f * p_Coeffs[2];
            Vector2 second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector2 curve123 = sixT * second123;
            Vector2 twiceP1 = 2f * p_Coeffs[1];
            Vector2 second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            Vector2 derivative2nd = sixOneMinusT * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector2 p_Derivative2nd, Vector2 p_P0, Vector2 p_P1, Vector2 p_P2, Vector2 p_P3, double p_T)
        {
            Vector2[] coeffs = new Vector2[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative2nd(out p_Derivative2nd, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out Vector2 p_Derivative2nd, Vector2[] p_Coeffs, double p_T)
        {
            // Vector2 second derivative with a double t. Weights are narrowed to float.
            Vector2 twiceP2 = 2f * p_Coeffs[2];
            Vector2 second123 = p_Coeffs[3] - twiceP2 + p_Coeffs[1];
            Vector2 curve123 = (float)(p_T * 6.0) * second123;
            Vector2 twiceP1 = 2f * p_Coeffs[1];
            Vector2 second012 = p_Coeffs[2] - twiceP1 + p_Coeffs[0];
            Vector2 derivative2nd = (float)((1.0 - p_T) * 6.0) * second012 + curve123;
            p_Derivative2nd = derivative2nd;
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out float p_Derivative2nd, float p_P0, float p_P1, float p_P2, float p_P3, float p_T)
        {
            float[] coeffs = new float[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative2nd(out p_Derivative2nd, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out float p_Derivative2nd, float[] p_Coeffs, float p_T)
        {
            // Scalar float second derivative. Evenly spaced points give 0, because both bracketed
            // differences vanish.
            float sixOneMinusT = (1f - p_T) * 6f;
            float sixT = p_T * 6f;
            float coeff2 = p_Coeffs[2];
            float coeff1 = p_Coeffs[1];
            p_Derivative2nd = (p_Coeffs[3] - coeff2 * 2f + coeff1) * sixT + (p_Coeffs[0] + (coeff2 - coeff1 * 2f)) * sixOneMinusT;
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_P0">The P0 - control point.</param>
        /// <param name="p_P1">The P1 - control point.</param>
        /// <param name="p_P2">The P2 - control point.</param>
        /// <param name="p_P3">The P3 - control point.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out double p_Derivative2nd, double p_P0, double p_P1, double p_P2, double p_P3, double p_T)
        {
            double[] coeffs = new double[4]
            {
                p_P0,
                p_P1,
                p_P2,
                p_P3
            };
            EvaluateDerivative2nd(out p_Derivative2nd, coeffs, p_T);
        }

        /// <summary>
        /// Calculates the 2nd derivative of Bezier3-Curve.
        /// </summary>
        /// <param name="p_Derivative2nd">The result 2nd derivative.</param>
        /// <param name="p_Coeffs">The Coefficiants of the Bezier3-Curve interpolation function.</param>
        /// <param name="p_T">The t - parameter indicating the interpolation value of the Bezier-Curve in the interval [0,1].</param>
        public static void EvaluateDerivative2nd(out double p_Derivative2nd, double[] p_Coeffs, double p_T)
        {
            double coeff1 = p_Coeffs[1];
            double coeff2 = p_Coeffs[2];
            // Double scalar second derivative. The terms are summed with the (1-t) group first;
            // the result is the same formula as the float version.
            p_Derivative2nd = (p_Coeffs[0] + (coeff2 - coeff1 * 2.0)) * ((1.0 - p_T) * 6.0) + (p_Coeffs[3] - coeff2 * 2.0 + coeff1) * (p_T * 6.0);
        }
    }
}
