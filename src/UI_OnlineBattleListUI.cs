/*
 * Lists every level from the level manager as a clickable item. When an unlocked level is picked
 * while the network is reachable, it runs a timed state flow that pairs the player with an
 * opponent and then loads the level's scene. A click stores the item in currentLoadItemUI and
 * enters Login. Update then advances Login, Connected, MatchPlayer (a random 2 to 5 second wait),
 * Matched (one second), InitData and LoadScene. SetStatus does each state's entry work and stamps
 * the time that Update measures delays from. Both players are built locally with random names and
 * stored statically on GameController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Android.GMS.Auth;
using SA.Android.Auth;
using SA.Android.RTM;
using System;
using SA.Android.GMS.Common;

public class UI_OnlineBattleListUI : Cyvotor_ComponentSingletonObject<UI_OnlineBattleListUI>
{

    /// <summary>
    /// States of the matching flow in the order Update advances them; Update has no case for Wait,
    /// so from Wait the flow only starts through a level click.
    /// </summary>
    public enum BattleStatus
    {
        Wait,
        Login,
        Connected,
        MatchPlayer,
        Matched,
        InitData,
        LoadScene,
    }

    public GameLevelManager levelManager;
    public UI_OnlineBattle_ItemUI itemUI;
    public Transform itemRoot;
    public GameObject connectUI;
    public UI_OnlineBattle_MatchPlayerUI matchUI;
    public GUI_Button cancelConnectButton;
    public BattleStatus status;

    /// <summary>
    /// Item chosen by the last click; LoadScene reads its level, so it must be set before the flow
    /// reaches that state.
    /// </summary>
    private UI_OnlineBattle_ItemUI currentLoadItemUI;
    /// <summary>
    /// Time.time of the last SetStatus call; MatchPlayer and Matched measure their waits from it.
    /// </summary>
    private float statusChangeTimeNote;
    /// <summary>
    /// Seconds to stay in MatchPlayer, redrawn on each entry into that state, so the initial 1 is
    /// only read if status starts as MatchPlayer without passing through SetStatus.
    /// </summary>
    private float matchTime = 1;

    /// <summary>
    /// Runs the entry work for the new state and records it; the timestamp is taken first so each
    /// delay counts from this call. Wait and Connected have no case and InitData's case is empty,
    /// so they only update time and status.
    /// </summary>
    private void SetStatus(BattleStatus setStatus)
    {
        statusChangeTimeNote = Time.time;
        switch (setStatus)
        {
            case BattleStatus.Login:
                // Connects only if not already connected; Update moves on to Connected on the next
                // frame without checking the connection result.
                if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
                {
                    GooglePlayConnection.Instance.Connect();
                }
                break;
            case BattleStatus.MatchPlayer:
                connectUI.SetActive(false);
                matchUI.gameObject.SetActive(true);
                matchUI.Matching();
                // With float bounds the value can be anywhere from 2 to 5, e.g. 3.4 seconds before
                // Matched is entered.
                matchTime = UnityEngine.Random.Range(2f, 5f);
                ShootingPlayer player = new ShootingPlayer();
                player.SetRandomName();
                GameController.mPlayer = player;
                matchUI.SetMPlayerData(player);
                break;
            case BattleStatus.Matched:
                ShootingPlayer onlinePlayer = new ShootingPlayer();
                onlinePlayer.SetRandomName();
                GameController.onlinePlayer = onlinePlayer;
                matchUI.SetOnlinePlayerData(onlinePlayer);
                matchUI.Matched();
                break;
            case BattleStatus.InitData:
                break;
            case BattleStatus.LoadScene:
                // Falls back to GrassScene when the level's loadSceneName is null or empty.
                GameController.gameLevelPrefab = currentLoadItemUI.level;
                string sceneName = "GrassScene";
                if (!string.IsNullOrEmpty(currentLoadItemUI.level.loadSceneName))
                {
                    sceneName = currentLoadItemUI.level.loadSceneName;
                }

                SceneManager.LoadScene(sceneName);
                break;
        }
        status = setStatus;

    }

    // Use this for initialization
    void Start()
    {

        // Creates one item per level across all groups, in group order and then level order.
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            GameLevelGroup group = levelManager.GetGroup(i);
            for (int j = 0; j < group.levelCount; j++)
            {
                GameLevel level = group.GetLevel(j);
                UI_OnlineBattle_ItemUI ui = GetItemUI();
                ui.SetLevel(level);
            }
        }
        cancelConnectButton.SetNewListener(cancelConnectButton_OnClick);
    }

    // Update is called once per frame
    void Update()
    {
        // Each active state advances itself; Wait has no case and LoadScene does nothing, so the
        // flow stops once the scene load is requested.
        switch (status)
        {
            case BattleStatus.Login:
                SetStatus(BattleStatus.Connected);
                // These overlay changes match what MatchPlayer's entry work does on the next
                // frame.
                connectUI.SetActive(false);
                matchUI.gameObject.SetActive(true);
                break;
            case BattleStatus.Connected:
                SetStatus(BattleStatus.MatchPlayer);
                break;
            case BattleStatus.MatchPlayer:
                if (Time.time - statusChangeTimeNote >= matchTime)
                {
                    SetStatus(BattleStatus.Matched);
                }
                break;
            case BattleStatus.Matched:
                // Keeps the matched pair on screen for one second before moving on.
                if (Time.time - statusChangeTimeNote >= 1)
                {
                    SetStatus(BattleStatus.InitData);
                }
                break;
            // InitData lasts a single frame before LoadScene.
            case BattleStatus.InitData:
                SetStatus(BattleStatus.LoadScene);
                break;
            case BattleStatus.LoadScene:
                break;
        }
    }

    private UI_OnlineBattle_ItemUI GetItemUI()
    {
        // Clones the template under itemRoot and routes its GUI_Button click to LevelIcon_OnClick,
        // so the template needs a GUI_Button on its root object.
        GameObject go = GameObject.Instantiate(itemUI.gameObject, itemRoot);
        var ui = go.GetComponent<UI_OnlineBattle_ItemUI>();
        ui.GetComponent<GUI_Button>().SetNewListener(LevelIcon_OnClick);
        return ui;
    }

    /// <summary>
    /// GetComponent looks only on the clicked object itself. The item and gameLevelPrefab are set
    /// even for a locked level, but only an unlocked level with network starts Login.
    /// </summary>
    private void LevelIcon_OnClick(GameObject go)
    {
        var ui = go.GetComponent<UI_OnlineBattle_ItemUI>();
        currentLoadItemUI = ui;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {

            AN_PoupsProxy.showMessage("The network is not available", "Please check your network settings！");
        }
        else
        {
            GameController.gameLevelPrefab = ui.level;
            if (ui.level.isPass)
            {
                connectUI.SetActive(true);
                SetStatus(BattleStatus.Login);
            }
        }
    }

    /// <summary>
    /// Returning to Wait stops Update from advancing, so any pending match delay ends; a Google
    /// Play connect already started is not cancelled here.
    /// </summary>
    private void cancelConnectButton_OnClick(GameObject go)
    {
        connectUI.SetActive(false);
        matchUI.gameObject.SetActive(false);
        SetStatus(BattleStatus.Wait);
    }

    /// <summary>
    /// Closes both overlays as well, but status is not reset here.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        connectUI.SetActive(false);
        matchUI.gameObject.SetActive(false);
    }
}
