/// <summary>
/// Three point kinds; None is 0, so a field that is never set holds None.
/// </summary>
public enum Cyvotor_BezierPointType
{
    None,
    Mirrored,
    Broken,
}
