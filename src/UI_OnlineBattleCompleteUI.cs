/*
 * Shows the final summary of an online battle, called from UI_LevelCompleteUI in that mode. Show
 * counts each player's round wins over rounds 0 to 2, lights their trophies and prints the tally
 * as "mine:theirs". It then moves the flash and win badge to the player with more wins, or hides
 * both on a tie.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_OnlineBattleCompleteUI : MonoBehaviour
{
    public UI_GameUI_OnlineBattlePlayerUI mPlayerUI;
    public UI_GameUI_OnlineBattlePlayerUI onlinePlayerUI;
    public Text titleText;
    public Text scoreText;
    public GameObject flash;
    public GameObject winUI;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void Show()
    {
        int mWin = 0;
        int onlineWin = 0;
        // Exactly three rounds are read, and both players need round data for each of them.
        for(int i = 0; i<3;i++ )
        {
            ShootingPlayer.RoundData mData = GameController.mPlayer.GetRoundData(i);
            ShootingPlayer.RoundData onlineData = GameController.onlinePlayer.GetRoundData(i);
            mPlayerUI.playerNameText.text = GameController.mPlayer.playerName;
            onlinePlayerUI.playerNameText.text = GameController.onlinePlayer.playerName;
            if (mData.isWin)
            {
                mPlayerUI.SetRoundWin(i);
                mWin++;
            }
            if(onlineData.isWin)
            {
                onlinePlayerUI.SetRoundWin(i);
                onlineWin++;
            }
        }
        scoreText.text = mWin + ":" + onlineWin;
        // Example: 2:1 marks my panel with "YOU WIN!", 1:2 marks the opponent's with "YOU LOSE!",
        // and 1:1 or 0:0 hides both and shows "LEVEL THE SCORE".
        if (mWin != onlineWin)
        {
            flash.SetActive(true);
            winUI.SetActive(true);
            if (mWin > onlineWin)
            {
                flash.transform.position = mPlayerUI.transform.position;
                winUI.transform.position = mPlayerUI.transform.position;
                titleText.text = "YOU WIN!";
            }
            else
            {
                flash.transform.position = onlinePlayerUI.transform.position;
                winUI.transform.position = onlinePlayerUI.transform.position;
                titleText.text = "YOU LOSE!";
            }
        }
        else
        {
            flash.SetActive(false);
            winUI.SetActive(false);
            titleText.text = "LEVEL THE SCORE";
        }
    }
}
