/*
 * One booster kind, whose owned count is stored in PlayerPrefs under "BoosterCount" plus the enum
 * name, for example "BoosterCountClearWind".
 */
using UnityEngine;

public class ShootingGameBooster : MonoBehaviour {

    public enum BoosterType
    {
        ClearWind,
        MaxZoom,
        ScoreBouns,
    }

    public BoosterType type;

    public Sprite icon;

    /// <summary>
    /// Stays 0 until Load reads the saved value.
    /// </summary>
    int m_count;
    public int count
    {
        get
        {
            return m_count;
        }
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Applies a signed change, clamps at zero and saves at once: 3 plus -5 gives 0.
    /// </summary>
    public void ChangeCount(int changeValue)
    {
        m_count += changeValue;
        m_count = m_count < 0 ? 0 : m_count;
        Save();
    }

    public void Load()
    {
        m_count = PlayerPrefs.GetInt("BoosterCount" + type.ToString());
    }

    public void Save()
    {
        PlayerPrefs.SetInt("BoosterCount" + type.ToString(), m_count);
    }
}
