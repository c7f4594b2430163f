/*
 * Builds the level-select screen. Awake first makes one container per level group: group 0 uses
 * the scene's levelRoot, and the other groups get clones of it under levelGroupRoot. It then fills
 * each container with icons cloned from the levelIcon template. Each icon's click handler ignores
 * levels that are not passed. For a passed level it stores the level in
 * GameController.gameLevelPrefab and loads the level's scene, or "GrassScene" when none is set.
 * While filling, the last passed level found becomes the anchor for the lastFlash highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_GameLevelListUI : Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>
{
    public GameLevelManager levelManager;
    public UI_GameLevel_LevelIcon levelIcon;
    public Transform levelGroupRoot;
    public Transform levelRoot;
    public Transform lastFlash;
    int currentGroupID;
    /// <summary>
    /// This is static, so it keeps its value across scene loads. ShowGroup sets it to the index of
    /// the last group that holds a passed level.
    /// </summary>
    public static int unlockGroupID = 0;

    UI_GameLevel_LevelIcon lastUnlockIcon;

	// Use this for initialization
	public override void Awake () {
        base.Awake();
        // All containers are cloned in the first loop, before any icons are added, so each clone
        // copies levelRoot without the icons that ShowGroup creates later.
        Transform[] groupRoots = new Transform[levelManager.groupCount];
        for(int i = 0; i<levelManager.groupCount; i++)
        {
            if(i == 0)
            {
                groupRoots[i] = levelRoot;
            }
            else
            {
                groupRoots[i] = Instantiate(levelRoot, levelGroupRoot);
            }
        }
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            ShowGroup(i, groupRoots[i]);
        }
        // Needs lastUnlockIcon from ShowGroup. The highlight is reparented onto that icon, centred
        // on it, and moved to sibling index 0 so it draws behind the icon's other children.
        lastFlash.parent = lastUnlockIcon.transform;
        lastFlash.localPosition = Vector3.zero;
        lastFlash.SetSiblingIndex(0);
        
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void ShowGroup(int index, Transform root)
    {
        if (index >= levelManager.groupCount)
            return;
        GameLevelGroup group = levelManager.GetGroup(index);

        for (int i = 0; i < group.levelCount; i++)
        {
            GameLevel level = group.GetLevel(i);
            UI_GameLevel_LevelIcon icon = GetLevelIcon(root);
            icon.SetLevel(level);
            if (level.isPass)
            {
                // Groups and levels are walked in order, so these keep the last passed level
                // overall. For example, passed levels in groups 0 and 1 leave unlockGroupID = 1.
                unlockGroupID = index;
                lastUnlockIcon = icon;
            }
        }
    }

    UI_GameLevel_LevelIcon GetLevelIcon(Transform root)
    {
        // Clones the template as a child of the group container and gives it this screen's click
        // handler.
        GameObject go = Instantiate(this.levelIcon.gameObject, root);
        UI_GameLevel_LevelIcon levelIcon = go.GetComponent<UI_GameLevel_LevelIcon>();
        levelIcon.SetNewListener(LevelIcon_OnClick);
        return levelIcon;
    }

    void LevelIcon_OnClick(GameObject go)
    {
        UI_GameLevel_LevelIcon levelIcon = go.GetComponent<UI_GameLevel_LevelIcon>();
        // Clicks on icons whose level is not passed do nothing.
        if (levelIcon.getLevel.isPass)
        {
            GameController.gameLevelPrefab = levelIcon.getLevel;
            string sceneName = "GrassScene";
            if(!string.IsNullOrEmpty( levelIcon.getLevel.loadSceneName))
            {
                sceneName = levelIcon.getLevel.loadSceneName;
            }
            SceneManager.LoadScene(sceneName);
            
        }
    }
}
