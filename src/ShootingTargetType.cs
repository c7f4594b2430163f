/// <summary>
/// Ring targets score by the band hit; Mesh targets give their flat score.
/// </summary>
public enum ShootingTargetType
{
    Ring,
    Mesh,
}
