/*
 * Checks the game's rules directly on campaign levels, a shooting target, the round figures and
 * the tween components, using the Play base for restarts and a stepped clock. Some tests reload
 * data after Restart to see what survives it.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the game's jobs rest on, reached without playing a scene.</summary>
public class RulesTests : Play
{
    /// <summary>
    /// Fetches a campaign level by group and by position within that group.
    /// </summary>
    static GameLevel Level(int group, int index)
    {
        return Scenes.campaign.GetGroup(group).GetLevel(index);
    }

    [Fact]
    public void LevelKeepsOnlyBetterStarsAndScores()
    {
        var level = Level(0, 0);
        level.LoadData();
        // Stars only rise: setting 2 then 1 must leave 2.
        level.SetStar(2);
        level.SetStar(1);
        // SetBestScore returns true only for a strict improvement, so repeating 30 or offering 12
        // returns false.
        Assert.True(level.SetBestScore(30));
        Assert.False(level.SetBestScore(30));
        Assert.False(level.SetBestScore(12));

        // Reloading after Restart shows the kept stars and score outlive a restart.
        Restart();
        level = Level(0, 0);
        level.LoadData();
        Assert.Equal(2, level.starCount);
        Assert.Equal(30, level.bestScore);
    }

    [Fact]
    public void PassingUnlocksTheNextLevelAcrossGroups()
    {
        Assert.True(Level(0, 0).GetPass());
        Assert.False(Level(0, 1).GetPass());
        // The next level after (0,1) is the first of group 1, and (1,0) has none.
        Assert.Same(Level(0, 1), Level(0, 0).GetNextLevel());
        Assert.Same(Level(1, 0), Level(0, 1).GetNextLevel());
        Assert.Null(Level(1, 0).GetNextLevel());

        // Unlocking opens the following level only; the level that calls it stays locked.
        Level(0, 1).UnlockNextLevel();
        Assert.True(Level(1, 0).GetPass());
        Assert.False(Level(0, 1).GetPass());
    }

    [Fact]
    public void RingsCountFromTheCentreOut()
    {
        var target = Scenes.campaign.GetGroup(0).GetLevel(0).targetSetting.GetComponentInChildren<ShootingTarget>();
        Vector3 centre = target.transform.position;
        // Rings score 12 at the centre and fall outward: 0.25 off gives 10, 0.9 below gives 7, and
        // 1.05 off gives 0.
        Assert.Equal(12, target.GetRing(centre));
        Assert.Equal(10, target.GetRing(centre + new Vector3(0.25f, 0, 0)));
        Assert.Equal(7, target.GetRing(centre + new Vector3(0, -0.9f, 0)));
        Assert.Equal(0, target.GetRing(centre + new Vector3(1.05f, 0, 0)));

        // Each ring position must map back to its own ring; ring 11 has none and yields
        // Vector3.zero.
        foreach (int ring in new[] { 12, 10, 9, 8, 7 })
            Assert.Equal(ring, target.GetRing(target.GetRingPosition(ring)));
        Assert.Equal(Vector3.zero, target.GetRingPosition(11));
    }

    [Fact]
    public void GameFiguresCountDownAndStopAtZero()
    {
        var data = new GamingData { gameTimeFloat = 12.7f, roundCount = 1 };
        // 60 - 12.7 = 47.3 seconds shows as a whole 48, and one round played leaves 2.
        Assert.Equal(48, data.gameTimeLeft);
        Assert.Equal(47.3f, data.gameTimeFloatLeft, 3);
        Assert.Equal(2, data.roundLeft);

        data.gameTimeFloat = 75f;
        data.roundCount = 4;
        // Past the limits both figures stop at zero instead of going negative.
        Assert.Equal(0, data.gameTimeLeft);
        Assert.Equal(0f, data.gameTimeFloatLeft);
        Assert.Equal(0, data.roundLeft);
    }

    [Fact]
    public void TweensArriveAndCallBack()
    {
        var go = new GameObject("Mover");
        var move = go.AddComponent<Cyvotor_PositionTween>();
        move.fromVector = Vector3.zero;
        move.toVector = new Vector3(0, 0, 10);
        move.animationTime = 1f;
        int legs = 0;
        GameObject finished = null;
        move.AddOnFinished(() =>
        {
            // The first finish starts a second leg up to (0,5,10); the second only counts, so legs
            // ends at 2.
            if (++legs == 1)
            {
                move.fromVector = move.toVector;
                move.toVector = new Vector3(0, 5, 10);
                move.Play();
            }
        });
        move.onFinishing = g => finished = g;
        move.Play();
        Host.Run(0.5f);
        Assert.InRange(go.transform.position.z, 4f, 6f);
        // The extra 1.6 seconds covers the rest of leg one and all of leg two.
        Host.Run(1.6f);
        Assert.Equal(2, legs);
        Assert.Same(go, finished);
        Assert.Equal(new Vector3(0, 5, 10), go.transform.position);

        var zoom = new GameObject("Zoom", typeof(Camera)).AddComponent<Cyvotor_TweenRuntime>();
        zoom.tweens.Add(new Cyvotor_TweenRuntime.Tween { type = Cyvotor_TweenRuntime.TweenType.FieldOfView });
        zoom.animationTime = 0.5f;
        // Sets the first tween to run the field of view from 45 down to 15.
        zoom.SetFirstTweenValue(45, 15);
        zoom.Play();
        Host.Run(1f);
        Assert.Equal(15f, zoom.GetComponent<Camera>().fieldOfView);
        // PlayAtTime(0) puts the camera straight back at the start value.
        zoom.PlayAtTime(0);
        Assert.Equal(45f, zoom.GetComponent<Camera>().fieldOfView);
    }
}
