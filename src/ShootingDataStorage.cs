/*
 * Holds plain per-game state: score, shot count, elapsed time, round count, power-up flags and the
 * player whose turn it is. It also derives countdowns for a 60-second clock and for three rounds,
 * both floored at zero. The remaining classes hold stored data, and the bullet class carries a
 * wind resistance value.
 */
using UnityEngine;

/// <summary>
/// 
/// 射击数据
/// 
/// 当前游戏相关数据;
/// 本地储存数据;
/// 
/// </summary>
/// 
/// 

#region 游戏数据

/// <summary>
/// Gaming data.
/// </summary>
public class GamingData
{
    //游戏数值
    public int starLevel;
    public int gameScore;
    public int fireCount;
    public int bounsGold;
    public float gameTimeFloat;
    public float gamingStartTime;
    public int roundCount;
    public bool isNewBestScore;

    public bool useClearWind;
    public bool useMaxZoom;
    public bool useScoreBouns;

    //turn
    public ShootingPlayer currentPlayer;

    public int gameTime
    {
        get
        {
            return (int)gameTimeFloat;
        }
    }

    /// <summary>
    /// Whole seconds left of a 60-second limit, never below 0; e.g. gameTimeFloat 12.7 gives
    /// gameTime 12 and 48 left.
    /// </summary>
    public int gameTimeLeft
    {
        get
        {
            int timeLeft = 60 - gameTime;
            timeLeft = timeLeft < 0 ? 0 : timeLeft;
            return timeLeft;
        }
    }
    public float gameTimeFloatLeft
    {
        get
        {
            float timeLeft = 60f - gameTimeFloat;
            timeLeft = timeLeft < 0 ? 0 : timeLeft;
            return timeLeft;
        }
    }


    /// <summary>
    /// Rounds left out of three, never negative; roundCount 1 leaves 2, and 5 leaves 0.
    /// </summary>
    public int roundLeft
    {
        get
        {
            int roundLeft = 3 - roundCount;
            roundLeft = roundLeft < 0 ? 0 : roundLeft;
            return roundLeft;
        }
    }

    private int m_setID = 0;
    /// <summary>
    /// Only 0 and 1 are accepted; any other value is ignored and the previous ID is kept.
    /// </summary>
    public int setID
    {
        get
        {
            return m_setID;
        }
        set
        {
            if (value >= 0 && value < 2)
            {
                m_setID = value;
            }
        }
    }
    public int setFireCount = 0;
}

#endregion

#region 储存数据

public class ShootingGunData : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}

public class ShootingBulletData
{
    public float windResistance;

    public ShootingBulletData()
    {

    }
}


#endregion
