/*
 * Runs the menu scene through the host and checks first-start defaults, saved settings, the play
 * label and the level chosen, mode switching, camera moves between menu views, sound toggles,
 * sharing, quitting, the moving scenery and the ad and reward flow. Each test starts with
 * Play.Start, seeding PlayerPrefs with pref commands and driving the menu with wait and click
 * commands. It then reads texts, visibility, components, the loaded scene or PlayerPrefs. Some
 * tests read or set static state on the share, ad and space classes to see or steer what the menu
 * passes to them.
 */
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Monetization;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstStartSavesTheDefaultsAndShowsLevelOne()
    {
        // With no firstSetUp pref the menu must write the defaults (100 diamonds, 5 boosts, Free
        // mode, Veteran level 1) and start its music.
        Host host = Play.Start("wait 0.5");

        Assert.Equal(1, PlayerPrefs.GetInt("firstSetUp"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.Equal(5, PlayerPrefs.GetInt("SlowMotionBoostCount"));
        Assert.Equal("Free", PlayerPrefs.GetString("GameMode"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelVeteran"));
        Assert.Equal("LEVEL 1", host.Text("playLabel"));
        Assert.True(host.Get<AudioSource>("MenuController").isPlaying);
    }

    [Fact]
    public void FirstSetupRunsOnlyOnce()
    {
        // firstSetUp 1 marks the setup as done, so the seeded 7 diamonds must survive and the
        // label must come from LevelFree 4.
        Host host = Play.Start("pref firstSetUp 1", "pref TotalDiamond 7", "pref GameMode Free", "pref LevelFree 4", "wait 0.5");

        Assert.Equal(7, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.Equal("LEVEL 4", host.Text("playLabel"));
    }

    [Fact]
    public void TurkishDeviceShowsTurkishTexts()
    {
        Play.Turkish(() =>
        {
            Host host = Play.Start("wait 0.5");
            Assert.Equal("SEVIYE 1", host.Text("playLabel"));
            Assert.Equal("AYARLAR", host.Text("settingsTitle"));
            Assert.Equal("Toplar", host.Text("shapesTitle"));
        });
    }

    [Fact]
    public void PlayLoadsTheSavedLevel()
    {
        // The play button must load the scene named after the saved Level.
        Play.Start("pref firstSetUp 1", "pref Level 3", "wait 0.5", "click playButton");

        Assert.Equal("3", Player.LoadedScene);
    }

    [Fact]
    public void LevelZeroCountsAsOne()
    {
        // A missing Level pref reads as 0, which the menu must raise to 1, loading scene 1 and
        // saving Level 1.
        Play.Start("pref firstSetUp 1", "wait 0.5", "click playButton");

        Assert.Equal("1", Player.LoadedScene);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void MenuButtonTurnsTheCameraHighlightsAndMovesTheOrb()
    {
        // The anchor is the settings button's position right after the click; the target rotation
        // is read from settingsView 0.1 s later, while the camera must not have reached it yet.
        Host host = Play.Start("wait 0.5", "click settingsButton");
        Vector3 anchor = host.Find("settingsButton").transform.position;
        host.Do("wait 0.1");
        Quaternion target = host.Find("settingsView").transform.rotation;
        Transform camera = Camera.main.transform;
        Assert.False(target == camera.rotation);

        host.Do("wait 1");
        Quaternion arrived = camera.rotation;
        // A further second with the rotation's text unchanged shows the camera has stopped on the
        // target; the settings highlight alpha must be 40/255 to four decimals, the home button's
        // 0, and the orb within 0.6 of the anchor.
        host.Do("wait 1");

        Assert.True(target == arrived);
        Assert.Equal(arrived.ToString(), camera.rotation.ToString());
        Assert.Equal(40f / 255, host.Get<Image>("settingsButton").color.a, 4);
        Assert.Equal(0, host.Get<Image>("homeButton").color.a);
        Assert.True(Vector3.Distance(anchor, host.Find("controllerOrb").transform.position) < 0.6f);
    }

    [Fact]
    public void HomeButtonRebuildsThePlayLabelFromTheChosenMode()
    {
        // Choosing TimeLimited and then going home must relabel the play button from
        // LevelTimeLimited 4, not from the Free level 1.
        Host host = Play.Start("pref firstSetUp 1", "pref GameMode Free", "pref LevelFree 1", "pref LevelTimeLimited 4", "wait 0.5",
            "click TimeLimited", "click homeButton");

        Assert.Equal("LEVEL 4", host.Text("playLabel"));
    }

    [Fact]
    public void MusicToggleSavesShowsMuteAndPausesMusic()
    {
        // Each click flips musicSetting between 0 and 1; when it is off, musicMute shows and the
        // menu music stops.
        Host host = Play.Start("wait 0.5", "click musicToggle", "wait 0.1");

        Assert.Equal(0, PlayerPrefs.GetInt("musicSetting"));
        Assert.True(host.Shown("musicMute"));
        Assert.False(host.Get<AudioSource>("MenuController").isPlaying);

        host.Do("click musicToggle", "wait 0.1");

        Assert.Equal(1, PlayerPrefs.GetInt("musicSetting"));
        Assert.False(host.Shown("musicMute"));
        Assert.True(host.Get<AudioSource>("MenuController").isPlaying);
    }

    [Fact]
    public void SoundEffectsOffSilencesTheLevel()
    {
        // With sound effects off, CenterSphere must play no clip during the first three seconds
        // after play.
        Host host = Play.Start("wait 0.5", "click soundEffectsToggle");
        Assert.Equal(0, PlayerPrefs.GetInt("soundEffects"));
        Assert.True(host.Shown("soundEffectsMute"));

        host.Do("click playButton", "wait 3");

        Assert.Empty(host.Get<AudioSource>("CenterSphere").clipsPlayed);
    }

    [Fact]
    public void ModeButtonSavesTheModeAndTakesItsLevel()
    {
        // Switching to Blocked copies LevelBlocked 3 into Level and ReachedMaxLevel; the selected
        // marks and progress texts are read by index, 3 for Blocked and 1 for Free with its level
        // 2.
        Host host = Play.Start("pref firstSetUp 1", "pref GameMode Free", "pref LevelFree 2", "pref LevelBlocked 3", "wait 0.5",
            "click Blocked", "wait 0.1");

        Assert.Equal("Blocked", PlayerPrefs.GetString("GameMode"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.True(host.Get<RawImage>("selected", 3).enabled);
        Assert.False(host.Get<RawImage>("selected", 1).enabled);
        Assert.Equal("3 / 10", host.Text("progressText", 3));
        Assert.Equal("2 / 10", host.Text("progressText", 1));
        Assert.Equal(3, PlayerPrefs.GetInt("ReachedMaxLevel"));
    }

    [Fact]
    public void ModeWithNoSavedLevel()
    {
        // Veteran with no saved level gives Level 0 and progress 0 / 10, yet ReachedMaxLevel must
        // read 1.
        Host host = Play.Start("pref firstSetUp 1", "pref GameMode Veteran", "wait 0.5");

        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        Assert.Equal("0 / 10", host.Text("progressText", 4));
        Assert.Equal(1, PlayerPrefs.GetInt("ReachedMaxLevel"));
    }

    [Fact]
    public void ShareHandsTheImageAndTextToTheShareSheet()
    {
        // The shared file must lie under the temporary cache path and start with the four PNG
        // signature bytes.
        Play.Start("wait 0.5", "click shareButton");

        Assert.StartsWith(Application.temporaryCachePath, NativeShare.sharedFile);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(NativeShare.sharedFile).Take(4));
        Assert.Equal("Are you blind ? Test it now !!", NativeShare.sharedText);
    }

    [Fact]
    public void BackKeyQuitsFromTheMenu()
    {
        Host host = Play.Start("wait 0.5");

        // Run must return false after escape in the menu; the stub's Application.Quit only sets
        // Player.quit.
        Assert.False(host.Run("key escape"));
    }

    [Fact]
    public void MenuSceneryMoves()
    {
        Host host = Play.Start("wait 0.1");
        // Positions are taken 0.1 s in and compared 1 s later: the upToDown sphere and the orb
        // must have moved, and the background camera must have gone right.
        Vector3 sphere = host.Find("upToDown").transform.position;
        Vector3 orb = host.Find("controllerOrb").transform.position;
        float cameraX = host.Find("BackgroundCamera").transform.position.x;

        host.Do("wait 1");

        Assert.NotEqual(sphere, host.Find("upToDown").transform.position);
        Assert.NotEqual(orb, host.Find("controllerOrb").transform.position);
        Assert.True(host.Find("BackgroundCamera").transform.position.x > cameraX);
        // Each of the six space sprites must be clear or a colour from spaceSprite0's RandomColor
        // palette, at least one must be coloured, and each must have a sprite.
        var sprites = Enumerable.Range(0, 6).Select(i => host.Get<SpriteRenderer>("spaceSprite" + i)).ToList();
        Color[] colors = host.Get<RandomColor>("spaceSprite0").colors;
        Assert.All(sprites, s => Assert.True(s.color == Color.clear || colors.Contains(s.color)));
        Assert.Contains(sprites, s => colors.Contains(s.color));
        Assert.All(sprites, s => Assert.NotNull(s.sprite));
    }

    [Fact]
    public void ReverseScrollGoesOnFromTheCameraStart()
    {
        Host host = Play.Start("wait 0.1");
        // The direction is switched to RightToLeft before a new copy of the camera is made, and
        // after 1 s its x must lie between 4 below its start and the start itself.
        SpaceManager.instance.scrollDirection = ScrollDirection.RightToLeft;
        GameObject camera = Object.Instantiate(host.Find("BackgroundCamera"), null);
        float startX = camera.transform.position.x;

        host.Do("wait 1");

        Assert.InRange(camera.transform.position.x, startX - 4, startX);
    }

    [Fact]
    public void BannerIsShownWhenReady()
    {
        Play.Start("wait 0.5");

        Assert.Equal("BannerAds", Advertisement.Banner.shownPlacement);
    }

    [Fact]
    public void FinishedAdGivesTwoBoosts()
    {
        Host host = Play.Start("wait 0.5");
        // From the default 5 boosts, a finished ad must give 7 and the + 2 Boosts ! label; the
        // button must be interactable before the click.
        Assert.True(host.Get<Button>("rewardButton").interactable);

        host.Do("click rewardButton");

        Assert.Equal(7, PlayerPrefs.GetInt("SlowMotionBoostCount"));
        Assert.Equal("+ 2 Boosts !", host.Text("rewardLabel"));
    }

    [Fact]
    public void SkippedAdGivesNothing()
    {
        Host host = Play.Start("wait 0.5");
        // Setting the ad result to Skipped before the click must leave the boosts at 5.
        ShowAdPlacementContent.result = UnityEngine.Monetization.ShowResult.Skipped;

        host.Do("click rewardButton");

        Assert.Equal(5, PlayerPrefs.GetInt("SlowMotionBoostCount"));
    }
}
