/*
 * Builds the booster store from the inspector list and handles gold purchases and a rewarded video
 * that grants gold. Start makes one item UI per entry and wires each buy button to ItemUI_OnClick,
 * which finds the entry again through the clicked button's item. The video button passes
 * RewardedVideo to ADManager.ShowRewardVideo as its callback; that callback grants the gold and
 * removes itself from AdMob's rewarded-video closed event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UI_StoreManagerUI : Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>
{

    /// <summary>
    /// One store entry set in the inspector: the booster to add to, its gold price, how many units
    /// a purchase adds and the name shown.
    /// </summary>
    [System.Serializable]
    public class StoreItemData
    {
        public ShootingGameBooster booster;
        public int price;
        public int count;
        public string name;
    }

    public GUI_Button videoBounsGoldButton;
    public List<StoreItemData> itemDatas = new List<StoreItemData>();
    public UI_Store_ItemUI itemUI;
    public Transform itemUIRoot;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < itemDatas.Count; i++)
        {
            var data = itemDatas[i];

            var go = GameObject.Instantiate(itemUI.gameObject, itemUIRoot);
            var ui = go.GetComponent<UI_Store_ItemUI>();

            ui.SetData(data);
            ui.SetNewListener(ItemUI_OnClick);
        }

        videoBounsGoldButton.SetNewListener(videoBounsGoldButton_OnClick);

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ItemUI_OnClick(GameObject go)
    {
        // GetComponentInParent searches upward from the clicked object, so the buy button may be a
        // child of the item.
        UI_Store_ItemUI ui = go.GetComponentInParent<UI_Store_ItemUI>();
        var data = ui.getData;
        // Gold equal to the price is enough, e.g. 250 gold buying a 100-gold entry leaves 150.
        if (PlayerDataManager.inter.gold >= data.price)
        {
            PlayerDataManager.inter.gold -= data.price;
            // Load is called on the booster before its count changes by data.count.
            data.booster.Load();
            data.booster.ChangeCount(data.count);
            UI_TipsUI.instance.Show("Purchase success!");
        }
        else
        {
            UI_TipsUI.instance.Show("Not enough gold!");
        }
    }

    void videoBounsGoldButton_OnClick(GameObject go)
    {
        // Shows no video once the player can no longer get gold for one.
        if (!PlayerDataManager.inter.canGetGoldForVideo)
        {
            return;
        }

        ADManager.ShowRewardVideo(RewardedVideo);
    }

    /// <summary>
    /// Maps a Unity Ads ShowResult: failure grays the button, a finished video grants gold and
    /// restores the button, and a skip changes nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                videoBounsGoldButton.SetGrayShader();
                break;
            case ShowResult.Finished:
                PlayerDataManager.inter.GetGoldForVideo();
                videoBounsGoldButton.CancelGrayShader();
                break;
            case ShowResult.Skipped:
                break;
        }
    }

    void RewardedVideo()
    {
        PlayerDataManager.inter.GetGoldForVideo();
        videoBounsGoldButton.CancelGrayShader();
        AndroidAdMob.Client.OnRewardedVideoAdClosed -= RewardedVideo;
    }
}
