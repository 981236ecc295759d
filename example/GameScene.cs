// Scene 0, the game's one scene (base camp and caves alike: LandManager picks by
// PlayerData.currentStage), built in code the way the scene file would hold it. Only what the
// scripts reach; menus are root canvases, inactive until opened.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scene's object tree in code, and Build fixes the order. It makes the system managers,
/// the audio objects, the flash sprite, the player, the money effect and the main HUD canvas first.
/// Next come the inactive menu canvases, then the camera with the base camp and land setup, then
/// each menu's contents, the popups, and the transition canvas last. Objects are wired to each
/// other by assigning component fields directly, so an object must exist before anything that is
/// handed a reference to it. The private helpers make positioned, sized UI children, and Prefab and
/// Sprite make template objects registered through EngineHost.MakePrefab.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// OnlineManager's server: the game server stand-in on this machine.
    /// </summary>
    public static string serverAddress = "http://127.0.0.1:3000/";

    /// <summary>
    /// Registered by Program as the builder for scene 0, so loading that scene runs it once to
    /// create every object below.
    /// </summary>
    public static void Build()
    {
        // CSVDataManager and SaveManager wake first: LandManager and RelicManager need them.
        GameObject system = new GameObject("System");
        system.AddComponent<CSVDataManager>();
        SaveManager saveManager = system.AddComponent<SaveManager>();
        saveManager.SystemObject = system;
        system.AddComponent<RelicManager>();
        OnlineManager online = system.AddComponent<OnlineManager>();
        online.serverAddress = serverAddress;
        // The loading label is parented to the System object at its origin with empty text, not to
        // any canvas.
        online.loadingText = Label("LoadingText", system.transform, 0, 0, "");
        system.AddComponent<AdmobManager>().isDebug = true;
        system.AddComponent<CustomIAPListener>();
        system.AddComponent<FrameRateManager>();

        GameObject bgm = new GameObject("Bgm");
        bgm.AddComponent<AudioSource>();
        bgm.AddComponent<BgmSystem>();
        bgm.AddComponent<AdjustVolume>().mode = 0;
        GameObject sfx = new GameObject("Sfx");
        // All four AudioSources are on Sfx before SfxManager is added, so the manager finds them
        // already present when it is added.
        for (int i = 0; i < 4; i++)
        {
            sfx.AddComponent<AudioSource>();
        }
        sfx.AddComponent<SfxManager>();
        // AdjustVolume modes match the slider modes in BuildSettings: 0 is the Bgm object and
        // BgmSlider, 1 is the Sfx object and SfxSlider.
        sfx.AddComponent<AdjustVolume>().mode = 1;

        // LandOilIndicator finds this object by the exact name "flashWhite". It starts fully
        // transparent, and its fade coroutine lowers alpha by 1.4 per second while alpha is above
        // zero.
        GameObject flash = new GameObject("flashWhite");
        flash.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

        // The name "player" is looked up by Program.ShowMap, which reads
        // PlayerMoveManager.currentPos from it.
        GameObject player = new GameObject("player");
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<PlayerMoveManager>();
        TouchManager touch = player.AddComponent<TouchManager>();
        // The marker is a prefab template, and its SpriteRenderer is added after registration on
        // the same object.
        touch.destinationMarker = Prefab("DestinationMarker");
        touch.destinationMarker.AddComponent<SpriteRenderer>();
        touch.drilingParticle = Particles("DrillingParticle", player.transform);
        player.AddComponent<AutoDrilManager>();
        PlayLevelUpEffect levelUp = player.AddComponent<PlayLevelUpEffect>();
        levelUp.levelUpEffect = Particles("LevelUpEffect", player.transform);
        levelUp.levelUpEffect2 = Particles("LevelUpEffect2", player.transform);
        player.AddComponent<SetPlayerCostume>();

        GameObject money = new GameObject("EarnMoney");
        EarnMoneyEffectManager earnMoney = money.AddComponent<EarnMoneyEffectManager>();
        // InstantiateMoney calls GetComponent<Text>() on each copy, so the template needs the Text
        // added on the next line.
        earnMoney.moneyTextPrefab = Prefab("MoneyText");
        earnMoney.moneyTextPrefab.AddComponent<Text>();

        // The HUD canvas is created active. Its children's local offsets are relative to (960,
        // 540), so the SettingButton at (860, 480) sits at (1820, 1020).
        GameObject canvas = Canvas("Canvas", true);
        // Alpha starts at 0, and Program's show command lists only Text with alpha above zero, so
        // "Saved" stays hidden until something raises it.
        Label("SavedText", canvas.transform, 0, 480, "Saved").GetComponent<Text>().color = new Color(1, 1, 1, 0);
        Button("buttonBase", canvas.transform, 800, -400).AddComponent<ChangeModeUi>();
        // The bar and its Fill child are both 400 by 20 and centred on the same point;
        // TouchManager receives the bar object.
        GameObject hpBar = Ui("LandHpBar", canvas.transform, 0, -480, 400, 20);
        Ui("Fill", hpBar.transform, 0, 0, 400, 20);
        touch.landHpBar = hpBar;
        GameObject cristal = Label("CristalText", canvas.transform, 0, 0, "");
        cristal.AddComponent<CristalIndicator>();
        GameObject currencies = Ui("Currencies", canvas.transform, -700, 480, 0, 0);
        // Reparenting with worldPositionStays false keeps the local (0, 0), so the label lands at
        // the Currencies position (-700, 480).
        cristal.transform.SetParent(currencies.transform, false);
        ((RectTransform)cristal.transform).sizeDelta = new Vector2(200, 60);
        // Label creates a 0 by 0 rect, so the size is set before the layout component is given its
        // only entry, the cristal label.
        currencies.AddComponent<AlignHorizontalLayout>().objects = new GameObject[] { cristal };
        StageNameAnimation stageName = Ui("StageName", canvas.transform, 0, 300, 0, 0).AddComponent<StageNameAnimation>();
        stageName.decoLine = Ui("DecoLine", stageName.transform, 0, 60, 800, 4);
        stageName.decoLine2 = Ui("DecoLine2", stageName.transform, 0, -60, 800, 4);
        stageName.nameText = Label("StageNameText", stageName.transform, 0, 0, "");
        // The params manager goes on before Localize, which is set to the "StageName" term;
        // BasecampText keeps the literal text "Base Camp".
        stageName.nameText.AddComponent<I2.Loc.LocalizationParamsManager>();
        stageName.nameText.AddComponent<I2.Loc.Localize>().SetTerm("StageName");
        stageName.basecampText = Label("BasecampText", stageName.transform, 0, 0, "Base Camp");

        // The menu canvases are made inactive here, before the buttons and the camera that take
        // references to them.
        GameObject shop = Canvas("ShopCanvas", false);
        GameObject relic = Canvas("RelicCanvas", false);
        GameObject stageSelect = Canvas("StageSelectCanvas", false);
        GameObject ranking = Canvas("RankingCanvas", false);
        GameObject painting = Canvas("PaintingCanvas", false);
        GameObject settings = Canvas("SettingsCanvas", false);
        // The settings canvas goes into the field named ShopCanvas, the same field
        // OpenCloseShopFrame uses for the real shop.
        Button("SettingButton", canvas.transform, 860, 480).AddComponent<SettingButton>().ShopCanvas = settings;
        GameObject shopButton = Button("ShopButton", canvas.transform, 860, 360);
        shopButton.AddComponent<OpenCloseShopFrame>().ShopCanvas = shop;
        // Zero scale hides the shop button. Program's Visible treats any zero x or y scale on an
        // object or its ancestors as hidden.
        shopButton.transform.localScale = new Vector2(0, 0);

        // Five menu canvases are passed for BasecampObjects; the settings canvas is not among
        // them.
        BuildCamera(shop, relic, stageSelect, ranking, painting);
        BuildShop(shop);
        BuildRelics(relic);
        BuildStageSelect(stageSelect);
        BuildRanking(ranking);
        BuildPainting(painting);
        BuildSettings(settings);
        BuildPopups();

        // The transition canvas is the last object Build creates. Its fade image has a 0 by 0
        // rect, is black at alpha 0, and starts inactive.
        GameObject transition = Canvas("Transition", true);
        TransitionManager transitionManager = transition.AddComponent<TransitionManager>();
        transitionManager.fadeImage = Ui("Fade", transition.transform, 0, 0, 0, 0);
        transitionManager.fadeImage.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        transitionManager.fadeImage.SetActive(false);
    }

    /// <summary>
    /// Gives the main camera the base camp objects, the menu canvases they open, and the land setup
    /// with its tile templates.
    /// </summary>
    private static void BuildCamera(GameObject shop, GameObject relic, GameObject stageSelect, GameObject ranking, GameObject painting)
    {
        GameObject camera = new GameObject("Main Camera");
        // For the 9-wide map (cells 0 to 8) x 4 is the middle column, matching Program's tap
        // formula, where cell x 4 maps to pixel 960.
        camera.transform.position = new Vector3(4, 3.5f, -10);
        camera.AddComponent<Camera>();
        BasecampObjects basecamp = camera.AddComponent<BasecampObjects>();
        // The prefab names are the localisation terms of the base camp labels.
        string[] names = { "Relic", "Shop", "Ranking", "StageSelect", "Painting", "Storage" };
        // Array index i holds names[i], so the order above (Relic at 0 through Storage at 5) is
        // the order BasecampObjects receives.
        basecamp.basecampObjects = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            basecamp.basecampObjects[i] = Sprite(names[i]);
        }
        basecamp.oilDecoration = Sprite("OilDecoration");
        basecamp.shopCanvas = shop;
        basecamp.relicCanvas = relic;
        basecamp.stageSelectCanvas = stageSelect;
        basecamp.rankingCanvas = ranking;
        basecamp.paintingCanvas = painting;

        LandManager land = camera.AddComponent<LandManager>();
        // With mapSize 9, Program.ShowMap prints rows 8 down to 0 and the column header
        // "012345678".
        land.mapSize = 9;
        land.rocketPrefab = Sprite("Rocket");
        land.chestPrefab = Sprite("Chest");
        land.carpetPrefab = Sprite("Carpet");
        land.baseCampFont = new Font();
        GameObject goodOil = Prefab("GoodOil");
        goodOil.AddComponent<ParticleSystem>();
        // One GoodOil particle template is shared by both tiles. The order is plain Land at 0 and
        // OilLand at 1.
        land.lands = new GameObject[] { Tile("Land", goodOil), Tile("OilLand", goodOil) };
    }

    /// <summary>
    /// Makes a sprite tile template with LandScript and a hidden "Oil" child.
    /// LandOilIndicator.SetOilLevel shows that child with the sprite "Oils/(n-1)", and
    /// DestroyOilTile hides it again.
    /// </summary>
    private static GameObject Tile(string name, GameObject goodOil)
    {
        GameObject tile = Sprite(name);
        LandScript land = tile.AddComponent<LandScript>();
        land.goodOilParticle = goodOil;
        GameObject oil = new GameObject("Oil");
        oil.transform.SetParent(tile.transform, false);
        oil.AddComponent<SpriteRenderer>();
        oil.SetActive(false);
        tile.AddComponent<LandOilIndicator>().oilObject = oil;
        return tile;
    }

    private static void BuildShop(GameObject shop)
    {
        shop.AddComponent<ShopManager>();
        GameObject upgrades = Ui("UpgradeList", shop.transform, 0, 0, 0, 0);
        GameObject costumes = Ui("CostumeList", shop.transform, -716, 300, 0, 0);
        GameObject exchange = Ui("ExchangeList", shop.transform, 0, 0, 0, 0);
        GameObject category = Ui("Category", shop.transform, 0, 420, 0, 0);
        string[] tabs = { "UpgradeTab", "CostumeTab", "ExchangeTab" };
        for (int i = 0; i < tabs.Length; i++)
        {
            // Tabs sit at x -300, 0 and 300. Each tab gets the same three lists, and its
            // categoryId equals its own list's index there: 0 upgrades, 1 costumes, 2 exchange.
            CategoryButtonScript tab = Button(tabs[i], category.transform, -300 + 300 * i, 0).AddComponent<CategoryButtonScript>();
            tab.categoryId = i;
            tab.CategoryLists = new GameObject[] { upgrades, costumes, exchange };
        }

        GameObject rankPanel = Ui("RankPanel", upgrades.transform, 0, 300, 0, 0);
        GameObject drill = Button("UpgradeDrill", upgrades.transform, 0, 100);
        Label("DrillPrice", drill.transform, 0, -40, "");
        Label("DrillLevel", drill.transform, 0, 40, "");
        // The rank label sits in RankPanel, outside the drill button, but UpgradeDrill is the one
        // given it; the price and level labels sit 40 below and above each button.
        drill.AddComponent<UpgradeDrill>().rankText = Label("RankText", rankPanel.transform, 0, 0, "");
        GameObject efficient = Button("UpgradeEfficient", upgrades.transform, 0, -150);
        Label("EfficientPrice", efficient.transform, 0, -40, "");
        Label("EfficientLevel", efficient.transform, 0, 40, "");
        efficient.AddComponent<UpgradeEfficient>();

        costumes.AddComponent<AlignShopListEditor>();
        for (int i = 0; i < 6; i++)
        {
            GameObject costume = Button("Costume" + i, costumes.transform, 0, 0);
            Ui("CostumeImage" + i, costume.transform, -100, 0, 0, 0).AddComponent<Image>();
            // Prices are 30 times the index: Costume0 shows "0" and Costume5 shows "150". Localize
            // is added without a term.
            Label("CostumePrice" + i, costume.transform, 100, 0, (30 * i).ToString()).AddComponent<I2.Loc.Localize>();
            costume.AddComponent<CostumeButton>().buttonId = i;
        }

        // The two arrays pair by index: offer 0 has multiplier 10 and cost 10 at y 100, and offer
        // 1 has multiplier 60 and cost 50 at y -150.
        int[] multipliers = { 10, 60 };
        int[] costs = { 10, 50 };
        for (int i = 0; i < multipliers.Length; i++)
        {
            GameObject offer = Button("Exchange" + i, exchange.transform, 0, 100 - 250 * i);
            offer.AddComponent<Text>();
            ExchangeButtonScript button = offer.AddComponent<ExchangeButtonScript>();
            // ExchangeButtonScript takes the multiplier as ulong, while ExchangeParamManager below
            // takes the same value as int.
            button.multiplier = (ulong)multipliers[i];
            button.cost = costs[i];
            offer.AddComponent<I2.Loc.LocalizationParamsManager>();
            offer.AddComponent<I2.Loc.Localize>().SetTerm("ExchangeCoins");
            offer.AddComponent<ExchangeParamManager>().multiplier = multipliers[i];
        }
        CloseButton(shop);
    }

    private static void BuildRelics(GameObject relic)
    {
        // The relic item template is 200 by 200. BestMark is hidden in its top-right corner at
        // (80, 80).
        GameObject item = Prefab("RelicItem");
        ((RectTransform)item.transform).sizeDelta = new Vector2(200, 200);
        item.AddComponent<Image>();
        Ui("RelicImage", item.transform, 0, 0, 0, 0).AddComponent<Image>();
        Label("RelicLevel", item.transform, 0, -80, "");
        Ui("BestMark", item.transform, 80, 80, 0, 0).SetActive(false);
        RelicItem relicItem = item.AddComponent<RelicItem>();
        ButtonInScroll scrollButton = item.AddComponent<ButtonInScroll>();
        scrollButton.touchFunction = new UnityEvent();
        // Touching through ButtonInScroll calls Touched on the template's own RelicItem, through a
        // fresh UnityEvent.
        scrollButton.touchFunction.AddListener(relicItem.Touched);

        // RelicCircle, SwitchingButtonScript and RelicDisplayManager all receive this one list
        // object.
        GameObject list = Ui("RelicList", relic.transform, 0, 300, 1100, 0);
        list.AddComponent<RelicListUi>().relicItemPrefab = item;

        GameObject circle = Ui("Circle", relic.transform, 0, -250, 0, 0);
        RelicCircle relicCircle = circle.AddComponent<RelicCircle>();
        relicCircle.relicListUi = list;
        relicCircle.slots = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three hidden slots sit at x -150, 0 and 150.
            relicCircle.slots[i] = Ui("Slot" + i, circle.transform, -150 + 150 * i, 0, 0, 0);
            relicCircle.slots[i].AddComponent<Image>();
            relicCircle.slots[i].SetActive(false);
        }
        GameObject switching = Button("SwitchButton", relic.transform, -700, -250);
        Label("SwitchText", switching.transform, 0, 0, "").AddComponent<I2.Loc.Localize>().SetTerm("Enchant");
        SwitchingButtonScript switchingButton = switching.AddComponent<SwitchingButtonScript>();
        switchingButton.Circle = circle;
        switchingButton.relicListUi = list;
        Button("SynthesisButton", relic.transform, 0, -420).AddComponent<SynthesisButtonScript>();

        // Eight entries summing to 1.0 (0.5 + 0.3 + 0.15 + 0.05). The crystal and coin gachas
        // share this one array instance, so a change through either shows in both.
        float[] percentages = { 0.5f, 0.3f, 0.15f, 0.05f, 0f, 0f, 0f, 0f };
        GachaButtons cristalGacha = GachaButton("GachaCristal", relic, 500).AddComponent<GachaButtons>();
        cristalGacha.percentages = percentages;
        cristalGacha.price = 30;
        // The ad gacha gets isAd and no percentages or price. The three gacha buttons sit at x
        // 500, 650 and 800.
        GachaButton("GachaAd", relic, 650).AddComponent<GachaButtons>().isAd = true;
        GachaWithCoinButton coinGacha = GachaButton("GachaCoin", relic, 800).AddComponent<GachaWithCoinButton>();
        coinGacha.percentages = percentages;

        GameObject display = Ui("RelicDisplay", relic.transform, 0, 0, 0, 0);
        RelicDisplayManager displayManager = display.AddComponent<RelicDisplayManager>();
        displayManager.display = Ui("RelicPopup", display.transform, 0, 0, 0, 0);
        displayManager.relicImage = Ui("WonRelicImage", displayManager.display.transform, 0, 50, 0, 0);
        displayManager.relicImage.AddComponent<Image>();
        displayManager.relicLevelText = Label("WonRelicLevel", displayManager.display.transform, 0, -100, "");
        // The won-relic popup starts hidden, with its image 50 above centre and its level text 100
        // below.
        displayManager.display.SetActive(false);
        displayManager.relicListUi = list;
        CloseButton(relic);
    }

    /// <summary>
    /// Places the button at the given x on y -250 of the relic canvas, with an icon 30 above centre
    /// and a label 40 below.
    /// </summary>
    private static GameObject GachaButton(string name, GameObject relic, float x)
    {
        GameObject button = Button(name, relic.transform, x, -250);
        Ui(name + "Icon", button.transform, 0, 30, 0, 0).AddComponent<Image>();
        Label(name + "Text", button.transform, 0, -40, "");
        return button;
    }

    private static void BuildStageSelect(GameObject stageSelect)
    {
        // StageSelectUiManager copies this template; Program's Find addresses the copies as
        // StageButton#N.
        GameObject button = Prefab("StageButton");
        button.AddComponent<Image>();
        StageSelectButtonScript script = button.AddComponent<StageSelectButtonScript>();
        script.nameText = Label("StageButtonName", button.transform, 0, 150, "");
        script.oilImage = Ui("StageButtonOil", button.transform, 0, 0, 0, 0);
        script.oilImage.AddComponent<Image>();
        script.infText = Label("StageButtonInfo", button.transform, 0, -150, "");
        script.oilCost = Ui("StageButtonCost", button.transform, 0, -150, 0, 0);
        Label("StageButtonCostText", script.oilCost.transform, 0, 0, "");

        // At x -960 the list's origin falls on the canvas's left edge, 960 - 960 = 0.
        GameObject list = Ui("StageList", stageSelect.transform, -960, 0, 0, 0);
        list.AddComponent<StageSelectUiManager>().buttonPrefab = button;
        CloseButton(stageSelect);
    }

    private static void BuildRanking(GameObject ranking)
    {
        RankingManager manager = ranking.AddComponent<RankingManager>();
        manager.rankingText = Label("RankingText", ranking.transform, 0, 100, "");
        manager.myRankText = Label("MyRankText", ranking.transform, 0, -400, "");
        CloseButton(ranking);
    }

    private static void BuildPainting(GameObject painting)
    {
        GameObject display = Ui("UpDisplay", painting.transform, 0, 200, 0, 0);
        display.AddComponent<Image>();
        display.AddComponent<PaintingDisplay>();
        // colors and codes pair by index: basic b, red r, blue u, green g. PaintingDisplay loads
        // "Costumes/{id}/{colour}" sprites by these names and checks for "basic" when enabled.
        string[] colors = { "basic", "red", "blue", "green" };
        string[] codes = { "b", "r", "u", "g" };
        for (int i = 0; i < colors.Length; i++)
        {
            // Colour buttons sit at x -300, -100, 100 and 300, and every one targets the same
            // display.
            GameObject button = Button("Color" + colors[i], painting.transform, -300 + 200 * i, -250);
            Ui("Lock" + colors[i], button.transform, 0, 0, 0, 0).AddComponent<Image>();
            ColorButtons color = button.AddComponent<ColorButtons>();
            color.targetObject = display;
            color.myColor = colors[i];
            color.colorCode = codes[i];
        }
        CloseButton(painting);
    }

    private static void BuildSettings(GameObject settings)
    {
        SettingUiManager manager = settings.AddComponent<SettingUiManager>();
        // Only the button frame stays active. The register, login and user frames are each hidden
        // right after their children are made.
        manager.buttonFrame = Ui("ButtonFrame", settings.transform, 0, 0, 0, 0);
        manager.registerFrame = Ui("RegisterFrame", settings.transform, 0, 0, 0, 0);
        // Field puts the id input 100 above and the password input 100 below the centre of its
        // frame.
        manager.registerId = Field("RegisterId", manager.registerFrame, 100);
        manager.registerPw = Field("RegisterPw", manager.registerFrame, -100);
        manager.registerFrame.SetActive(false);
        manager.loginFrame = Ui("LoginFrame", settings.transform, 0, 0, 0, 0);
        manager.loginId = Field("LoginId", manager.loginFrame, 100);
        manager.loginPw = Field("LoginPw", manager.loginFrame, -100);
        manager.loginFrame.SetActive(false);
        manager.userFrame = Ui("UserFrame", settings.transform, 0, 0, 0, 0);
        manager.userIdText = Label("UserIdText", manager.userFrame.transform, 0, 0, "");
        manager.userFrame.SetActive(false);

        for (int mode = 0; mode < 2; mode++)
        {
            // Mode 0 makes BgmSlider at y -300 and mode 1 makes SfxSlider at y -400. Each slider's
            // onValueChanged calls ChangeVolume on its own VolumeManager.
            GameObject slider = Ui(mode == 0 ? "BgmSlider" : "SfxSlider", settings.transform, 0, -300 - 100 * mode, 600, 40);
            VolumeManager volume = slider.AddComponent<VolumeManager>();
            volume.mode = mode;
            slider.AddComponent<Slider>().onValueChanged.AddListener(volume.ChangeVolume);
        }
    }

    private static void BuildPopups()
    {
        GameObject popups = Canvas("Popups", true);
        PopupManager manager = popups.AddComponent<PopupManager>();
        // The popups are indexed in the order of names: PaintingPopup is 0 and SaveSuccessPopup is
        // 5. Each is 800 by 500, hidden, with a label showing its own name.
        manager.price = 10;
        string[] names = { "PaintingPopup", "ChestPopup", "FailPopup", "RegisterFailPopup", "RegisterFailIdPopup", "SaveSuccessPopup" };
        manager.popups = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            manager.popups[i] = Ui(names[i], popups.transform, 0, 0, 800, 500);
            manager.popups[i].AddComponent<Image>();
            Label(names[i] + "Text", manager.popups[i].transform, 0, 100, names[i]);
            manager.popups[i].SetActive(false);
        }
    }

    /// <summary>
    /// Every canvas sits at (960, 540) with a GraphicRaycaster, so child offsets are measured from
    /// the screen centre.
    /// </summary>
    private static GameObject Canvas(string name, bool active)
    {
        GameObject canvas = new GameObject(name);
        canvas.transform.position = new Vector3(960, 540, 0);
        canvas.AddComponent<GraphicRaycaster>();
        canvas.SetActive(active);
        return canvas;
    }

    private static void CloseButton(GameObject menu)
    {
        // The close button is named after the menu, such as "ShopCanvasClose", and placed at (860,
        // 480). It uses the same OpenCloseShopFrame as the shop button, pointed at its own menu.
        Button(menu.name + "Close", menu.transform, 860, 480).AddComponent<OpenCloseShopFrame>().ShopCanvas = menu;
    }

    /// <summary>
    /// SetParent with false keeps local values, then localPosition and sizeDelta are set in parent
    /// space. Every UI helper below builds on this one.
    /// </summary>
    private static GameObject Ui(string name, Transform parent, float x, float y, float width, float height)
    {
        GameObject ui = new GameObject(name);
        ui.transform.SetParent(parent, false);
        ui.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)ui.transform).sizeDelta = new Vector2(width, height);
        return ui;
    }

    private static GameObject Button(string name, Transform parent, float x, float y)
    {
        // Buttons are fixed at 200 by 120 with an Image, whatever they hold.
        GameObject button = Ui(name, parent, x, y, 200, 120);
        button.AddComponent<Image>();
        return button;
    }

    private static GameObject Label(string name, Transform parent, float x, float y, string text)
    {
        // Labels get a 0 by 0 rect, so callers that need a size set sizeDelta themselves, as the
        // crystal label does.
        GameObject label = Ui(name, parent, x, y, 0, 0);
        label.AddComponent<Text>().text = text;
        return label;
    }

    private static GameObject Field(string name, GameObject frame, float y)
    {
        GameObject field = Ui(name, frame.transform, 0, y, 600, 80);
        field.AddComponent<InputField>();
        return field;
    }

    private static GameObject Particles(string name, Transform parent)
    {
        // Particle objects are made through Ui, so they sit at their parent's origin with a 0 by 0
        // rect.
        GameObject particles = Ui(name, parent, 0, 0, 0, 0);
        particles.AddComponent<ParticleSystem>();
        return particles;
    }

    private static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // Components added to the returned object after this call are on the same object that was
        // registered.
        EngineHost.MakePrefab(prefab);
        return prefab;
    }

    private static GameObject Sprite(string name)
    {
        GameObject prefab = Prefab(name);
        prefab.AddComponent<SpriteRenderer>();
        return prefab;
    }
}
