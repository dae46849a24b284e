// The "Menu" scene as the editor would save it: the objects, the game's scripts, their inspector
// values and the button wiring. Art is blank placeholders.
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds the menu scene: a main camera, three view points turned to face different ways, a canvas
/// with the menu bar, play, share and reward buttons, and the settings, shop, mission chest and
/// decorative scenery that the helpers after Build add. One MenuControlScript is made in Build and
/// passed to Settings and Shop, which fill its text fields as they create each label. Shop also
/// registers its item and boost templates with Player.Resource under folder names, and hands
/// Player.Asset templates to its grids.
/// </summary>
static class MenuScene
{
    /// <summary>A blank 1x1 PNG: the placeholder for the bundled share image.</summary>
    static readonly byte[] blankPng = System.Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

    public static void Build()
    {
        Make("Main Camera", null, typeof(Camera)).Tagged("MainCamera");
        Make("EventSystem", null, typeof(EventSystem));
        GameObject homeView = Make("homeView", null);
        GameObject settingsView = Make("settingsView", null);
        // Home keeps no rotation, while settings is turned -90 and shop 90 about y; these
        // transforms are what the bar buttons pass to navigateMenuCamera.
        settingsView.transform.rotation = Quaternion.Euler(0, -90, 0);
        GameObject shopView = Make("shopView", null);
        shopView.transform.rotation = Quaternion.Euler(0, 90, 0);

        GameObject canvas = Make("Canvas", null);
        var menu = Make("MenuController", null, typeof(AudioSource)).AddComponent<MenuControlScript>();
        menu.GetComponent<AudioSource>().clip = Clip("MenuMusic");
        menu.sharingImage = new TextAsset { name = "sharinImage", bytes = blankPng };
        // The bar panel sits at (0, -4, 5); its buttons are at local x -2, 0 and 2, and the orb
        // starts at (-2, -4, 4.5), half a unit in front of the home button.
        menu.menuControllerPanel = Make("menuPanel", canvas).At(0, -4, 5);

        var orb = Sphere("controllerOrb", null, 0.2f).At(-2, -4, 4.5f).AddComponent<menuControllerSphereScript>();
        orb.speed = 2;
        orb.range = 0.3f;
        orb.color = Color.cyan;
        MenuBarButton(menu, orb, "homeButton", homeView, -2);
        MenuBarButton(menu, orb, "settingsButton", settingsView, 0);
        MenuBarButton(menu, orb, "shopButton", shopView, 2);

        menu.playButtonTMP = Label(Button(canvas, "playButton", menu.playGame).gameObject, "playLabel", "LEVEL");
        Button(canvas, "shareButton", menu.shareButton);
        // The reward button gets no click action here; its RewardedAdsScript is given "inMenu",
        // and its label keeps an Animator beside the text.
        GameObject reward = Button(canvas, "rewardButton", null).gameObject;
        reward.AddComponent<RewardedAdsScript>().controller = "inMenu";
        menu.rewardButtonTMP = Make("rewardLabel", reward, typeof(TextMeshProUGUI), typeof(Animator)).GetComponent<TextMeshProUGUI>();
        menu.rewardButtonTMP.text = "EARN\nEXTRA\nSLOWER !";
        Make("AdsController", null).AddComponent<AdsControllerScript>();

        Settings(canvas, menu);
        Shop(canvas, menu);
        MissionChest(canvas);
        Scenery();
    }

    static void MenuBarButton(MenuControlScript menu, menuControllerSphereScript orb, string name, GameObject view, float x)
    {
        Button button = Button(menu.menuControllerPanel, name, null);
        button.gameObject.At(x, 0, 0);
        // The image is fully transparent, so the button can be clicked but is not seen.
        button.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        // Listeners run in the order added: the camera is sent to the view, then the orb to this
        // button; both lambdas keep this call's view and button.
        button.onClick.AddListener(() => menu.navigateMenuCamera(view.transform));
        button.onClick.AddListener(() => orb.setNewCoordinates(button.transform));
    }

