/*
 * Pause menu that freezes game time while shown and restores normal speed when hidden. It hides
 * itself in Start, so the game begins at timeScale 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PauseUI : Cyvotor_ComponentSingletonObject<UI_PauseUI> {

    public GUI_Button mainButton;

    public GUI_Button restartButton;
    // Use this for initialization
    void Start()
    {
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        Hide();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void Show()
    {
        base.Show();
        // timeScale 0 halts scaled time until Hide sets it back to 1.
        Time.timeScale = 0;
    }

    public override void Hide()
    {
        base.Hide();
        Time.timeScale = 1;
    }

    private void mainButton_OnClick(GameObject go)
    {
        // Reuses the level-complete screen's main-menu handler, then hides so timeScale returns to
        // 1.
        UI_LevelCompleteUI.instance.mainButton_OnClick(go);
        Hide();
    }

    private void restartButton_OnClick(GameObject go)
    {
        // Restart only hides the menu and resumes time; this handler resets nothing else.
        Hide();
    }
}
