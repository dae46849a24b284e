/*
 * Drives level scenes through the host's Play helpers and checks the countdown, the time bar and
 * hints for each mode, the path, chest and speed setups for each level, popping, failing and
 * continuing, combos, and the saved results. Each test starts a level with Play.Start or
 * Play.Level and advances it with host commands such as wait, tap and click. It then reads texts,
 * visibility, components, static game flags or PlayerPrefs. Win pops spheres with TapOnMatch until
 * none are left, and the tests on combos and results build on it.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Reads the chest list from the TreasureControllerScript on TreasureChests; the start test
    /// checks its size and ChestsAlternateAroundTheMiddle its order.
    /// </summary>
    static List<GameObject> Chests(Host host) =>
        host.Get<TreasureControllerScript>("TreasureChests").getTreasureObjectList();

    /// <summary>Pops every sphere, calling afterPop after each, and waits for the result panel.</summary>
    static Host Win(Host host, System.Action afterPop = null)
    {
        // The loop ends only when Play.Spheres is empty, so each TapOnMatch is expected to take
        // one sphere out of it; afterPop runs straight after each tap, which is how
        // QuickPopsGiveCombos reads the combo text after every pop.
        while (Play.Spheres.Length > 0)
        {
            host.TapOnMatch();
            afterPop?.Invoke();
        }
        host.Do("wait 4.5");
        return host;
    }

    [Fact]
    public void LevelStartCountsDownThenPlays()
    {
        // Prefs are seeded first so the menu finds an existing setup in Free mode at level 1; the
        // short waits let frames run so the menu starts and the level scene loads before the
        // countdown is read.
        Host host = Play.Start("pref firstSetUp 1", "pref soundEffects 1", "pref GameMode Free", "pref LevelFree 1", "wait 0.1", "click playButton", "wait 0.1");
        Assert.Equal("LEVEL 1 IS STARTING : 3", host.Text("startText"));
        Assert.Equal("WAIT FOR THE TIMER'S FINISH \nTO POP SPHERES...", host.Text("hintText"));
        // Spheres appear during the countdown: one after 0.5 s, and two by the time the counter
        // reads 2.
        host.Do("wait 0.5");
        Assert.Single(Play.Spheres);
        host.Do("wait 0.5");
        Assert.Equal("LEVEL 1 IS STARTING : 2", host.Text("startText"));
        Assert.Equal(2, Play.Spheres.Length);
        // After 3 s in all the counter reads Ready and the hint asks for a tap, and the tap is
        // expected to close the start panel.
        host.Do("wait 2");
        Assert.Equal("Ready !", host.Text("startText"));
        Assert.StartsWith("Tap anywhere", host.Text("hintText"));
        host.Do("tap", "wait 1");
        Assert.False(host.Shown("StartPanel"));
        Assert.False(host.Shown("FailedPanel"));

        // Free mode hides the time bar; the centre sphere, every sphere and each chest's Mesh1
        // share one colour, and exactly one of the two chests holds a diamond.
        Assert.False(host.Shown("TimeBar"));
        Color colour = ColourOf(Play.Centre);
        Assert.All(Play.Spheres, s => Assert.True(ColourOf(s) == colour));
        List<GameObject> chests = Chests(host);
        Assert.Equal(2, chests.Count);
        Assert.All(chests, c => Assert.True(ColourOf(c.transform.Find("Mesh1").gameObject) == colour));
        Assert.Single(chests, c => c.GetComponent<chestScript>().isContainDiamond);
        Assert.Contains("Pop", host.Get<AudioSource>("CenterSphere").clipsPlayed);

        // Frames are stepped directly, 8 × 60 = 480 of them, sampling the first sphere's height
        // after each; the peak must fall within 4.9..5.001 and the low within -5.001..-4.9, so the
        // path spans about 10 units vertically.
        Transform sphere = Play.Spheres[0].transform;
        var heights = new List<float>();
        for (int i = 0; i < 8 * 60; i++)
        {
            Player.Frame();
            heights.Add(sphere.position.y);
        }
        Assert.InRange(heights.Max(), 4.9f, 5.001f);
        Assert.InRange(heights.Min(), -5.001f, -4.9f);
    }

    [Theory]
    [InlineData("TimeLimited", true, "sand clock")]
    [InlineData("Blocked", false, "also watch out for the chests")]
    [InlineData("Veteran", true, "you have to watch out both")]
    public void ModesSetUpTheTimeBarAndHints(string mode, bool timeBar, string hint)
    {
        // TimeLimited and Veteran show the time bar and Blocked does not; each hint must start
        // with that mode's own text.
        Host host = Play.Level(1, mode);

        Assert.Equal(timeBar, host.Shown("TimeBar"));
        Assert.StartsWith(hint, host.Text("hintText"));
    }

    [Fact]
    public void NoHintsAfterLevelTwo()
    {
        // Level 3 gives an empty hint, where level 1 here and level 2 in TurkishTexts show one.
        Host host = Play.Level(3);

        Assert.Equal("", host.Text("hintText"));
    }

    [Fact]
    public void TurkishTexts()
    {
        Play.Turkish(() =>
        {
            Host host = Play.Start("pref firstSetUp 1", "pref GameMode Free", "pref LevelFree 2", "wait 0.1", "click playButton", "wait 0.1");
            Assert.Equal("SEVIYE 2 BASLIYOR : 3", host.Text("startText"));
            host.Do("wait 4");
            Assert.StartsWith("Buyuk top ile ayni renkte", host.Text("hintText"));
            Assert.Equal("OYUN DURAKLATILDI", host.Text("pausedLabel"));
            Assert.Equal("Toplam :", host.Text("totalLabel"));
        });
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(3, false)]
    public void BackgroundTurnsOnEvenLastDigits(int level, bool turns)
    {
        // Level 2 must turn Background within 0.5 s and level 3 must leave it as it was; the
        // rotations are compared with == and the result negated.
        Host host = Play.Level(level);
        Quaternion before = host.Find("Background").transform.rotation;

        host.Do("wait 0.5");

        Assert.Equal(turns, !(before == host.Find("Background").transform.rotation));
    }

    [Theory]
    [InlineData(2400, 95f, -245f)]
    [InlineData(2160, 91f, -226f)]
    public void NarrowScreens(int height, float fieldOfView, float timeBarY)
    {
        // On a screen 1080 wide, a height of 2400 gives field of view 95 and the time bar at y
        // -245, and 2160 gives 91 and -226; DiamondPath stays at (0.2, 8, 23.8) for both.
        Host host = Play.Level(1, "TimeLimited", $"screen 1080 {height}");

        Assert.Equal(fieldOfView, Camera.main.fieldOfView);
        Assert.Equal(timeBarY, ((RectTransform)host.Find("TimeBar").transform).anchoredPosition3D.y);
        Assert.True(new Vector3(0.2f, 8, 23.8f) == host.Find("DiamondPath").transform.position);
    }

    [Theory]
    [InlineData(1, 7)]
    [InlineData(4, 10)]
    [InlineData(10, 8)]
    public void PathChosenByLevel(int level, int waypoints)
    {
        Host host = Play.Level(level);

        // Counts the direct children of the object named 0 as waypoints: 7 for level 1, 10 for
        // level 4, 8 for level 10.
        Assert.Equal(waypoints, host.Find("0").transform.Cast<Transform>().Count());
    }

    [Theory]
    [InlineData(1, "chestPoint3", "chestPoint5")]
    [InlineData(2, "chestPoint4", "chestPoint3", "chestPoint5")]
    public void ChestsAlternateAroundTheMiddle(int level, params string[] points)
    {
        Host host = Play.Level(level);

        // Compares the chests' parent names in list order: level 1 uses points 3 then 5, level 2
        // uses 4, 3, 5.
        Assert.Equal(points, Chests(host).Select(c => c.transform.parent.name));
    }

    [Fact]
    public void PopSendsTheSphereToItsChestWhichOpens()
    {
        Host host = Play.Level(6);
        // The centre colour is read before the tap, because the pop must change it.
        Color before = ColourOf(Play.Centre);

        GameObject sphere = host.TapOnMatch();

        // Straight after the tap the sphere must have left its routine path, be aimed at a chest
        // whose Mesh1 has the old centre colour and be gone from Play.Spheres; the centre must
        // take a new colour that some remaining sphere still carries.
        var move = sphere.GetComponent<MoveOnPathScript>();
        Assert.False(move.isRoutinMove);
        GameObject chest = move.mChest;
        Assert.True(ColourOf(chest.transform.Find("Mesh1").gameObject) == before);
        Assert.DoesNotContain(sphere, Play.Spheres);
        Assert.False(Game.centeralObjectRotatationDirection);
        Assert.False(ColourOf(Play.Centre) == before);
        Assert.Contains(Play.Spheres, s => ColourOf(s) == ColourOf(Play.Centre));

        // After 1.5 s the chest must be open, its animator in OpenChest, its OpenEffect playing in
        // the old colour, the sphere parented to it and a diamond inside.
        host.Do("wait 1.5");

        Assert.True(chest.GetComponent<chestScript>().isOpened);
        Assert.Equal("OpenChest", chest.GetComponent<Animator>().state);
        ParticleSystem effect = chest.transform.Find("OpenEffect").GetComponent<ParticleSystem>();
        Assert.True(effect.isPlaying && effect.main.startColor == before);
        Assert.Equal(chest.transform, sphere.transform.parent);
        Assert.True(chest.GetComponent<chestScript>().isContainDiamond);

        // 3 s later the diamond must sit alone in slot9, at the slot's position and in the popped
        // colour.
        host.Do("wait 3");

        Transform slot = host.Find("slot9").transform;
        Transform diamond = Assert.Single(slot.Cast<Transform>());
        Assert.True(diamond.position == slot.position && ColourOf(diamond.gameObject) == before);
    }

    [Fact]
    public void RandomColoursGiveEachSphereItsOwnRemainingColour()
    {
        // After one pop in level 4 the remaining spheres must carry three distinct colours, none
        // of them the popped one; the centre must match one of them, and each trail must start in
        // its own sphere's colour.
        Host host = Play.Level(4);
        Color popped = ColourOf(host.TapOnMatch());

        List<Color> colours = Play.Spheres.Select(ColourOf).ToList();
        Assert.Equal(3, colours.Distinct().Count());
        Assert.DoesNotContain(popped, colours);
        Assert.Contains(ColourOf(Play.Centre), colours);
        Assert.All(Play.Spheres, s => Assert.True(s.GetComponent<TrailRenderer>().startColor == ColourOf(s)));
    }

    [Theory]
    [InlineData(5, 3.5f, 0.5f, 0.5f)]
    [InlineData(6, 4f, -1f, 1f)]
    public void SpeedChangesAfterEachPop(int level, float speed, float afterFirst, float afterSecond)
    {
        // Worked cases: level 5 starts at speed 3.5 and each pop adds 0.5, giving 4 then 4.5;
        // level 6 starts at 4, drops by 1 to 3, then rises by 1 back to 4.
        Host host = Play.Level(level);

        host.TapOnMatch();
        Assert.All(Play.Spheres, s => Assert.Equal(speed + afterFirst, s.GetComponent<MoveOnPathScript>().speed));
        host.TapOnMatch();
        Assert.All(Play.Spheres, s => Assert.Equal(speed + afterFirst + afterSecond, s.GetComponent<MoveOnPathScript>().speed));
    }

    [Fact]
    public void RandomSpeedsSplitEvenAndOddSpheres()
    {
        Host host = Play.Level(7);

        // After one pop in level 7 the four remaining spheres must alternate speeds 4 and 10 in
        // Play.Spheres order.
        host.TapOnMatch();

        Assert.Equal(new[] { 4f, 10f, 4f, 10f }, Play.Spheres.Select(s => s.GetComponent<MoveOnPathScript>().speed));
    }

    [Fact]
    public void DirectionChangeUndoesTheTapsReversal()
    {
        Host host = Play.Level(3);

        // In level 3 the direction flag must read true after a pop, where
        // PopSendsTheSphereToItsChestWhichOpens expects false in level 6.
        host.TapOnMatch();

        Assert.True(Game.centeralObjectRotatationDirection);
    }

    [Fact]
    public void MissFailsTheLevel()
    {
        Host host = Play.Level(1);

        // A miss pauses the game at once, but the failed panel only appears after the 1 s wait,
        // with the pause button hidden and every sphere deactivated.
        host.TapOnMiss();
        Assert.True(Game.isGamePaused);
        host.Do("wait 1");

        Assert.True(host.Shown("FailedPanel"));
        Assert.Equal("LEVEL 1 FAILED !", host.Text("failedTitle"));
        Assert.False(host.Shown("pauseButton"));
        Assert.All(Play.Spheres, s => Assert.False(s.activeSelf));
    }

    [Fact]
    public void ContinueWithDiamonds()
    {
        Host host = Play.Level(1);
        host.TapOnMiss();
        // 80 here against the 100 that ContinueWithAnAd keeps means a continue takes 20 diamonds;
        // the spheres come back after 0.5 s more, and one match then leaves one of level 1's two
        // spheres.
        host.Do("wait 1", "click continueDiamondsButton");

        Assert.False(host.Shown("FailedPanel"));
        Assert.Equal(80, PlayerPrefs.GetInt("TotalDiamond"));
        host.Do("wait 0.5");
        Assert.All(Play.Spheres, s => Assert.True(s.activeSelf));
        Assert.True(host.Shown("pauseButton"));

        host.TapOnMatch();
        Assert.Single(Play.Spheres);
    }

    [Fact]
    public void TooFewDiamondsToContinue()
    {
        // With 19 diamonds, one short of the 20 a continue takes, the panel stays, the title turns
        // to NEED MORE DIAMOND ! and the count stays at 19.
        Host host = Play.Level(1, "Free", "pref TotalDiamond 19");
        host.TapOnMiss();
        host.Do("wait 1", "click continueDiamondsButton", "wait 1");

        Assert.True(host.Shown("FailedPanel"));
        Assert.Equal("NEED MORE DIAMOND !", host.Text("failedTitle"));
        Assert.Equal(19, PlayerPrefs.GetInt("TotalDiamond"));
    }

    [Fact]
    public void ContinueWithAnAd()
    {
        Host host = Play.Level(1);
        host.TapOnMiss();
        // A continue through an ad must leave the diamond count at 100 and unpause the game.
        host.Do("wait 1", "click adButton", "wait 0.5");

        Assert.False(host.Shown("FailedPanel"));
        Assert.All(Play.Spheres, s => Assert.True(s.activeSelf));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.False(Game.isGamePaused);
    }

    [Fact]
    public void QuickPopsGiveCombos()
    {
        var shown = new HashSet<string>();
        // Level 10 expects 5 collected plus one 2x combo, a total of 7 and TotalDiamond 107; level
        // 3 expects 3 collected plus one 3x combo, a total of 6 and 106; shown gathers the combo
        // texts from both levels.
        Host host = Play.Level(10);
        Win(host, () => shown.Add(host.Text("comboText")));

        Assert.Contains("AMAZING !", shown);
        Assert.Contains("Magic", host.Get<AudioSource>("CenterSphere").clipsPlayed);
        Assert.Equal("2x1", host.Text("combo2xCount"));
        Assert.Equal("5", host.Text("collectedCount"));
        Assert.Equal("7", host.Text("totalCount"));
        Assert.Equal(107, PlayerPrefs.GetInt("TotalDiamond"));

        host = Play.Level(3);
        Win(host, () => shown.Add(host.Text("comboText")));

        Assert.Contains("EXCELLENT !", shown);
        Assert.Equal("3x1", host.Text("combo3xCount"));
        Assert.Equal("3", host.Text("collectedCount"));
        Assert.Equal("6", host.Text("totalCount"));
        Assert.Equal(106, PlayerPrefs.GetInt("TotalDiamond"));
    }

    [Fact]
    public void SuccessCountsAndSavesTheDiamondsAndLevel()
    {
        Host host = Play.Level(1);
        host.TapOnMatch();
        host.TapOnMatch();
        // 1.6 s after the last pop the fireworks must be playing, LevelPass must have been played
        // and the pause button must be hidden; 3 s more bring up the success panel.
        host.Do("wait 1.6");
        Assert.True(host.Get<ParticleSystem>("FireworksCenter").isPlaying);
        Assert.Contains("LevelPass", host.Get<AudioSource>("CenterSphere").clipsPlayed);
        Assert.False(host.Shown("pauseButton"));

        host.Do("wait 3");

        Assert.True(host.Shown("SuccessPanel"));
        Assert.Equal("LEVEL 1 SUCCESS CONGRATULATIONS !", host.Text("successTitle"));
        Assert.Equal("1", host.Text("collectedCount"));
        Assert.Equal("0", host.Text("combo2xCount"));
        Assert.Equal("1", host.Text("totalCount"));
        // Level 1 has one diamond chest, so 1 collected with no combo makes a total of 1 and 101
        // diamonds; Level and LevelFree both advance to 2.
        Assert.Equal(101, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelFree"));
    }

    [Fact]
    public void LevelIsSavedForTheModePlayed()
    {
        // Win hands the host back, so the whole TimeLimited level is won here; only
        // LevelTimeLimited advances, and LevelFree reads 0, which GetInt gives for a key never
        // set.
        Win(Play.Level(1, "TimeLimited"));

        Assert.Equal(2, PlayerPrefs.GetInt("LevelTimeLimited"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelFree"));
    }

    [Theory]
    [InlineData("nextButton", "2")]
    [InlineData("replayButton", "1")]
    [InlineData("menuButton", "Menu")]
    public void AfterALevel(string button, string scene)
    {
        Host host = Win(Play.Level(1));

        // After a win, next loads scene 2, replay reloads 1 and menu loads Menu, and
        // Time.timeScale must be back at 1 in each case.
        host.Do("click " + button, "wait 0.1");

        Assert.Equal(scene, Player.LoadedScene);
        Assert.Equal(1, Time.timeScale);
    }
}