    static void Settings(GameObject canvas, MenuControlScript menu)
    {
        var settings = Make("SettingsPanel", canvas).At(-5, 0, 0).AddComponent<SettingsPanelScript>();
        GameObject panel = settings.gameObject;
        menu.settingsPanelTMP = Label(panel, "settingsTitle", "SETTINGS");
        menu.soundSettingsPanelTMP = Label(panel, "soundTitle", "SOUND SETTINGS");
        menu.musicTMP = Label(panel, "musicLabel", "Menu Music");
        menu.sfxTMP = Label(panel, "sfxLabel", "Sound Effects");
        menu.gameModeSettingsTMP = Label(panel, "modeTitle", "GAME SETTINGS");
        settings.musicToggle = Add<Toggle>(panel, "musicToggle");
        settings.musicToggleMuteImage = Add<RawImage>(settings.musicToggle.gameObject, "musicMute");
        settings.soundEffectsToggle = Add<Toggle>(panel, "soundEffectsToggle");
        settings.soundEffectsToggleMuteImage = Add<RawImage>(settings.soundEffectsToggle.gameObject, "soundEffectsMute");

        // Each row holds the button's object name, which is also the mode string passed to
        // setGameMode, then its title and its explanation.
        string[,] modes =
        {
            { "Free", "Free Mode", "No move time and no protection capsules." },
            { "TimeLimited", "Time Limited", "Play against time after the first move." },
            { "Blocked", "Blocked", "Watch out for the protection capsules." },
            { "Veteran", "Blocked and Time Limited", "Play with move time and protection capsules." },
        };
        var texts = new TextMeshProUGUI[8];
        for (int i = 0; i < 4; i++)
        {
            // mode is a fresh variable on every pass, so each button's lambda keeps its own name;
            // capturing i instead would read 4 after the loop and go past the table.
            string mode = modes[i, 0];
            GameObject button = Button(panel, mode, () => settings.setGameMode(mode)).gameObject;
            Add<RawImage>(button, "selected");
            // Titles go to even slots and explanations to odd ones: Blocked, at i = 2, fills
            // texts[4] and texts[5], which become blockedTMP and blockedExpTMP.
            texts[2 * i] = Label(button, "title", modes[i, 1]);
            texts[2 * i + 1] = Label(button, "info", modes[i, 2]);
            Label(Add<Slider>(button, "progress").gameObject, "progressText", "");
            settings.modeButtonsList.Add(button);
        }
        menu.freeTMP = texts[0];
        menu.freeExpTMP = texts[1];
        menu.timeLimitedTMP = texts[2];
        menu.timeLimitedExpTMP = texts[3];
        menu.blockedTMP = texts[4];
        menu.blockedExpTMP = texts[5];
        menu.veteranTMP = texts[6];
        menu.veteranExpTMP = texts[7];
    }

