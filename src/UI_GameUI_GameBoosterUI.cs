/*
 * Handles one booster button in the HUD. Start loads the booster's stored count and grays the
 * button out when none are left. Update keeps the count label current while it is shown.
 * UseBooster works once per scene: it sets the matching flag in
 * GameController.instance.gamingData, removes one from the count, grays the button and refuses any
 * later call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI_GameBoosterUI : MonoBehaviour
{
    public GUI_Button button;
    public ShootingGameBooster booster;
    public GameObject countUI;
    public Text countText;
    public Image icon;

    GUI_Materials guiMaterials;
    /// <summary>
    /// Turns false when Start finds a count of 0 or less, or after one use.
    /// </summary>
    bool haveBooster = true;
	// Use this for initialization
	void Start ()
    {
        guiMaterials = GetComponent<GUI_Materials>();
        booster.Load();

        // When count is 0 or less the count label is hidden, so Update stops rewriting it.
        if (booster.count <= 0)
        {
            countUI.SetActive(false);
            haveBooster = false;
            guiMaterials.SetGrayShader();
        }

        icon.sprite = booster.icon;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (countUI.activeSelf)
        {
            countText.text = booster.count.ToString();
        }
    }

    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        button.SetNewListener(clickEvent);
    }

    public void SetGrayShader()
    {
        guiMaterials.SetGrayShader();
    }

    public bool UseBooster()
    {
        if (!haveBooster)
        {
            return false;
        }
        switch (booster.type)
        {
            case ShootingGameBooster.BoosterType.ClearWind:
                GameController.instance.gamingData.useClearWind = true;
                break;
            case ShootingGameBooster.BoosterType.MaxZoom:
                GameController.instance.gamingData.useMaxZoom = true;
                break;
            case ShootingGameBooster.BoosterType.ScoreBouns:
                GameController.instance.gamingData.useScoreBouns = true;
                break;
        }
        // The count label stays visible after a use, so Update then shows the reduced count.
        booster.ChangeCount(-1);
        SetGrayShader();
        haveBooster = false;
        return true;
    }
}
