/*
 * Exercises pause, focus loss, slow motion, the time bar, chest-shielding blocks, the attempt
 * count and the back key from start to finish. Each test builds a fresh host through Play.Level or
 * Play.Start, which presets PlayerPrefs and then plays string commands such as "click", "wait",
 * "tap" and "focus off". Results are read back through the static Play members (Game, Spheres,
 * ColourOf) and through lookups by object name. TapOnMatch and TapOnMiss step frames themselves,
 * so the order of taps and waits decides what the game has done when each assertion runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using StandIn;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ModeTests
{
    /// <summary>
    /// Reads each on-path sphere's speed in objectList order; the arrays compared against it expect
    /// two spheres in level 1.
    /// </summary>
    static float[] Speeds => Play.Spheres.Select(s => s.GetComponent<MoveOnPathScript>().speed).ToArray();

    [Fact]
    public void PauseStopsTimeAndResumeGoesOn()
    {
        Host host = Play.Level(1);
        host.Do("click pauseButton");
        // The position is sampled after the pause click, so an equal position after a one-second
        // wait shows nothing moved while timeScale is 0.
        Vector3 position = Play.Spheres[0].transform.position;
        Assert.Equal(0, Time.timeScale);
        Assert.True(host.Shown("PausePanel"));
        Assert.False(host.Shown("pauseButton"));

        host.Do("wait 1");
        Assert.True(position == Play.Spheres[0].transform.position);

        // After resuming, one more second must move the sphere off the captured position without
        // bringing up the failed panel.
        host.Do("click resumeButton", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(host.Shown("PausePanel"));
        Assert.False(host.Shown("FailedPanel"));
        Assert.False(position == Play.Spheres[0].transform.position);
    }

    [Fact]
    public void LosingFocusPauses()
    {
        Host host = Play.Level(1);

        // Losing focus alone, with no pause click, must freeze time, show the pause panel and set
        // isGamePaused.
        host.Do("focus off", "wait 0.5");

        Assert.Equal(0, Time.timeScale);
        Assert.True(host.Shown("PausePanel"));
        Assert.True(Game.isGamePaused);
    }

    [Fact]
    public void LosingFocusAfterAMissKeepsTheLevelOver()
    {
        Host host = Play.Level(1);
        host.TapOnMiss();
        // The 1.5 s wait lets the miss end the level before focus goes, so the pause panel must
        // stay hidden.
        host.Do("wait 1.5", "focus off", "wait 0.5");
        Assert.False(host.Shown("PausePanel"));

        host.Do("focus on", "tap", "wait 1.5");

        Assert.Equal(1, PlayerPrefs.GetInt("AttempCount"));
    }

    [Fact]
    public void SlowMotionSlowsByAThirdForFiveSeconds()
    {
        // Level inserts extra commands after its defaults and before playButton, so this pref
        // overrides the preset five boosts with two.
        Host host = Play.Level(1, "Free", "pref SlowMotionBoostCount 2");
        host.Do("click slowMotionButton");

        // One click spends one boost and cuts speed from 3 to 2, a third less, on every sphere and
        // on objectSpeed.
        Assert.Equal(1, PlayerPrefs.GetInt("SlowMotionBoostCount"));
        Assert.Equal("1", host.Text("count"));
        Assert.Equal(new[] { 2f, 2f }, Speeds);
        Assert.Equal(2f, Game.objectSpeed);
        Assert.True(host.Get<RawImage>("slowMotionButton").color == Color.green);
        host.Do("wait 2.5");
        // At 2.5 s of the five-second slow motion the fill should be about half, hence 0.45 to
        // 0.55.
        Assert.InRange(host.Get<Image>("fill").fillAmount, 0.45f, 0.55f);

        host.Do("click slowMotionButton");
        // A second click while slow motion runs must not spend another boost.
        Assert.Equal(1, PlayerPrefs.GetInt("SlowMotionBoostCount"));

        // 2.5 + 2.7 = 5.2 s passes the five seconds, so speeds go back to 3 and the button turns
        // white again.
        host.Do("wait 2.7");
        Assert.Equal(new[] { 3f, 3f }, Speeds);
        Assert.Equal(3f, Game.objectSpeed);
        Assert.True(host.Get<RawImage>("slowMotionButton").color == Color.white);
    }

    [Fact]
    public void NoBoostsNoSlowMotion()
    {
        Host host = Play.Level(1, "Free", "pref SlowMotionBoostCount 0");

        host.Do("click slowMotionButton", "wait 0.5");

        // With no boosts the click changes nothing: speeds stay 3 and the fill stays full.
        Assert.Equal(new[] { 3f, 3f }, Speeds);
        Assert.Equal(1, host.Get<Image>("fill").fillAmount);
    }

    [Fact]
    public void TimeBarStartsAtTheFirstPopAndRefills()
    {
        Host host = Play.Level(2, "TimeLimited", "wait 0");
        var timer = host.Get<TimeBarScript>("TimeBar");
        host.Do("wait 1");
        // One second into the level with no pop, the timer has not started and the slider still
        // holds its full 5.
        Assert.False(timer.isTimerStarting);
        Assert.Equal(5, timer.mSlider.value);

        host.TapOnMatch();
        Assert.True(timer.isTimerStarting);
        host.Do("wait 1");
        // The first match starts the timer, so one second later the slider reads about 4 (5 − 1).
        Assert.InRange(timer.mSlider.value, 3.9f, 4.1f);
        Assert.Equal(timer.mSlider.value, timer.mSliderReflection.value);

        host.TapOnMatch();
        // A further match refills the slider to nearly 5.
        Assert.InRange(timer.mSlider.value, 4.9f, 5f);
    }

    [Fact]
    public void RunningOutOfTimeFailsTheLevel()
    {
        Host host = Play.Level(2, "Veteran");
        host.TapOnMatch();

        // After the match starts the timer, 4.8 s leaves time on the bar; 1.5 s more, 6.3 s in
        // all, runs it out and fails the level with the timer stopped.
        host.Do("wait 4.8");
        Assert.False(Game.isGamePaused);
        host.Do("wait 1.5");

        Assert.True(host.Shown("FailedPanel"));
        Assert.False(host.Get<TimeBarScript>("TimeBar").isTimerStarting);
    }

    /// <summary>The second block bound to a chest: it rises 5 s after the level starts.</summary>
    static BlockControllerScript BoundBlock(Host host) =>
        host.Find("ChestStage(Clone)").GetComponentsInChildren<BlockControllerScript>().Where(b => b.isContainChest).ElementAt(1);

    [Fact]
    public void RaisedBlockShieldsItsChestAndFailsASphere()
    {
        Host host = Play.Level(2, "Blocked");
        BlockControllerScript block = BoundBlock(host);
        GameObject chest = Chest(host, block.blockTop);
        Assert.True(ColourOf(block.blockTop) == chest.GetComponent<chestScript>().chestColor);

        // Waits for a matching sphere whose chest currently has its shield up, so the tap meets a
        // shielded chest.
        GameObject sphere = host.TapOnMatch(s => Chest(host, s).GetComponent<chestScript>().isChestShieldActive);
        host.Do("wait 1.5");

        Assert.True(host.Shown("FailedPanel"));
        Assert.False(Chest(host, sphere).GetComponent<chestScript>().isOpened);
        Assert.Equal("Sphere1", sphere.tag);

        // The continue uses diamonds (Level presets 100) and must put the sphere back on its path:
        // listed, moving, active and unparented.
        host.Do("click continueDiamondsButton", "wait 3");

        Assert.Contains(sphere, Play.Spheres);
        var move = sphere.GetComponent<MoveOnPathScript>();
        Assert.True(move.isPathSetted && move.isRoutinMove);
        Assert.True(sphere.activeSelf);
        Assert.Null(sphere.transform.parent);
    }

    /// <summary>The chest of a sphere's or a block top's colour (each colour has one in level 2).</summary>
    static GameObject Chest(Host host, GameObject of) =>
        host.Get<TreasureControllerScript>("TreasureChests").getTreasureObjectList()
            .First(c => c.GetComponent<chestScript>().chestColor == ColourOf(of));

    [Fact]
    public void ShieldSwitchesAtItsDepths()
    {
        Host host = Play.Level(2, "Blocked");
        BlockControllerScript block = BoundBlock(host);
        chestScript chest = Chest(host, block.blockTop).GetComponent<chestScript>();
        Renderer stageBase = block.transform.parent.GetComponent<Renderer>();
        // Over 360 frames, tracks the lowest local z of the block and the z at which the shield
        // turns on and off.
        float deepest = 0, shieldOnAt = 0, shieldOffAt = 0;
        for (int i = 0; i < 6 * 60; i++)
        {
            // The state is read before each frame, so every change of the shield is caught in the
            // frame where it happens.
            bool wasOn = chest.isChestShieldActive;
            Player.Frame();
            float z = block.transform.localPosition.z;
            deepest = System.Math.Min(deepest, z);
            if (!wasOn && chest.isChestShieldActive)
            {
                shieldOnAt = z;
                // Switching on must set the stage base to this exact colour; switching off sets it
                // to gray.
                Assert.True(stageBase.material.color == new Color(0.78431374f, 0.05490196f, 0.1254902f, 1));
            }
            if (wasOn && !chest.isChestShieldActive)
            {
                shieldOffAt = z;
                Assert.True(stageBase.material.color == Color.gray);
            }
        }

        Assert.InRange(shieldOnAt, -0.309f, -0.08f);
        Assert.InRange(shieldOffAt, -0.1f, -0.0f);
        Assert.InRange(deepest, -0.33f, -0.309f);
    }

    [Fact]
    public async Task NoBoundBlockLetsTheGameRun()
    {
        // Start is used instead of Level so that, 2.5 s after playButton, every block can have
        // isContainChest cleared before the wait.
        Host host = Play.Start("pref firstSetUp 1", "pref GameMode Blocked", "pref LevelBlocked 2", "wait 0.1", "click playButton", "wait 2.5");
        var blocks = host.Find("ChestStage(Clone)").GetComponentsInChildren<BlockControllerScript>();
        foreach (BlockControllerScript block in blocks)
        {
            block.isContainChest = false;
        }

        // The wait runs on a worker task with a 30 s limit, so a stalled game loop fails the test
        // by timeout instead of hanging it.
        await Task.Run(() => host.Do("wait 1")).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.All(blocks, b => Assert.False(b.blockRiseUp));
    }

    [Fact]
    public void SeventhLevelEndShowsAVideoAd()
    {
        // With six attempts preset, the miss ends the seventh; a video ad must show and the count
        // must reset to 0.
        Host host = Play.Level(1, "Free", "pref AttempCount 6");

        host.TapOnMiss();
        host.Do("wait 1.5");

        Assert.Contains("video", ShowAdPlacementContent.shown);
        Assert.Equal(0, PlayerPrefs.GetInt("AttempCount"));
    }

    [Fact]
    public void AttemptsCountSuccessesAndFailures()
    {
        Host host = Play.Level(1, "Free", "pref AttempCount 4");
        host.TapOnMatch();
        host.TapOnMatch();
        // Two matches clear the level, and the replay counts that success, 4 → 5; the later miss
        // counts a failure, 5 → 6, with no ad shown.
        host.Do("wait 5", "click replayButton", "wait 4.1");
        Assert.Equal(5, PlayerPrefs.GetInt("AttempCount"));

        host.TapOnMiss();
        host.Do("wait 1.5");

        Assert.Equal(6, PlayerPrefs.GetInt("AttempCount"));
        Assert.Empty(ShowAdPlacementContent.shown);
    }

    [Fact]
    public void BackKeyQuitsFromALevel()
    {
        Host host = Play.Level(1);

        // Run is expected to return false when escape is pressed inside a level.
        Assert.False(host.Run("key escape"));
    }
}
