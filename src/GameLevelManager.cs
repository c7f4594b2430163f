/*
 * Holds the serialized, ordered list of level groups. A group's position in the list is the group
 * ID that GameLevel uses to look up group scenes and next levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLevelManager : MonoBehaviour {

    [SerializeField]
    [HideInInspector]
    private List<GameLevelGroup> m_groups = new List<GameLevelGroup>();

    public int groupCount
    {
        get
        {
            return m_groups.Count;
        }
    }

    /// <summary>
    /// Builds one display name per group in list order, using "Unnamed" for null or empty names.
    /// </summary>
    public string[] groupNames
    {
        get
        {
            string[] names = new string[m_groups.Count];
            for (int i = 0; i < groupCount; i++)
            {
                if (!string.IsNullOrEmpty(m_groups[i].name))
                {
                    names[i] = m_groups[i].name;
                }
                else
                {
                    names[i] = "Unnamed";
                }
            }
            return names;
        }
    }

    [HideInInspector]
    public List<string> aiNames=new List<string>();

    public void AddGroup()
    {
        m_groups.Add(new GameLevelGroup());
    }
    /// <summary>
    /// Removing a group shifts every later group down one index, which changes the IDs that levels
    /// use for them.
    /// </summary>
    public void RemoveGroup(GameLevelGroup removeGroup)
    {
        if (m_groups.Contains(removeGroup))
        {
            m_groups.Remove(removeGroup);
        }
    }

    public GameLevelGroup GetGroup(int index)
    {
        // Indexes at or past groupCount give null.
        if (index < groupCount)
        {
            return m_groups[index];
        }
        return null;
    }

}
