using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI_OnlineBattlePlayerUI : MonoBehaviour
{
    public Image playerIcon;
    public Image[] trophys;
    public Text playerNameText;
    public Text scoreText;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Rounds beyond the trophy count are ignored; a win turns that trophy yellow.
    /// </summary>
    public void SetRoundWin(int round)
    {
        if(round < trophys.Length)
        {
            trophys[round].color = Color.yellow;
        }
    }
}
