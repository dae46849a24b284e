// The level scenes "1".."10": one builder, as every level scene holds the same objects, and a
// table of each level's LevelDesignerScript values. Art is blank placeholders.
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds one level scene from the row of levels at level - 1: camera, event system, background, a
/// centre sphere carrying the GameControllerScript, a Paths object whose LevelDesignerScript is set
/// from that row, ten path templates, the chest set-up, a diamond path, particle objects and the
/// canvas. The controller and the designer made early in Build are handed to Chests and Interface,
/// which fill more of their fields, so those calls must come after both exist. Templates for paths,
/// sphere, chest, diamond and stage go through Player.Asset before they are stored in the scripts'
/// fields.
/// </summary>
static class LevelScene
{
    /// <summary>
    /// Spheres (and chests), diamonds, speed, and the LevelDesignerScript switches that are on.
    /// </summary>
    public static readonly (int spheres, int diamonds, float speed, string design)[] levels =
    {
        (2, 1, 3f, ""),
        (3, 2, 3f, "colours"),
        (5, 3, 3f, "direction"),
        (4, 2, 3.5f, "colours random"),
        (4, 3, 3.5f, "colours increment"),
        (5, 3, 4f, "colours updown"),
        (5, 3, 7f, "colours speedrandom"),
        (6, 4, 4f, "colours random direction increment"),
        (6, 4, 4f, "colours random updown"),
        (7, 5, 4.5f, "colours random direction speedrandom"),
    };

    public static void Build(int level)
    {
        // Level is 1-based: Build(4) reads row 3, giving 4 spheres and paths, 2 diamonds, speed
        // 3.5 and "colours random"; 0 or anything above 10 falls outside the table.
        var (spheres, diamonds, speed, design) = levels[level - 1];
        Make("Main Camera", null, typeof(Camera), typeof(CameraControllerScript)).Tagged("MainCamera").At(0, 0, -20);
        Make("EventSystem", null, typeof(EventSystem));
        Make("Background", null, typeof(Renderer), typeof(BackGroundObjectScript)).At(0, 0, 40);

        GameObject centre = Make("CenterSphere", null, typeof(Renderer), typeof(Light), typeof(AudioSource), typeof(Animator), typeof(SphereCollider)).Scaled(2).Tagged("centeralObject");
        var game = centre.AddComponent<GameControllerScript>();
        centre.AddComponent<VideoAdsController>();
        game.centeralObjectAnimator = centre.GetComponent<Animator>();
        game.poppingSound = Clip("Pop");
        game.levelPassSFX = Clip("LevelPass");
        game.counterSFX = Clip("Counter");
        game.magicSFX = Clip("Magic");

        var designer = Make("Paths", null).Tagged("centerPointTag").AddComponent<LevelDesignerScript>();
        game.centeralPointForPaths = designer.gameObject;
        designer.centeralObject = centre;
        designer.gameObjectCount = designer.pathCount = spheres;
        designer.diamondCount = diamonds;
        designer.objectSpeed = speed;
        designer.objectCreationTimeOut = 0.5f;
        // Each switch is on when its word appears anywhere in the design string, as a substring:
        // level 8's "colours random direction increment" turns on colours, random colour,
        // direction and increment; level 7's "speedrandom" also contains "random", so it turns on
        // changeColorRandomly besides changeSpeedRandomly.
        designer.ColorDesignACTIVATION = designer.useDifferentColorsOnStart = design.Contains("colours");
        designer.changeColorRandomly = design.Contains("random");
        designer.changeDirection = design.Contains("direction");
        designer.incrementSpeed = design.Contains("increment");
        designer.changeSpeedUpDown = design.Contains("updown");
        designer.changeSpeedRandomly = design.Contains("speedrandom");
        // The speed design is active when any of the three speed switches is on; level 3,
        // "direction", leaves both the colour and the speed designs off.
        designer.SpeedDesignACTIVATION = designer.incrementSpeed || designer.changeSpeedUpDown || designer.changeSpeedRandomly;
        designer.incrementAmount = 0.5f;
        designer.speedChangeAmount = 1;
        GameObject[] paths = new GameObject[10];
        // Point counts cycle 7, 8, 9, 10 with k % 4, and half-widths grow by 0.3 from 2: path1 has
        // 7 points over 2, path10 has 7 + 9 % 4 = 8 points over 2 + 2.7 = 4.7. All ten are built
        // on every level, whatever the sphere count.
        for (int k = 0; k < 10; k++)
        {
            paths[k] = PathPrefab("path" + (k + 1), 7 + k % 4, 2 + 0.3f * k);
        }
        designer.path1 = paths[0];
        designer.path2 = paths[1];
        designer.path3 = paths[2];
        designer.path4 = paths[3];
        designer.path5 = paths[4];
        designer.path6 = paths[5];
        designer.path7 = paths[6];
        designer.path8 = paths[7];
        designer.path9 = paths[8];
        designer.path10 = paths[9];
        // One sphere template, tagged Sphere1 with a collider and MoveOnPathScript, is built at
        // the scene root and then passed through Player.Asset.
        GameObject sphere = Sphere("Sphere", null, 0.5f).Tagged("Sphere1");
        sphere.AddComponent<SphereCollider>();
        sphere.AddComponent<MoveOnPathScript>();
        designer.mObject = StandIn.Player.Asset(sphere);

        Chests(game, designer);
        GameObject diamondPath = Make("DiamondPath", null).At(0, 8, 24).Tagged("diamondPathTag");
        var slots = diamondPath.AddComponent<DiamondPathScript>();
        // Nine slots at local x -4 to 4, one apart; with the path at (0, 8, 24), slot1 is at world
        // (-4, 8, 24) and slot9 at (4, 8, 24), and the two icons below sit one higher at either
        // end.
        for (int i = 0; i < 9; i++)
        {
            slots.path_objs.Add(Make("slot" + (i + 1), diamondPath).At(i - 4, 0, 0).transform);
        }
        game.diamondPathHolder = diamondPath;
        Make("DiamondIcon", null, typeof(Renderer), typeof(DiamondIconScript)).At(-4, 9, 24);
        Make("DiamondCountIcon", null, typeof(Renderer)).At(4, 9, 24).AddComponent<DiamondCountIconScript>().mColor = Color.cyan;

        game.showerEffect = Add<ParticleSystem>(null, "ColorShower").gameObject;
        game.fireWorksLeft = Add<ParticleSystem>(null, "FireworksLeft").gameObject;
        game.fireWorksRight = Add<ParticleSystem>(null, "FireworksRight").gameObject;
        game.fireWorksCenter = Add<ParticleSystem>(null, "FireworksCenter").gameObject;
        Interface(game);
    }

