namespace GaldaBex.Components
{
    public enum BendAxis
    {
        X,
        Y,
        Z
    }
}
