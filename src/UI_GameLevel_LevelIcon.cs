/*
 * Draws one entry in the level list. SetLevel loads the level's saved data and keeps the level for
 * getLevel. It then switches between the unlocked view (number, star sprite, normal shader) and
 * the locked view (gray shader). Clicks go through the GUI_Button on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameLevel_LevelIcon : MonoBehaviour
{
    public Text levelText;
    public Image starLevel;
    public Sprite[] starLevelSprite;

    public GameObject unlockUI;
    public GameObject lockUI;


    GameLevel m_Level;
    public GameLevel getLevel
    {
        get
        {
            return m_Level;
        }
    }

    GUI_Button button;
    GUI_Materials gui_Materials;
    void Awake()
    {
        button = GetComponent<GUI_Button>();
        gui_Materials = GetComponent<GUI_Materials>();
    }
    // Use this for initialization
    public void SetLevel(GameLevel level)
    {
        level.LoadData();

        this.m_Level = level;

        if (level.isPass)
        {
            unlockUI.SetActive(true);
            lockUI.SetActive(false);
            // levelID is zero-based, so it is shown one-based: levelID 0 displays "1".
            levelText.text = (level.levelID + 1).ToString();
            // A starCount of 1..N selects sprite 0..N-1. Zero stars hides the star image, and
            // counts beyond the array leave the current sprite unchanged.
            int star = level.starCount - 1;
            if (star >= 0 && star < starLevelSprite.Length)
            {
                starLevel.sprite = starLevelSprite[star];
            }
            if (level.starCount == 0)
            {
                starLevel.gameObject.SetActive(false);
            }
            gui_Materials.CancelGrayShader();
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);
            gui_Materials.SetGrayShader();
        }
    }

    //EventClick
    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        // The button is fetched here as well, in case Awake has not run yet, for example when the
        // instance is inactive.
        if (button == null)
            button = GetComponent<GUI_Button>();
        button.SetNewListener(clickEvent);
    }
}