    /// <summary>A straight path through the centre from its upper to its lower end, in the x-y plane.</summary>
    static GameObject PathPrefab(string name, int points, float halfWidth)
    {
        GameObject path = Make(name, null);
        var editorPath = path.AddComponent<EditorPathScript>();
        // t runs evenly from -1 at the first point to 1 at the last, so point i lands at (t *
        // halfWidth, -t * 5): with 7 points and half-width 2, point0 is at (-2, 5), point3 at (0,
        // 0) and point6 at (2, -5). It needs at least two points, since points - 1 is the divisor.
        for (int i = 0; i < points; i++)
        {
            float t = i / (points - 1f) * 2 - 1;
            GameObject point = Make("point" + i, path).At(t * halfWidth, -t * 5, 0);
            // Only the two ends carry tags: the first point, at y = 5, is the upper end and the
            // last, at y = -5, the lower.
            point.tag = i == 0 ? "upperPointTag" : i == points - 1 ? "lowerPointTag" : "Untagged";
            editorPath.path_objs.Add(point.transform);
        }
        return StandIn.Player.Asset(path);
    }

    /// <summary>
    /// Chests sit 1.5 apart on a path 7 below the centre. Each slot of the chest stage has a base
    /// (rotated 90 about x, scale 4) whose block (rotated back, so it rises along +y) overlaps
    /// its chest from below when lowered and stands above it, in a sphere's way, when raised.
    /// </summary>
    static void Chests(GameControllerScript game, LevelDesignerScript designer)
    {
        GameObject point = Make("TreasureChests", null).At(0, -7, 0);
        var treasure = point.AddComponent<TreasureControllerScript>();
        game.treasureChestsPoint = point;
        treasure.centeralPointForPaths = designer.gameObject;
        GameObject chestPath = Make("ChestPath", null);
        var pathScript = chestPath.AddComponent<TreasurePathScript>();
        for (int i = 0; i < 9; i++)
        {
            pathScript.path_objs.Add(Make("chestPoint" + i, chestPath).At(1.5f * (i - 4), 0, 0).transform);
        }
        treasure.treasurePath = StandIn.Player.Asset(chestPath);

        // The chest template carries two mesh children, an opening effect and its own diamond
        // template, all attached before the chest itself goes through Player.Asset.
        GameObject chest = Make("Chest", null, typeof(Light), typeof(Animator), typeof(SphereCollider));
        var chestScript = chest.AddComponent<chestScript>();
        Make("Mesh1", chest, typeof(Renderer));
        Make("Mesh2", chest, typeof(Renderer));
        chestScript.chestOpenEffect = Add<ParticleSystem>(chest, "OpenEffect").gameObject;
        chestScript.diamondObject = StandIn.Player.Asset(Make("Diamond", null, typeof(Renderer)).Scaled(0.3f));
        treasure.treasureObject = StandIn.Player.Asset(chest);

        GameObject stage = Make("ChestStage", null).At(0, -7, 0);
        stage.AddComponent<ChestStageScript>();
        for (int i = 0; i < 9; i++)
        {
            // Base i shares the x of chestPoint i, 1.5 * (i - 4), running from -6 to 6, and sits
            // 0.972 below the stage, which is at y = -7.
            GameObject stageBase = Make("base" + i, stage, typeof(Renderer)).At(1.5f * (i - 4), -0.972f, 0).Scaled(4);
            stageBase.transform.localRotation = Quaternion.Euler(90, 0, 0);
            stageBase.GetComponent<Renderer>().material.color = Color.gray;
            // The block's scale of 0.25 under a base scaled 4 gives it unit size; its local z of
            // -0.043, scaled by 4 and turned by the base's 90-degree rotation, lifts it about 0.17
            // above the base.
            GameObject block = Make("block", stageBase, typeof(SphereCollider)).At(0, 0, -0.043f).Scaled(0.25f).Tagged("blockTag");
            block.transform.localRotation = Quaternion.Euler(-90, 0, 0);
            block.AddComponent<BlockControllerScript>().blockTop = Make("blockTop", block, typeof(Renderer));
        }
        game.chestStagePrefab = StandIn.Player.Asset(stage);
    }

