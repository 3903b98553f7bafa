namespace GaldaBex.Components
{
    public enum TransformAxis
    {
        X,
        Y,
        Z
    }
}
