/*
 * Each frame, shows how many rewarded-video claims of one kind remain and how much one claim
 * gives. Each kind counts down from 10 claims. The reward is 100 for gold and 1 for diamond, moves
 * or energy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShowVideoBounsInfo : MonoBehaviour
{
    public enum ShowType
    {
        Gold,
        Diamond,
        Moves,
        Energy,
    }

    public Text countText;
    public Text getCountText;
    public ShowType showType = ShowType.Diamond;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        int leftCount = 0;
        int getCount = 0;
        switch (showType)
        {
            case ShowType.Gold:
                // Remaining is 10 minus claims used, e.g. 3 gold claims show 7; nothing clamps it,
                // so a count above 10 shows a negative number.
                leftCount = 10 - PlayerDataManager.inter.playerNewDayData.videoGetGold;
                getCount = 100;
                break;
            case ShowType.Diamond:
                leftCount = 10 - PlayerDataManager.inter.playerNewDayData.videoGetDiamond;
                getCount = 1;
                break;
            case ShowType.Moves:
                leftCount = 10 - PlayerDataManager.inter.playerNewDayData.videoGetMoves;
                getCount = 1;
                break;
            case ShowType.Energy:
                leftCount = 10 - PlayerDataManager.inter.playerNewDayData.videoGetEnergy;
                getCount = 1;
                break;
        }
        // countText is optional, but getCountText must be assigned.
        if (countText!=null)
        {
            countText.text = leftCount.ToString();
        } 
        // Displays e.g. X100 for gold.
        getCountText.text ="X"+ getCount;

    }
}
