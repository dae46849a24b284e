using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static readonly string[] saved = { "pref firstSetUp 1", "pref GameMode Free", "pref LevelFree 1", "pref TotalDiamond 100", "pref SlowMotionBoostCount 5" };

    static Host Start(params string[] commands) => Play.Start(saved.Concat(commands).ToArray());

    [Fact]
    public void MissionChestOpensAtLevelSixAndPaysFifteen()
    {
        Host host = Start("pref LevelFree 6", "wait 0.5");
        Assert.Equal("GET THE\n MISSION CHEST", host.Text("missionText"));
        Assert.Equal("Half_Open", host.Get<Animator>("MissionChest").state);
        Assert.True(host.Shown("diamonds"));

        host.Do("click missionButton");

        Assert.Equal(115, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.Equal("115", host.Text("totalDiamondText"));
        Assert.Equal(5, PlayerPrefs.GetInt("LastCompletedMission"));
        Assert.Equal("+ 15 Diamonds !", host.Text("rewardText"));
        Assert.Equal("OpenChest", host.Get<Animator>("MissionChest").state);
        Assert.Contains("ChestOpen", host.Get<AudioSource>("MissionChest").clipsPlayed);
        Assert.False(host.Get<Button>("missionButton").interactable);

        host.Do("wait 3");
        Assert.Equal("Close", host.Get<Animator>("MissionChest").state);
        host.Do("wait 4");
        Assert.Equal("COLLECTED\n ALL CHESTS ! ", host.Text("missionText"));
    }

    [Fact]
    public void MissionChestStaysShutBelowLevelSix()
    {
        Host host = Start("pref LevelFree 5", "wait 0.5");

        Assert.Equal("COMPLETE\n LEVEL 5", host.Text("missionText"));
        Assert.False(host.Get<Button>("missionButton").interactable);
        Assert.False(host.Shown("diamonds"));
    }

    [Fact]
    public void GridsHoldOneButtonPerPrefabAndApplySavedChoices()
    {
        Host host = Start("pref UnlockedShapes ,Cube", "pref ChoosenShape Cube", "pref UnlockedTrails ,Flame", "pref ChoosenTrail Flame", "wait 0.1");
        Assert.Equal(new[] { "Cube", "Pyramid", "Star" }, host.Find("shapesGrid").transform.Cast<Transform>().Select(t => t.name));
        Assert.Equal("150", host.Text("price", 2));
        Assert.Equal("Lv. 8 ", host.Text("level", 3));
        Assert.Equal("Pyramid", host.Get<RawImage>("thumbnail", 2).texture.name);
        Assert.Equal("Flame", host.Get<RawImage>("thumbnail", 4).texture.name);
        Assert.Equal(new[] { "50", "20" }, host.Find("boostsGrid").transform.Cast<Transform>().Select(t => t.GetComponentsInChildren<TMPro.TextMeshProUGUI>()[0].text));
        Assert.Equal("x3", host.Text("count", 2));
        Assert.True(host.Shown("price"));

        host.Do("wait 0.5");

        Assert.False(host.Shown("price"));
        Assert.False(host.Shown("level"));
        Assert.False(host.Shown("locked"));
        Assert.True(host.Shown("selected"));
        Assert.True(host.Find("Pyramid").transform.Find("locked").gameObject.activeSelf);
        Assert.Equal("Cube", host.Get<MeshFilter>("previewObject").mesh.name);
        Assert.Equal("Flame", host.Get<TrailRenderer>("previewObject").sharedMaterial.name);
    }

    [Fact]
    public void BuyingUnlocksChoosesAndCountsTheDiamondsDown()
    {
        Host host = Start("wait 1", "click Cube", "wait 0.5");

        Assert.Equal(",Cube", PlayerPrefs.GetString("UnlockedShapes"));
        Assert.Equal("Cube", PlayerPrefs.GetString("ChoosenShape"));
        Assert.Equal("Cube", host.Get<MeshFilter>("previewObject").mesh.name);
        Assert.False(host.Find("Cube").transform.Find("locked").gameObject.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.InRange(int.Parse(host.Text("totalDiamondText")), 51, 99);

        host.Do("wait 2.5", "click Flame", "wait 3");

        Assert.Equal(10, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.Equal("10", host.Text("totalDiamondText"));
        Assert.Equal(",Flame", PlayerPrefs.GetString("UnlockedTrails"));
        Assert.Equal("Flame", host.Get<TrailRenderer>("previewObject").sharedMaterial.name);
    }

    [Theory]
    [InlineData("Pyramid", "You need more diamond to get this item.")]
    [InlineData("Rainbow", "You need to reach more level to get this item.")]
    [InlineData("Star", "You need to reach more level and diamond to get this item.")]
    public void RefusalsShowTheirMessageAndChangeNothing(string item, string message)
    {
        Host host = Start("wait 1", "click " + item, "wait 2");

        Assert.Equal(message, host.Text("messageText"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.Equal("", PlayerPrefs.GetString("UnlockedShapes") + PlayerPrefs.GetString("UnlockedTrails"));
        Assert.True(host.Find(item).transform.Find("locked").gameObject.activeSelf);
    }

    [Fact]
    public void RefusalInTurkish()
    {
        Play.Turkish(() =>
        {
            Host host = Start("wait 1", "click Pyramid");
            Assert.Equal("Alabilmek icin daha fazla elmas gerekiyor.", host.Text("messageText"));
        });
    }

    [Fact]
    public void ChoosingAnUnlockedItemAppliesAndSavesIt()
    {
        Host host = Start("pref UnlockedShapes ,Cube,Pyramid", "pref ChoosenShape Cube", "wait 1", "click Pyramid", "wait 0.1");

        Assert.Equal("Pyramid", PlayerPrefs.GetString("ChoosenShape"));
        Assert.Equal("Pyramid", host.Get<MeshFilter>("previewObject").mesh.name);
        Assert.True(host.Find("Pyramid").transform.Find("selected").gameObject.activeSelf);
        Assert.False(host.Find("Cube").transform.Find("selected").gameObject.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("TotalDiamond"));
    }

    [Fact]
    public void BuyingBoostsAddsThemAtOnceAndCountsDown()
    {
        Host host = Start("wait 1", "click boostChoice(Clone) 2");
        Assert.Equal(8, PlayerPrefs.GetInt("SlowMotionBoostCount"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalDiamond"));

        host.Do("wait 2");

        Assert.Equal(80, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.Equal("80", host.Text("totalDiamondText"));
    }

    [Fact]
    public void TooFewDiamondsForBoosts()
    {
        Host host = Start("pref TotalDiamond 10", "wait 1", "click boostChoice(Clone) 2", "wait 1");

        Assert.Equal("You need more diamond to get this item.", host.Text("messageText"));
        Assert.Equal(5, PlayerPrefs.GetInt("SlowMotionBoostCount"));
        Assert.Equal(10, PlayerPrefs.GetInt("TotalDiamond"));
    }
}
