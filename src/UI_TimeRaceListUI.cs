/*
 * Lists every level as a time-race item and loads the level's scene directly when an unlocked one
 * is clicked, with no network check or matching step. The chosen level is stored in
 * GameController.gameLevelPrefab before loading, and a level without a loadSceneName loads
 * GrassScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_TimeRaceListUI : Cyvotor_ComponentSingletonObject<UI_TimeRaceListUI> {

    public GameLevelManager levelManager;
    public UI_TimeRace_ItemUI itemUI;
    public Transform itemRoot;
    // Use this for initialization
    void Start()
    {

        // One item per level, group by group.
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            GameLevelGroup group = levelManager.GetGroup(i);
            for (int j = 0; j < group.levelCount; j++)
            {
                GameLevel level = group.GetLevel(j);
                UI_TimeRace_ItemUI ui = GetItemUI();
                ui.SetLevel(level);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    private UI_TimeRace_ItemUI GetItemUI()
    {
        GameObject go = GameObject.Instantiate(itemUI.gameObject, itemRoot);
        var ui = go.GetComponent<UI_TimeRace_ItemUI>();
        ui.GetComponent<GUI_Button>().SetNewListener(LevelIcon_OnClick);
        return ui;
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void LevelIcon_OnClick(GameObject go)
    {
        var ui = go.GetComponent<UI_TimeRace_ItemUI>();
        // Clicks on locked levels do nothing.
        if (ui.level.isPass)
        {
            GameController.gameLevelPrefab = ui.level;
            string sceneName = "GrassScene";
            if (!string.IsNullOrEmpty(ui.level.loadSceneName))
            {
                sceneName = ui.level.loadSceneName;
            }

            SceneManager.LoadScene(sceneName);
        }
    }
}