    static void Shop(GameObject canvas, MenuControlScript menu)
    {
        GameObject panel = Make("ShopPanel", canvas).At(5, 0, 0).Tagged("InnerShopPanelTag");
        var shop = panel.AddComponent<InnerShopScript>();
        // The preview object gets a mesh named Sphere and a trail renderer; the same object
        // becomes theTarget of the shared choice template.
        shop.mGameObject = Make("previewObject", panel, typeof(MeshFilter), typeof(Renderer), typeof(TrailRenderer));
        shop.mGameObject.GetComponent<MeshFilter>().mesh = new Mesh { name = "Sphere" };
        menu.innerShopTMP = Label(panel, "shopTitle", "SHOP");
        menu.shapeTMP = Label(panel, "shapesTitle", "Spheres");
        menu.trailTMP = Label(panel, "trailsTitle", "Trails");
        menu.boostTMP = Label(panel, "boostsTitle", "Boosts");
        Label(panel, "totalDiamondText", "").gameObject.Tagged("totalDiamondCountTextTag");
        GameObject message = Make("messagePanel", panel).Tagged("innerShopMessagePanelTag");
        message.AddComponent<MessagePanelScript>().messageTMP = Label(message, "messageText", "");

        // Shapes and trails share one choice template and are told apart by each grid's gridname;
        // boosts get a template of their own with a price, a count and BuyBoostMethod on click.
        GameObject choice = ChoicePrefab(shop.mGameObject);
        Grid(panel, "shapesGrid", "shapes", choice);
        Grid(panel, "trailsGrid", "trails", choice);
        GameObject boostChoice = Make("boostChoice", null, typeof(Image), typeof(Button));
        var buy = boostChoice.AddComponent<BuyBoostButtonScript>();
        buy.requiredDiamondText = Label(boostChoice, "price", "");
        buy.givingSlowMotionBoostCountText = Label(boostChoice, "count", "");
        boostChoice.GetComponent<Button>().onClick.AddListener(buy.BuyBoostMethod);
        Grid(panel, "boostsGrid", "boosts", StandIn.Player.Asset(boostChoice));

        // Three shapes with price and required level: Cube 50 and level 1, Pyramid 150 and 1, Star
        // 500 and 8; each has a RawImage, so ShopItem also gives it a thumbnail texture of the
        // same name.
        ShopItem("ShapePrefabs", "Cube", 50, 1, typeof(MeshFilter), typeof(RawImage)).GetComponent<MeshFilter>().sharedMesh = new Mesh { name = "Cube" };
        ShopItem("ShapePrefabs", "Pyramid", 150, 1, typeof(MeshFilter), typeof(RawImage)).GetComponent<MeshFilter>().sharedMesh = new Mesh { name = "Pyramid" };
        ShopItem("ShapePrefabs", "Star", 500, 8, typeof(MeshFilter), typeof(RawImage)).GetComponent<MeshFilter>().sharedMesh = new Mesh { name = "Star" };
        // Trails carry no RawImage and so get no thumbnail from ShopItem; their picture is the
        // sprite set here, named like the trail's material.
        foreach (var (name, price, level) in new[] { ("Flame", 40, 1), ("Rainbow", 60, 6) })
        {
            var trail = ShopItem("TrailPrefabs", name, price, level, typeof(TrailPrefabsScript)).GetComponent<TrailPrefabsScript>();
            trail.trailPrefabMaterial = new Material { name = name };
            trail.trailPrefabImage = new Sprite { name = name, texture = new Texture { name = name } };
        }
        // Boosts skip ShopItem: they have no InventoryObjectScript, and their price and
        // slow-motion count sit on SlowerBoostPrefabScript; Boost3 costs 20 for 3 and Boost10 50
        // for 10.
        foreach (var (name, price, count) in new[] { ("Boost3", 20, 3), ("Boost10", 50, 10) })
        {
            var boost = Make(name, null).AddComponent<SlowerBoostPrefabScript>();
            boost.requiredDiamond = price;
            boost.givingSlowMotionBoostCount = count;
            StandIn.Player.Resource("BoostPrefabs", boost.gameObject);
        }
    }

    /// <summary>The shop button: thumbnail, price then level text, lock, selection frame and diamond icon.</summary>
    static GameObject ChoicePrefab(GameObject preview)
    {
        GameObject choice = Make("choice", null, typeof(Image), typeof(Button));
        var script = choice.AddComponent<ChoiceButtonScript>();
        Add<RawImage>(choice, "thumbnail");
        script.RequiredDiamondText = Label(choice, "price", "").gameObject;
        script.RequiredLevelText = Label(choice, "level", "").gameObject;
        script.diamondCountIcon = Add<Image>(choice, "diamondIcon").gameObject;
        script.lockedPanel = Add<Image>(choice, "locked").gameObject;
        script.selectedPanel = Add<Image>(choice, "selected").gameObject.Hidden();
        script.theTarget = preview;
        choice.GetComponent<Button>().onClick.AddListener(script.swapMeshOrTrail);
        return StandIn.Player.Asset(choice);
    }

    static void Grid(GameObject panel, string name, string gridname, GameObject choicePrefab)
    {
        var grid = Make(name, panel).AddComponent<PopulateGridLayout>();
        grid.gridname = gridname;
        grid.choicePrefab = choicePrefab;
    }

