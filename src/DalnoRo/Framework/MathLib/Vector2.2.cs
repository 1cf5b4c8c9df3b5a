namespace DalnoRo.Framework.MathLib
{
    public partial struct Vector2
    {
        /// <summary>
        /// Transforms the point (X, Y, 0, 1) as a row vector by the matrix.
        /// </summary>
        public static void Transform(ref Vector2 vector, ref Matrix transformation, ref Vector4 result)
        {
            float x = vector.X;
            float y = vector.Y;
            result.X = (x * transformation.M11) + (y * transformation.M21) + transformation.M41;
            result.Y = (x * transformation.M12) + (y * transformation.M22) + transformation.M42;
            result.Z = (x * transformation.M13) + (y * transformation.M23) + transformation.M43;
            result.W = (x * transformation.M14) + (y * transformation.M24) + transformation.M44;
        }
        public static Vector4 Transform(Vector2 vector, Matrix transformation)
        {
            Vector4 result = new Vector4();
            Transform(ref vector, ref transformation, ref result);
            return result;
        }
    }
}
