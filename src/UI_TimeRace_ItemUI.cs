/*
 * Shows one level in the time-race list: its best score when passed, or a grayed lock naming the
 * prerequisite stage. It matches the online battle item except that the unlocked text holds
 * bestScore instead of goldLimit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TimeRace_ItemUI : MonoBehaviour
{

    public GameObject unlockUI;
    public GameObject lockUI;
    public Image levelIcon;
    public Text levelName;
    public Text bestScore;
    public Text lockText;

    /// <summary>
    /// Found in Awake, which runs during Instantiate for an active template, so it is ready when
    /// the list calls SetLevel.
    /// </summary>
    private GUI_Materials gui_Materials;
    private GameLevel m_level;

    public GameLevel level
    {
        get
        {
            return m_level;
        }
    }

    private void Awake()
    {
        gui_Materials = GetComponent<GUI_Materials>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetLevel(GameLevel setLevel)
    {
        setLevel.LoadData();
        m_level = setLevel;
        levelName.text = setLevel.levelName;
        levelIcon.sprite = setLevel.levelIcon_1024_256;

        if (setLevel.isPass)
        {
            unlockUI.SetActive(true);
            lockUI.SetActive(false);
            gui_Materials.CancelGrayShader();
            bestScore.text = setLevel.bestScore.ToString();
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);
            gui_Materials.SetGrayShader();
            if (setLevel.unlockPremise != null)
            {
                // The stage number is levelID plus one, e.g. levelID 0 shows Stage:1; with no
                // prerequisite the text is left unchanged.
                lockText.text = "Stage:" + (setLevel.unlockPremise.levelID + 1);
            }
        }
    }
}
