/*
 * Writes one game value, chosen by infoType, into a Text from GameController's current level and
 * gaming data. The value refreshes every frame unless once is set, in which case only Start writes
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShowGameInfo : MonoBehaviour
{
    public enum InfoType
    {
        Bullet,
        Score,
        BestScore,
        RoundLeft,
        TimeLeft,
        TimeFloatLeft,
        BounsGold,
    }
    public InfoType infoType;
    public Text text;
    /// <summary>
    /// When true the value is read only in Start; ShowInfo stays public for manual refreshes.
    /// </summary>
    public bool once;

    // Use this for initialization
    void Start()
    {
        ShowInfo();
    }

    // Update is called once per frame
    void Update()
    {
        if (!once)
        {
            ShowInfo();
        }
    }

    public void ShowInfo()
    {
        switch (infoType)
        {
            case InfoType.Bullet:
                // Remaining bullets are the level's limit minus shots fired, e.g. a limit of 10
                // with 3 fires shows 7.
                text.text = (GameController.instance.gameLevel.bulletLimit - GameController.instance.gamingData.fireCount).ToString();
                break;
            case InfoType.Score:
                text.text = GameController.instance.gamingData.gameScore.ToString();
                break;
            case InfoType.BestScore:
                text.text = GameController.instance.gameLevel.bestScore.ToString();
                break;
            case InfoType.RoundLeft:
                text.text = GameController.instance.gamingData.roundLeft.ToString();
                break;
            case InfoType.TimeLeft:
                text.text = GameController.instance.gamingData.gameTimeLeft.ToString();
                break;
            case InfoType.TimeFloatLeft:
                // Formatted to two decimals, e.g. 4.5 shows 4.50.
                text.text = GameController.instance.gamingData.gameTimeFloatLeft.ToString("0.00");
                break;
            case InfoType.BounsGold:
                text.text = GameController.instance.gamingData.bounsGold.ToString();
                break;
        }
    }
}
