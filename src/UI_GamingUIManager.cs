/*
 * Switches screens when the game ends, by listening to GameController's status changes. On
 * LevelComplete it hides the HUD and shows the complete screen after a staged delay. On LevelLose
 * it swaps to the lose screen at once. Other statuses are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_GamingUIManager : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        GameController.instance.onGameStatusChange += OnGameStatusChange;
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnGameStatusChange(GameController.GameStatus changeStatus)
    {
        switch(changeStatus)
        {
            case GameController.GameStatus.LevelComplete:
                StartCoroutine(LevelComplete());
                break;
            case GameController.GameStatus.LevelLose:
                UI_GameUI.instance.Hide();
                UI_LevelLoseUI.instance.Show();
                break;
        }
    }

    IEnumerator LevelComplete()
    {
        // One second in total: the HUD hides after 0.4 s and the complete screen shows 0.6 s
        // later. WaitForSeconds uses scaled time.
        yield return new WaitForSeconds(0.4f);
        UI_GameUI.instance.Hide();
        yield return new WaitForSeconds(0.6f);
        UI_LevelCompleteUI.instance.Show();
    }

}
