namespace DalnoRo.Framework.MathLib
{
    public enum ContainmentType
    {
        Disjoint,
        Contains,
        Intersects
    }
}
