/// <summary>
/// Which of the level's limits applies: bulletLimit, timeLimit or goldLimit.
/// </summary>
public enum GameLevelLimitType
{
    Bullet,
    Time,
    Gold,
}
