/*
 * Runs the online-battle HUD panel. Start subscribes to round updates and fills in each player's
 * name when that player exists. Update rewrites the set label and both scores for the current
 * round every frame, and moves the highlight onto the current player's icon. OnRoundUpdate lights
 * a trophy for each player who won the given round. Update and OnRoundUpdate expect both
 * GameController.mPlayer and GameController.onlinePlayer to be set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI_OnlineBattleUI : MonoBehaviour
{
    public UI_GameUI_OnlineBattlePlayerUI mPlayerUI;
    public UI_GameUI_OnlineBattlePlayerUI onlinePlayerUI;
    public Transform currentPlayerFlash;
    public Text setText;
    public Text setTime;

	// Use this for initialization
	void Start ()
    {
        GameController.instance.onOnlineBattleRoundUpdate += OnRoundUpdate;
        if(GameController.mPlayer != null)
        {
            mPlayerUI.playerNameText.text = GameController.mPlayer.playerName;
        }

        if(GameController.onlinePlayer != null)
        {
            onlinePlayerUI.playerNameText.text = GameController.onlinePlayer.playerName;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // setID is zero-based: setID 0 displays "SET1".
        setText.text = "SET" + (GameController.instance.gamingData.setID + 1);
        ShootingPlayer.RoundData mRoundData = GameController.mPlayer.GetRoundData(GameController.instance.gamingData.roundCount);
        // When a player has no data for the round, that score label keeps its previous text.
        if (mRoundData != null)
            mPlayerUI.scoreText.text = mRoundData.score.ToString();
        ShootingPlayer.RoundData onlineRoundData = GameController.onlinePlayer.GetRoundData(GameController.instance.gamingData.roundCount);
        if (onlineRoundData != null)
            onlinePlayerUI.scoreText.text = onlineRoundData.score.ToString();

        // Any current player other than mPlayer puts the highlight on the opponent's icon.
        if (GameController.mPlayer == GameController.instance.gamingData.currentPlayer)
        {
            currentPlayerFlash.position = mPlayerUI.playerIcon.transform.position;
        }
        else
        {
            currentPlayerFlash.position = onlinePlayerUI.playerIcon.transform.position;
        }
    }

    /// <summary>
    /// Both players can win the same round, since each isWin is checked on its own.
    /// </summary>
    void OnRoundUpdate(int round)
    {
        ShootingPlayer.RoundData mRound = GameController.mPlayer.GetRoundData(round);
        ShootingPlayer.RoundData onlineRound = GameController.onlinePlayer.GetRoundData(round);

        if (mRound.isWin)
        {
            mPlayerUI.SetRoundWin(round);
        }

        if(onlineRound.isWin)
        {
            onlinePlayerUI.SetRoundWin(round);
        }
    }
}
