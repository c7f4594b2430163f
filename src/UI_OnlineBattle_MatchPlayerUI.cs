/*
 * Match overlay that shows both players' names and the battle deposit, with a matching indicator
 * turned on by Matching and off by Matched. The list UI calls Matching and SetMPlayerData on
 * entering MatchPlayer, then SetOnlinePlayerData and Matched on entering Matched.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Android.GMS.Auth;
using SA.Android.Auth;
using SA.Android.RTM;
using SA.Android.GMS.Common;

public class UI_OnlineBattle_MatchPlayerUI : MonoBehaviour
{

    public Image mPlayerIcon;
    public Text mPlayerName;

    public Image onlinePlayerIcon;
    public Text onlinePlayerName;

    public Text battleDeposit;

    public GameObject matchingUI;

    // Use this for initialization
    void Start()
    {
        matchingUI.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMPlayerData(ShootingPlayer data)
    {
        mPlayerName.text = data.playerName;
    }

    public void SetOnlinePlayerData(ShootingPlayer data)
    {
        onlinePlayerName.text = data.playerName;
    }

    public void Matching()
    {
        matchingUI.SetActive(true);
        // The deposit is the chosen level's goldLimit, so GameController.gameLevelPrefab must be
        // set before this call; the list sets it on click.
        battleDeposit.text = GameController.gameLevelPrefab.goldLimit.ToString();
    }
    public void Matched()
    {
        matchingUI.SetActive(false);
    }


}