    static GameObject ShopItem(string folder, string name, int price, int level, params System.Type[] types)
    {
        // The item is built at the scene root with the caller's component types, given its price
        // and level, registered under the folder, and returned so the caller can add a mesh.
        GameObject item = Make(name, null, types);
        var inventory = item.AddComponent<InventoryObjectScript>();
        inventory.requiredDiamond = price;
        inventory.requiredLevel = level;
        if (item.GetComponent<RawImage>() != null)
        {
            item.GetComponent<RawImage>().texture = new Texture { name = name };
        }
        StandIn.Player.Resource(folder, item);
        return item;
    }

    static void MissionChest(GameObject canvas)
    {
        GameObject chest = Make("MissionChest", canvas, typeof(Animator), typeof(AudioSource)).At(0, 2, 0);
        chest.GetComponent<AudioSource>().clip = Clip("ChestOpen");
        var mission = chest.AddComponent<MissionChestScript>();
        // The diamonds holder starts hidden and the mission button starts not interactable; its
        // click goes to getTheMissionChest.
        mission.DiamondsHolder = Make("diamonds", chest).Hidden();
        mission.missionChestTMP = Label(chest, "missionText", "");
        mission.rewardDiamondTMP = Make("rewardText", chest, typeof(TextMeshProUGUI), typeof(Animator)).GetComponent<TextMeshProUGUI>();
        mission.missionButton = Button(chest, "missionButton", mission.getTheMissionChest);
        mission.missionButton.interactable = false;
    }

    /// <summary>The decorative spheres, one for each way of moving, and the space background.</summary>
    static void Scenery()
    {
        GameObject spheres = Make("Spheres", null);
        // ways and colors are parallel arrays of seven; sphere i gets the ith name and colour and
        // a speed of 1 + 0.2i, from 1.0 up to 2.2, and stands at x = -3 + i, from -3 to 3.
        string[] ways = { "upToDown", "downToUp", "leftToRightWithAngle", "rightToLeftWithAngle", "rightToLeft", "leftToRight", "idle" };
        Color[] colors = { Color.yellow, Color.cyan, Color.green, Color.red, Color.gray, Color.white, Color.yellow };
        for (int i = 0; i < ways.Length; i++)
        {
            var sphere = Sphere(ways[i], spheres, 0.3f).At(-3 + i, 3, 6).AddComponent<menuSphereScript>();
            // Reflection turns on the public field whose name equals the way; when
            // menuSphereScript has no such field, GetField returns null and the ?. skips the
            // assignment.
            typeof(menuSphereScript).GetField(ways[i])?.SetValue(sphere, true);
            sphere.speed = 1 + i * 0.2f;
            sphere.range = 0.5f;
            sphere.color = colors[i];
        }

        GameObject space = Make("SpaceManager", null).At(0, 0, 50);
        space.AddComponent<SpaceManager>().scrollDirection = ScrollDirection.LeftToRight;
        Sprite[] sprites = { new Sprite { name = "Star" }, new Sprite { name = "Nebula" }, new Sprite { name = "Planet" } };
        for (int i = 0; i < 6; i++)
        {
            // Six sprites spread over x = -10, -6, -2, 2, 6, 10 and y = -1, 0, 1 repeating, at z =
            // 50 with the space manager; they share one sprites array, but each gets its own
            // colours array.
            GameObject item = Make("spaceSprite" + i, space, typeof(SpriteRenderer)).At(i * 4 - 10, i % 3 - 1, 0);
            item.AddComponent<RandomColor>().colors = new[] { new Color(0.6f, 0.2f, 0.8f, 1), new Color(0.2f, 0.4f, 0.9f, 1), new Color(0.9f, 0.5f, 0.2f, 1) };
            item.AddComponent<RandomSprite>().sprites = sprites;
            item.AddComponent<RandomRotation>();
            item.AddComponent<RandomSize>();
        }
        Make("BackgroundCamera", null, typeof(Camera)).At(16, 0, 40).AddComponent<CameraMovement>();
    }
}