    static void Interface(GameControllerScript game)
    {
        GameObject canvas = Make("Canvas", null);
        // One Slider component is shared by the timer's mSlider and the controller's
        // timeBarSlider; the bar is wired first and then hidden, so the scene starts without it.
        GameObject bar = Make("TimeBar", canvas, typeof(RectTransform), typeof(Slider));
        var timer = bar.AddComponent<TimeBarScript>();
        timer.mSlider = bar.GetComponent<Slider>();
        timer.mSliderReflection = Add<Slider>(bar, "TimeBarReflection");
        timer.time = 5;
        timer.centeralGameObject = game.gameObject;
        game.timeBarSlider = timer.mSlider;
        bar.SetActive(false);

        game.starterPanel = Make("StartPanel", canvas);
        game.starterCountText = Label(game.starterPanel, "startText", "");
        game.InteractiveTMP = Make("comboText", canvas, typeof(TextMeshProUGUI), typeof(Animator)).GetComponent<TextMeshProUGUI>();
        GameObject hints = Make("HowToPlayPanel", canvas, typeof(Image));
        var howTo = hints.AddComponent<HowToPlayScript>();
        howTo.starterPanel = hints;
        howTo.starterText = Label(hints, "hintText", "");
        howTo.RawImage = Add<RawImage>(hints, "hintImage").gameObject;

        Button slow = Make("slowMotionButton", canvas, typeof(RawImage), typeof(Button)).GetComponent<Button>();
        slow.onClick.AddListener(() => game.slowMotionMethod(5));
        Add<Image>(slow.gameObject, "fill");
        Add<Text>(slow.gameObject, "count");
        game.slowMotionButton = slow.gameObject;
        game.pauseButton = Button(canvas, "pauseButton", game.GamePause).gameObject;

        // LevelLanguageScript holds the label texts of two panels, so its fields are filled as the
        // pause and success panels are built.
        var texts = Make("LevelTexts", canvas).AddComponent<LevelLanguageScript>();
        game.pausePanel = Make("PausePanel", canvas);
        texts.pausedTMP = Label(game.pausePanel, "pausedLabel", "GAME PAUSED");
        texts.keepGoingTMP = Label(Button(game.pausePanel, "resumeButton", game.GameUnPause).gameObject, "resumeLabel", "Keep Going !");
        game.pausePanel.SetActive(false);

        game.nextLevelPanel = Make("SuccessPanel", canvas);
        GameObject success = game.nextLevelPanel;
        game.endOfLevelPanelTitle = Add<Text>(success, "successTitle").gameObject;
        texts.collectedTMP = Label(success, "collectedLabel", "Collected Diamonds :");
        game.collectedDiamondText = Add<Text>(success, "collectedCount");
        texts.x2TMP = Label(success, "combo2xLabel", "2x Combo :");
        game.combo2xText = Add<Text>(success, "combo2xCount");
        texts.x3TMP = Label(success, "combo3xLabel", "3x Combo :");
        game.combo3xText = Add<Text>(success, "combo3xCount");
        texts.totalTMP = Label(success, "totalLabel", "Total :");
        game.totalDiamondText = Add<Text>(success, "totalCount");
        Button(success, "nextButton", game.goNextLevel);
        Button(success, "replayButton", game.playAgainCurrentLevel);
        Button(success, "menuButton", game.goMainMenu);
        success.SetActive(false);

        game.levelFailedPanel = Make("FailedPanel", canvas);
        game.failedLevelPanelTitle = Add<Text>(game.levelFailedPanel, "failedTitle").gameObject;
        Button(game.levelFailedPanel, "continueDiamondsButton", game.continueWithDiamondsMethod);
        // The ad button has no click action of its own; its RewardedAdsScript is given "inGame",
        // where the menu's reward button gets "inMenu".
        Button(game.levelFailedPanel, "adButton", null).gameObject.AddComponent<RewardedAdsScript>().controller = "inGame";
        game.levelFailedPanel.SetActive(false);
    }
}
