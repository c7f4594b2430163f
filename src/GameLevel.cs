/*
 * Holds one level's designer settings and its saved progress. The settings cover limits, wind,
 * targets, scene and star thresholds. Progress is read from and written to PlayerPrefs under keys
 * built from the group ID and the level's index within its group. The pass state either mirrors a
 * prerequisite level, is forced by isDefulPass, or comes from separate editor and player fields.
 * The serialized GameLevelManager finds the group scene and the next level by using myGroupID as a
 * group index and levelInGroupID as a level index.
 */
using UnityEngine;

public class GameLevel : MonoBehaviour {

    [HideInInspector]
    public bool isDefulPass;

    /// <summary>
    /// Checked in order: a prerequisite level decides alone, reloading its saved data on every
    /// read, which recurses if it has its own prerequisite. Otherwise isDefulPass forces true.
    /// Otherwise the editor field or the player field is returned. So while a prerequisite is set,
    /// values written through the setter are never read back here.
    /// </summary>
    public bool isPass
    {
        get
        {
            if (unlockPremise!= null)
            {
                unlockPremise.LoadData();
                if (unlockPremise.isPass)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if (isDefulPass)
            {
                return true;
            }
            if (Application.isEditor)
            {
                return _isPassEditor;
            }
            else
            {
                return _isPassRun;
            }
        }

        // Writes only the field that matches where the code runs, so play in the editor and a
        // built player keep separate pass flags.
        set
        {
            if (Application.isEditor)
            {
                _isPassEditor = value;
            }
            else
            {
                _isPassRun = value;
            }
        }
    }
    [HideInInspector]
    [SerializeField]
    private bool _isPassRun;
    [HideInInspector]
    [SerializeField]
    private bool _isPassEditor;
    [HideInInspector]
    [SerializeField]
    private ShootingGameMode m_gameMode;
    [HideInInspector]
    [SerializeField]
    private GameLevelManager m_levelManager;
    [HideInInspector]
    [SerializeField]
    private int m_myGroupID;
    [HideInInspector]
    [SerializeField]
    private int m_levelID;
    [HideInInspector]
    [SerializeField]
    private int m_levelInGroupID;
    [HideInInspector]
    [SerializeField]
    private int m_bestScore;
    /// <summary>
    /// Score thresholds for one, two and three stars, indexed by star count minus one.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private int[] starScores = new int[3];

    /// <summary>
    /// Not serialized, so it stays 0 until GetStar or LoadData reads the saved count.
    /// </summary>
    [HideInInspector]
    private int m_starCount;

    [HideInInspector]
    [SerializeField]
    [Range(20, 130)]
    private int m_targetDistance = 20;

    [HideInInspector]
    [SerializeField]
    private GameLevel m_unlockPremise;
    [HideInInspector]
    [SerializeField]
    private string m_levelName;
    [HideInInspector]
    [SerializeField]
    private string m_sceneName;
    [HideInInspector]
    [SerializeField]
    private GameLevelLimitType m_limitType;
    [HideInInspector]
    [SerializeField]
    private int m_bulletLimit;
    [HideInInspector]
    [SerializeField]
    private int m_timeLimit;
    [HideInInspector]
    [SerializeField]
    private int m_goldLimit;

    [HideInInspector]
    [SerializeField]
    private ShootingTargetSetting m_targetSetting;

    [HideInInspector]
    [SerializeField]
    private bool m_haveWind;

    [HideInInspector]
    [SerializeField]
    private float m_minWindIntensity = 0.5f;
    [HideInInspector]
    [SerializeField]
    private float m_maxWindIntensity = 1f;

    [HideInInspector]
    [SerializeField]
    private Sprite m_levelIcon_1024_256;


    public ShootingGameMode gameMode
    {
        get {
            return m_gameMode;
        }
    }
    public int myGroupID {
        get
        {
            return m_myGroupID;
        }
        set
        {
            m_myGroupID = value;
        }
    }
    public int levelID {
        get
        {
            return m_levelID;
        }
        set
        {
            m_levelID = value;
        }
    }
    public int levelInGroupID {
        get
        {
            return m_levelInGroupID;
        }
        set
        {
            m_levelInGroupID = value;
        }
    }

    public int bestScore
    {
        get
        {
            return m_bestScore;
        }
    }
    /// <summary>
    /// 获得星星个数0,1,2,3
    /// </summary>
    public int starCount
    {
        get
        {
            return m_starCount;
        }
    }
    /// <summary>
    /// 是否有解锁关前提
    /// </summary>
    public GameLevel unlockPremise
    {
        get
        {
            return m_unlockPremise;
        }
    }

    public string levelName
    {
        get
        {
            return m_levelName;
        }
    }
    public string sceneName {
        get
        {
            return m_sceneName;
        }
    }
    public GameLevelLimitType limitType
    {
        get
        {
            return m_limitType;
        }
    }
    public int bulletLimit
    {
        get
        {
            return m_bulletLimit;
        }
    }
    public int timeLimit
    {
        get
        {
            return m_timeLimit;
        }
    }
    public int goldLimit
    {
        get
        {
            return m_goldLimit;
        }
    }
    /// <summary>
    /// 目标距离
    /// </summary>
    public int targetDistance
    {
        get
        {
            return m_targetDistance;
        }
    }

    public ShootingTargetSetting targetSetting
    {
        get
        {
            return m_targetSetting;
        }
    }

    public bool haveWind
    {
        get
        {
            return m_haveWind;
        }
    }

    public float minWindIntensity
    {
        get
        {
            return m_minWindIntensity;
        }
    }
    public float maxWindIntensity
    {
        get
        {
            return m_maxWindIntensity;
        }
    }

    public Sprite levelIcon_1024_256
    {
        get
        {
            return m_levelIcon_1024_256;
        }
    }

    /// <summary>
    /// 获得对应1,2,3 分星的分数
    /// 当输入4会返回0
    /// </summary>
    /// <param name="star">1,2,3</param>
    /// <returns></returns>
    public int GetStarScore(int star)
    {
        // Star 1 reads index 0 and star 3 reads index 2. Star 0 (index -1) or star 4 (index 3)
        // fails the bounds check and gives 0.
        int index = star - 1;
        if (index < starScores.Length && index>=0)
        {
            return starScores[index];
        }
        return 0;
    }

    /// <summary>
    /// 关卡组的sceneName
    /// </summary>
    public string groupSceneName
    {
        get
        {
            // An ID at or past groupCount yields an empty string.
            if (myGroupID < m_levelManager.groupCount)
            {
                return m_levelManager.GetGroup(myGroupID).sceneName;
            }
            return string.Empty;
        }
    }

    public string loadSceneName
    {
        get
        {
            // The level's own scene wins and the group's scene is the fallback; empty means
            // neither is set.
            if (!string.IsNullOrEmpty(sceneName))
            {
                return sceneName;
            }
            else if(!string.IsNullOrEmpty(groupSceneName))
            {
                return groupSceneName;
            }
            return string.Empty;
        }
    }


    /// <summary>
    /// Refreshes the cached star count, pass flag and best score from PlayerPrefs. SetStar and
    /// SetBestScore compare against these caches, so call this first.
    /// </summary>
    public void LoadData()
    {
        GetStar();
        GetPass();
        GetBestScore();
    }

    /// <summary>
    /// 获取下一关卡
    /// </summary>
    public GameLevel GetNextLevel()
    {
        // Returns null when there is no manager, when this is the last level of the last group, or
        // when the next group has no levels.
        if (m_levelManager != null)
        {
            GameLevelGroup group = m_levelManager.GetGroup(myGroupID);
            // Example: levelInGroupID 2 in a group of 3 levels gives 3, which is not below 3. The
            // first level of group myGroupID + 1 is then returned if that group exists.
            int nextLevelID = m_levelInGroupID + 1;
            if (nextLevelID < group.levelCount)
            {
                return group.GetLevel(nextLevelID);
            }
            else if(myGroupID < m_levelManager.groupCount-1)
            {
                group = m_levelManager.GetGroup(myGroupID + 1);
                if (group.levelCount > 0)
                {
                    return group.GetLevel(0);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 解锁关卡
    /// </summary>
    public void UnlockNextLevel()
    {
        GameLevel level = GetNextLevel();
        if (level != null)
        {
            // Writes only the next level's saved pass flag. That level's in-memory flag changes
            // when its GetPass or LoadData runs.
            level.SetPass();
        }
    }

    /// <summary>
    /// 获得关卡通关的星星数
    /// </summary>
    /// <returns></returns>
    public int GetStar()
    {
        // Key example: group 1, level 2 gives "StarCount:GroupID1LevelID2". Two levels with the
        // same group ID and in-group index share saved data. A missing key reads as 0.
        m_starCount = PlayerPrefs.GetInt("StarCount:GroupID" + myGroupID + "LevelID" + levelInGroupID);
        return m_starCount;
    }
    /// <summary>
    /// 关卡通关的星星数
    /// </summary>
    /// <param name="starC">最佳星星数</param>
    public void SetStar(int starC)
    {
        // Compares with the cached count, so the saved best is only respected after GetStar or
        // LoadData has run.
        if (starC > m_starCount)
        {
            PlayerPrefs.SetInt("StarCount:GroupID" + myGroupID + "LevelID" + levelInGroupID, starC);
            m_starCount = starC;
        }
    }
    /// <summary>
    /// 检测并获得关卡的通关状态
    /// </summary>
    /// <returns></returns>
    public bool GetPass()
    {
        // An unset key reads as an empty string and counts as not passed.
        string passData = PlayerPrefs.GetString("LevelPass:GroupID" + myGroupID + "LevelID" + levelInGroupID);
        if (passData == "True")
        {
            isPass = true;
        }
        else
        {
            isPass = false;
        }
        // Returns the getter's answer, which still gives precedence to a prerequisite level or
        // isDefulPass over the value just stored.
        return isPass;
    }
    /// <summary>
    /// 设置关卡的通关状态
    /// </summary>
    public void SetPass()
    {
        // Sets only the saved flag; the in-memory pass flag is untouched until GetPass runs.
        PlayerPrefs.SetString("LevelPass:GroupID" + myGroupID + "LevelID" + levelInGroupID, "True");
    }

    /// <summary>
    /// 检查并获得最佳关卡分数
    /// </summary>
    public void GetBestScore()
    {
        // A missing key gives 0.
        m_bestScore = PlayerPrefs.GetInt("LevelBestScore:GroupID" + myGroupID + "LevelID" + levelInGroupID);
    }
    /// <summary>
    /// 设置关卡最佳分数
    /// </summary>
    /// <param name="setBestScore"></param>
    /// <returns>是否保存新的记录</returns>
    public bool SetBestScore(int setBestScore)
    {
        // Strictly greater, so equalling the cached best returns false and saves nothing. As with
        // SetStar, the cache must be loaded first.
        if (setBestScore > m_bestScore)
        {
            PlayerPrefs.SetInt("LevelBestScore:GroupID" + myGroupID + "LevelID" + levelInGroupID, setBestScore);
            m_bestScore = setBestScore;
            return true;
        }
        return false;
    }
}
