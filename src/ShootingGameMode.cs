/// <summary>
/// The three ways to play: campaign levels, the 60-second time race and the duel.
/// </summary>
public enum ShootingGameMode
{
    GameLevel,
    TimeRace,
    OnlineBattle,
}
