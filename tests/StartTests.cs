/*
 * Drives the game from start-up as a player would, sending clicks through Run and reading the
 * shown UI as path-and-text lines from Screen. Covers start-up state, tab switching, the store
 * button and how a tab group sizes its buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void StartReachesTheMenuWithGoldAndLevels()
    {
        // Start-up must log the ad set-up and set TimeManager.inter before the menu shows zero
        // gold and level 1.
        Assert.Contains("InitAD", log.ToString());
        Assert.NotNull(TimeManager.inter);
        string screen = Screen();
        Assert.Contains("scene: Level", screen);
        Assert.Contains("Canvas/MainTopUI/goldText: 0", screen);
        Assert.Contains("levelRoot/UI_GameLevel_LevelIcon(Clone)/unlockUI/levelText: 1", screen);
    }

    [Fact]
    public void TabsSwapScreensAndFreeCoinOpensTheStore()
    {
        Run("click TimeRace");
        string screen = Screen();
        Assert.Contains("Canvas/TimeRaceListUI/Title: TIME RACE", screen);
        Assert.DoesNotContain("Canvas/GameLevelListUI/Title", screen);
        Assert.Contains("ButtonTabGroup/TimeRace/Name: TIME RACE", screen);
        Assert.DoesNotContain("ButtonTabGroup/GameLevel/Name", screen);
        var tab = Object.FindObjectsOfType<UI_ButtonTab>().First(t => t.uiType == UI_ButtonTab.UIType.TimeRace);
        // The open tab is marked by a green image colour.
        Assert.Equal(Color.green, tab.GetComponent<Image>().color);

        // Clicking the open tab again keeps its screen shown.
        Run("click TimeRace");
        Assert.Contains("Canvas/TimeRaceListUI/Title", Screen());

        // The free coin button replaces the open list with the store.
        Run("click freeCoinButton");
        screen = Screen();
        Assert.Contains("Canvas/StoreManagerUI/Title: STORE", screen);
        Assert.DoesNotContain("Canvas/TimeRaceListUI/Title", screen);

        // A group that takes its width from itself: 1080 over five tabs gives slots of 180, two for the open one.
        var group = Object.FindObjectsOfType<UI_ButtonTabGroup>().Single();
        group.autoWidth = true;
        ((RectTransform)group.transform).sizeDelta = new Vector2(1080, 150);
        // Arsenal, the fourth button, becomes the open tab and takes the double slot.
        Run("click Arsenal");
        var widths = group.buttons.Select(b => b.GetComponent<Image>().rectTransform.sizeDelta.x);
        Assert.Equal(new[] { 180f, 180f, 180f, 360f, 180f }, widths);
    }
}
