/// <summary>
/// The line that flashes on a ring's top when a ring fits into it; its alpha comes from
/// TransparentObject.
/// </summary>
public class FittingLine : TransparentObject
{
}
