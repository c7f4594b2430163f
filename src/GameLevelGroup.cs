using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡组: levels in order; a level's levelInGroupID is its index here.
/// </summary>
[System.Serializable]
public class GameLevelGroup
{
    public string name;
    public string sceneName;

    [SerializeField]
    [HideInInspector]
    private List<GameLevel> m_levels = new List<GameLevel>();

    public int levelCount
    {
        get
        {
            return m_levels.Count;
        }
    }

    public GameLevel GetLevel(int index)
    {
        // Returns null for an index at or past the level count.
        if (index < levelCount)
        {
            return m_levels[index];
        }
        return null;
    }
}
