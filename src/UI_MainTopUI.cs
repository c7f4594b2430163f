/*
 * Runs the main menu's top bar. It shows the player's gold, re-read every frame so changes made
 * elsewhere appear at once. It also wires the setting, more-games and free-coin buttons; free-coin
 * opens the Store tab through buttonGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MainTopUI : MonoBehaviour
{
    public Text goldText;
    public GUI_Button settingButton;
    public GUI_Button moreGameButton;
    public GUI_Button freeCoinButton;

    public UI_ButtonTabGroup buttonGroup;

    // Use this for initialization
    void Start ()
    {
        settingButton.SetNewListener(settingButton_OnClick);
        moreGameButton.SetNewListener(moreGameButton_OnClick);
        freeCoinButton.SetNewListener(freeCoinButton_OnClick);
    }
	
	// Update is called once per frame
	void Update ()
    {
        goldText.text = PlayerDataManager.inter.gold.ToString();
    }

    void settingButton_OnClick(GameObject go)
    {
    }

    void moreGameButton_OnClick(GameObject go)
    {
    }

    void freeCoinButton_OnClick(GameObject go)
    {
        buttonGroup.ShowUI(UI_ButtonTab.UIType.Store);
    }
}
