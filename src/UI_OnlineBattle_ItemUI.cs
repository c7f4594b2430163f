/*
 * Shows one level in the online battle list. A passed level shows its name, wide icon and gold
 * limit; any other level shows a grayed lock naming the stage it needs. The list calls SetLevel
 * once after instantiating the item and reads level back when it is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Android.GMS.Auth;
using SA.Android.Auth;
using SA.Android.RTM;
using SA.Android.GMS.Common;

public class UI_OnlineBattle_ItemUI : MonoBehaviour
{

    public GameObject unlockUI;
    public GameObject lockUI;
    public Image levelIcon;
    public Text levelName;
    public Text bestScore;
    public Text lockText;

    /// <summary>
    /// Taken in Awake, so SetLevel relies on a GUI_Materials on the same object.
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

    public void SetLevel(GameLevel setLevel)
    {
        // LoadData is called before any of the level's fields are read.
        setLevel.LoadData();
        m_level = setLevel;
        levelName.text = setLevel.levelName;
        levelIcon.sprite = setLevel.levelIcon_1024_256;

        if (setLevel.isPass)
        {
            unlockUI.SetActive(true);
            lockUI.SetActive(false);
            // The bestScore text is filled with goldLimit here.
            bestScore.text = setLevel.goldLimit.ToString();
            gui_Materials.CancelGrayShader();
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);
            gui_Materials.SetGrayShader();
            if (setLevel.unlockPremise != null)
            {
                // Shows the prerequisite's levelID plus one, e.g. levelID 2 reads Stage:3; with no
                // prerequisite the text keeps whatever it held before.
                lockText.text = "Stage:" + (setLevel.unlockPremise.levelID + 1);
            }
        }
    }
}
