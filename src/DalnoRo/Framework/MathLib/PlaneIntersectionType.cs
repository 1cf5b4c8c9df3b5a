namespace DalnoRo.Framework.MathLib
{
    public enum PlaneIntersectionType
    {
        Back,
        Front,
        Intersecting
    }
}
