/*
 * Builds the whole scene graph in code. Build first makes an inactive "Prefabs" holder, then the
 * world (runner, one segment with its triggers, cameras), then the manager objects, then the UI
 * under "UIRoot". The small helpers each create a named GameObject, add a component and return it,
 * so builders can assign results straight into script fields. The static prefabs transform is
 * shared by the builders: anything parented to it sits under an inactive holder, so it stays out
 * of play while scripts keep references to it. BuildUI gathers every menu and draggable panel into
 * lists and hands them to MenuManager and the screen fixer at its end.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene, built in code as the Unity editor would have laid it out: every object under the name
/// the scripts look up, every field wired. Placeholders are blank: no art, silent clips.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Parent for template objects (dust, flying coin, objective row). Build sets it before any
    /// builder runs, so the Obj calls that parent to it get a real transform. Because the holder is
    /// inactive, its children are inactive in the hierarchy even though their own active flag stays
    /// true.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// The order of steps matters. The holder must exist first because BuildHUD and BuildObjectives
    /// parent templates to it. The world and the managers must exist before the UI, because BuildUI
    /// looks up the object tagged MainCamera and BuildStores looks up StatsManager by name.
    /// </summary>
    public static void Build()
    {
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        prefabs = holder.transform;

        GameObject player = BuildWorld();
        BuildManagers(player);
        BuildUI(player);
    }

    /// <summary>
    /// A null parent leaves the object at scene root. With active false the object is deactivated
    /// after parenting, which is how the About and Rate dialogs and both turn triggers start
    /// hidden.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns the component rather than the object; callers reach the object through .gameObject
    /// or .transform when they need it.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Text defaults to empty. Program's widget listing skips labels whose trimmed text is empty,
    /// so such labels only appear once a script writes to them.
    /// </summary>
    static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The sprite name defaults to the object name, so a caller only sets spriteName when the two
    /// must differ, as SoundButtonBg does.
    /// </summary>
    static UISprite Sprite(string name, Transform parent, bool active = true)
    {
        UISprite sprite = Add<UISprite>(name, parent, active);
        sprite.spriteName = name;
        return sprite;
    }

    /// <summary>
    /// The ValueEditScript shares its object with the UILabel, so any field typed ValueEditScript
    /// points at an object that also displays text.
    /// </summary>
    static ValueEditScript Value(string name, Transform parent)
    {
        return Label(name, parent).gameObject.AddComponent<ValueEditScript>();
    }

    /// <summary>
    /// ValueEditScript is placed on the same object as the slider. When receiver is given, the
    /// slider's eventReceiver and functionName name the object and method meant to receive changes.
    /// With function null, functionName is left unassigned.
    /// </summary>
    static ValueEditScript Bar(string name, Transform parent, GameObject receiver = null, string function = null)
    {
        UISlider slider = Add<UISlider>(name, parent);
        slider.eventReceiver = receiver;
        if (function != null) slider.functionName = function;
        return slider.gameObject.AddComponent<ValueEditScript>();
    }

    static UITweener Tween(string name, Transform parent)
    {
        return Add<UITweener>(name, parent);
    }

    /// <summary>
    /// Makes one object per name, each carrying a tweener and a sprite named after it, and returns
    /// the tweeners in the order of the names. The AllMenuButtons arrays therefore follow the order
    /// written at each call; for example, the pause call gives Resume, NewGame, MainMenu.
    /// </summary>
    static UITweener[] Buttons(Transform parent, params string[] names)
    {
        return System.Array.ConvertAll(names, n =>
        {
            UITweener tween = Tween(n, parent);
            tween.gameObject.AddComponent<UISprite>().spriteName = n;
            return tween;
        });
    }

    /// <summary>
    /// Every menu object carries a UITweener next to its script T and is appended to menus. The
    /// order of Menu calls therefore sets the order of MenuManager.allMenus, which is built from
    /// this list at the end of BuildUI.
    /// </summary>
    static T Menu<T>(string name, Transform root, List<Menu> menus) where T : Menu
    {
        GameObject go = Obj(name, root);
        go.AddComponent<UITweener>();
        T menu = go.AddComponent<T>();
        menus.Add(menu);
        return menu;
    }

    // A button that closes its dialog.
    static void Close(string name, GameObject dialog)
    {
        // The button is a child of the dialog it targets, with state false, so the dialog and its
        // closing button appear and disappear together.
        UIButtonActivate button = Add<UIButtonActivate>(name, dialog.transform);
        button.target = dialog;
        button.state = false;
    }

    /// <summary>
    /// One store row. The entry object holds two child labels, name+"Count" and name+"Price", wired
    /// to firstLable and secondLable. For example, Entry("Boost") gives the children BoostCount and
    /// BoostPrice.
    /// </summary>
    static MultipleDataHandlerScript Entry(string name, Transform parent)
    {
        MultipleDataHandlerScript entry = Add<MultipleDataHandlerScript>(name, parent);
        entry.firstLable = Label(name + "Count", entry.transform);
        entry.secondLable = Label(name + "Price", entry.transform);
        return entry;
    }

    /// <summary>
    /// The countdown's text lives in a child label named name+"Text", for example
    /// ContinueCountDownText.
    /// </summary>
    static CountDownScript CountDown(string name, Transform parent)
    {
        CountDownScript countDown = Add<CountDownScript>(name, parent);
        countDown.LableRef = Label(name + "Text", countDown.transform);
        return countDown;
    }

    /// <summary>
    /// Returns the runner so the managers and the UI can wire to it. The "Player" tag is what
    /// Program.Send uses to find the collider it passes with OnTrigger messages.
    /// </summary>
    static GameObject BuildWorld()
    {
        GameObject player = Obj("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<Playr>();
        PlayerCharacter character = player.AddComponent<PlayerCharacter>();
        character.boostFireObj = Obj("BoostFire", player.transform);
        character.materialGO = Obj("Model", player.transform);
        character.materialGO.AddComponent<Renderer>().sharedMaterial = new Material("RunnerMaterial");

        // The scene has a single segment, placed 50 units along z, with a left turn and its pivot,
        // trigger children and jump animations.
        Segment segment = Add<Segment>("Segment", null);
        segment.transform.localPosition = new Vector3(0, 0, 50);
        segment.turnDirection = Segment.TurnDirections.Left;
        segment.Pivot = Obj("Pivot", segment.transform).transform;
        // turnTriggers holds the left trigger at index 0 and the right trigger at index 1; both
        // start inactive.
        segment.turnTriggers = new GameObject[] { Obj("LeftTurnTrigger", segment.transform, false), Obj("RightTurnTrigger", segment.transform, false) };
        Add<PivotTrigger>("PivotTrigger", segment.transform);
        Add<DeathTrigger>("DeathTrigger", segment.transform);
        // The same component as DeathTrigger with deadDrop set gives a second kind of death
        // trigger on the same segment.
        Add<DeathTrigger>("DeadDropTrigger", segment.transform).deadDrop = true;
        Add<DisableTrippingTrigger>("DisableTrippingTrigger", segment.transform);
        Add<PlayerActivateJump>("JumpTrigger", segment.transform);
        // Three jump clips; the array order is the index order the animation-change script
        // receives.
        Add<PlayerAnimationsChange>("AnimationsTrigger", segment.transform).playerJumpAnimation =
            new AnimationClip[] { new AnimationClip("FlipJump"), new AnimationClip("SpinJump"), new AnimationClip("RollJump") };

        GameObject camera = Obj("MainCamera");
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 3, -6);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        // The main camera follows the runner's transform. Its AudioListener is the one
        // Program.Show reports as off when disabled.
        camera.AddComponent<FollowTransform>().targetTransform = player.transform;
        // The cut-scene camera is not tagged, so lookups by the MainCamera tag find only the
        // object created above.
        Add<Camera>("CutSceneCamera", null).gameObject.AddComponent<CutSceneCameraScript>();
        return player;
    }

    /// <summary>
    /// Creates one object per manager, each named after its component, because Instance getters
    /// such as AchievementManager's find their object by that name. It runs after BuildWorld so
    /// that GameManager.Player can take the runner's Playr.
    /// </summary>
    static void BuildManagers(GameObject player)
    {
        Obj("StatsManager").AddComponent<StatsManager>();
        Obj("DataManager").AddComponent<DataManager>();
        Obj("AchievementManager").AddComponent<AchievementManager>();
        Obj("PowerUpsManager").AddComponent<PowerUpsManager>();
        Obj("BonusMeter").AddComponent<BonusMeter>();
        Obj("LoadGameSceneWithProgressScript").AddComponent<LoadGameSceneWithProgressScript>();
        Obj("GameManager").AddComponent<GameManager>().Player = player.GetComponent<Playr>();
        // The enemy list holds one entry, an empty object named ChasingEnemy.
        Obj("EnemiesHandlerScript").AddComponent<EnemiesHandlerScript>().enemies = new GameObject[] { Obj("ChasingEnemy") };

        SegmentsGenerator generator = Obj("SegmentsGenerator").AddComponent<SegmentsGenerator>();
        // CurrentPlayerCategory reads element 0, so the category list must not be empty; the
        // player starts in Rooftops.
        generator.SegmentCategories = Categories("Rooftops", "Temple", "Bridges");
        generator.CurrentPlayerCategory = generator.SegmentCategories[0];
        generator.pagodaStartSegment = Obj("PagodaStartSegment");
        TutorialManager tutorial = Obj("TutorialManager").AddComponent<TutorialManager>();
        // Tutorial lessons reuse SegmentCategory objects named after each lesson. The transition
        // is a one-element category array.
        tutorial.lessons = Categories("LessonJump", "LessonSlide", "LessonTurn");
        tutorial.transitionCategory = Categories("Transition");

        SoundsManager sounds = Obj("SoundsManager").AddComponent<SoundsManager>();
        sounds.numberOfAudioSources = 8;
        sounds.inGameSounds = new List<SoundsManager.InGameSounds>();
        sounds.alternativeSounds = new List<SoundsManager.InGameSounds>();
        // Each value of LevelSoundsEnum gets a main clip named after the value and an alternative
        // clip named "Alternative" plus the value. Both lists therefore end up the same length,
        // with matching soundID order.
        foreach (SoundsManager.LevelSoundsEnum id in System.Enum.GetValues(typeof(SoundsManager.LevelSoundsEnum)))
        {
            sounds.inGameSounds.Add(new SoundsManager.InGameSounds { soundID = id, soundClip = new AudioClip(id.ToString()) });
            sounds.alternativeSounds.Add(new SoundsManager.InGameSounds { soundID = id, soundClip = new AudioClip("Alternative" + id) });
        }
        // Five 60-length background clips, then two 0.3-length clips per step surface; for
        // example, RoofStep gives RoofStep1 and RoofStep2.
        sounds.backgroundSounds = Clips("NinjaRun", 5, 60f);
        sounds.wallSteps = Clips("WallStep", 2, 0.3f);
        sounds.roofSteps = Clips("RoofStep", 2, 0.3f);
        sounds.stoneSteps = Clips("StoneStep", 2, 0.3f);
        sounds.woodSteps = Clips("WoodStep", 2, 0.3f);
    }

    /// <summary>
    /// One category per name, in the given order, with only Name set.
    /// </summary>
    static SegmentCategory[] Categories(params string[] names)
    {
        return System.Array.ConvertAll(names, n => new SegmentCategory { Name = n });
    }

    /// <summary>
    /// Names are numbered from 1: count 5 with "NinjaRun" gives NinjaRun1 to NinjaRun5, all with
    /// the same length.
    /// </summary>
    static AudioClip[] Clips(string name, int count, float length)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip(name + (i + 1), length);
        return clips;
    }

    /// <summary>
    /// The menus and panels lists only become arrays at the end of this method. Every builder that
    /// adds to them must therefore run before the MenuManager block below.
    /// </summary>
    static void BuildUI(GameObject player)
    {
        Transform root = Obj("UIRoot").transform;
        var menus = new List<Menu>();
        var panels = new List<UIDraggablePanel>();

        // The loading screen has its own camera, two labels and a progress slider. It is a child
        // of UIRoot, so Program.Show lists it as a section whenever it is active.
        GameObject loading = Obj("AdditiveLoadingObject", root);
        SimpleLoadingScreen loadingScreen = loading.AddComponent<SimpleLoadingScreen>();
        loadingScreen.MainCamera = loading.AddComponent<Camera>();
        loadingScreen.loadingProgressText = Label("LoadingText", loading.transform);
        loadingScreen.versionText = Label("VersionText", loading.transform);
        loadingScreen.progressBar = Add<UISlider>("ProgressBar", loading.transform);

        MainMenuScript main = Menu<MainMenuScript>("MainMenu", root, menus);
        main.MoreCoinsButton = Add<UIImageButton>("MoreCoinsButton", main.transform);
        // The More Coins button uses one sprite name for all three states, and a UISprite is added
        // beside it on the same object.
        main.MoreCoinsButton.normalSprite = main.MoreCoinsButton.hoverSprite = main.MoreCoinsButton.pressedSprite = "MoreCoins";
        main.MoreCoinsButton.gameObject.AddComponent<UISprite>();
        main.moreAppLable = Label("MoreAppLable", main.transform, "More coins");
        main.MM = Obj("MainMenuMusic", root);
        // Requires BuildWorld to have run first; otherwise no object carries the MainCamera tag
        // and the field ends up null.
        main.MainCameraSceneListner = GameObject.FindGameObjectWithTag("MainCamera");
        main.soundsprite = Add<UIImageButton>("SoundButton", main.transform);
        main.soundsprite.normalSprite = main.soundsprite.hoverSprite = main.soundsprite.pressedSprite = "SoundOff";
        // Both the sound button and its background start on SoundOff; the background overrides the
        // default sprite name it got from Sprite.
        main.soundspriteBg = Sprite("SoundButtonBg", main.transform);
        main.soundspriteBg.spriteName = "SoundOff";
        // The About and Rate dialogs sit directly under UIRoot rather than under the main menu.
        // Each starts inactive and holds a close button aimed at itself.
        main.Aboutus = Obj("AboutUs", root, false);
        Label("AboutUsText", main.Aboutus.transform, "About us");
        Close("AboutUsBack", main.Aboutus);
        main.rateUsDialog = Obj("RateUsDialog", root, false);
        Label("RateUsText", main.rateUsDialog.transform, "Enjoying the game? Rate us!");
        Close("RateUsLater", main.rateUsDialog);

        // The HUD is returned so that MenuManager.hudRef can be set below. AchievementManager
        // reaches the HUD through that reference to show earned objectives.
        HUDMenuScript hud = BuildHUD(root, menus);
        BuildPauseAndContinue(root, menus);
        BuildStores(root, menus, panels);
        BuildObjectives(root, menus, panels);

        OptionsMenuScript options = Menu<OptionsMenuScript>("OptionsMenu", root, menus);
        options.AllMenuButtons = Buttons(options.transform, "OptionsBackButton");
        // The two volume sliders report to the options object through the named methods. The
        // tutorial and friend-marker switches are plain sliders with LimitScrollBar added.
        options.musicVolumnBar = Bar("MusicBar", options.transform, options.gameObject, "OnMusicVolumnChange");
        options.soundVolumnBar = Bar("SoundBar", options.transform, options.gameObject, "OnSoundVolumnChange");
        options.tutorialScroll = Bar("TutorialSwitch", options.transform).gameObject.AddComponent<LimitScrollBar>();
        options.friendsMarkerScroll = Bar("FriendMarkerSwitch", options.transform).gameObject.AddComponent<LimitScrollBar>();
        options.TestGUIBtn = Sprite("TestGUIButton", options.transform).gameObject;

        StatsMenuScript stats = Menu<StatsMenuScript>("StatsMenu", root, menus);
        stats.highestScore = Value("HighestScore", stats.transform);
        stats.longestRun = Value("LongestRun", stats.transform);
        stats.totalDistance = Value("TotalDistance", stats.transform);
        stats.gamesPlayed = Value("GamesPlayed", stats.transform);
        stats.totalCoins = Value("TotalCoins", stats.transform);
        stats.mostCoins = Value("MostCoins", stats.transform);
        stats.totalScores = Value("TotalScores", stats.transform);

        PopUpMenuScript popup = Menu<PopUpMenuScript>("PopUpMenu", root, menus);
        popup.DefaultPosition = new Vector2(0, 0);
        popup.popupTitle = Label("PopupTitle", popup.transform);
        string[] sizes = { "Small", "Medium" };
        // There are two popup layouts: Small at index 0 and Medium at index 1. Every per-size
        // array has length 2, and the same index always refers to the same layout.
        popup.PopupsParents = new GameObject[2];
        popup.yesBtn = new GameObject[2];
        popup.noBtn = new GameObject[2];
        popup.okBtn = new GameObject[2];
        popup.yesBtnLable = new UILabel[2];
        popup.noBtnLable = new UILabel[2];
        popup.okBtnLable = new UILabel[2];
        popup.popupMsg = new UILabel[2];
        for (int i = 0; i < 2; i++)
        {
            // Each Yes, No and Ok button holds a child label called Text. Those children share one
            // name, so name lookups should use the button names, such as SmallYes or MediumOk.
            Transform parent = (popup.PopupsParents[i] = Obj(sizes[i] + "Popup", popup.transform)).transform;
            popup.popupMsg[i] = Label(sizes[i] + "Message", parent);
            popup.yesBtnLable[i] = Label("Text", (popup.yesBtn[i] = Obj(sizes[i] + "Yes", parent)).transform);
            popup.noBtnLable[i] = Label("Text", (popup.noBtn[i] = Obj(sizes[i] + "No", parent)).transform);
            popup.okBtnLable[i] = Label("Text", (popup.okBtn[i] = Obj(sizes[i] + "Ok", parent)).transform);
        }
        popup.lightsOffSprite = Sprite("LightsOff", popup.transform);

        // The manager sits at scene root, outside UIRoot, so Show never lists it as a menu
        // section.
        MenuManager manager = Obj("MenuManager").AddComponent<MenuManager>();
        manager.allMenus = menus.ToArray();
        manager.popupRef = popup;
        manager.hudRef = hud;
        // The screen fixer gets the four draggable panels in the order they were added: store,
        // more coins, objectives, completed objectives.
        root.gameObject.AddComponent<FixScreenForiPhone5>().AllPanals = panels.ToArray();
    }

    /// <summary>
    /// Builds the in-run HUD and returns it for MenuManager.hudRef. The dust and flying-coin
    /// templates go under the inactive prefabs holder, not under the HUD.
    /// </summary>
    static HUDMenuScript BuildHUD(Transform root, List<Menu> menus)
    {
        HUDMenuScript hud = Menu<HUDMenuScript>("HUDMenu", root, menus);
        Transform t = hud.transform;
        hud.AllMenuButtons = Buttons(t, "PauseButton");
        hud.scoreCount = Value("Score", t);
        hud.coinsCount = Value("Coins", t);
        hud.scoresBGRef = Add<UpdateScaleScript>("ScoreBackground", t);
        hud.coinsBGRef = Add<UpdateScaleScript>("CoinsBackground", t);
        hud.bonusMeter1 = Bar("BonusMeter", t);
        hud.bonusMeter2 = Bar("BonusStreakMeter", t);
        // The BonusScore object carries a tweener, a label and a value editor together, so each of
        // the three can be reached from it.
        hud.bonusScore = Tween("BonusScore", t);
        hud.bonusScore.gameObject.AddComponent<UILabel>();
        hud.bonusScore.gameObject.AddComponent<ValueEditScript>();
        hud.dustParticles = Obj("Dust", prefabs);
        hud.CountDown = CountDown("CountDown", t);
        hud.achivementTweener = Tween("Achievement", t);
        hud.achivementTweener.gameObject.AddComponent<TranslatePositionScript>();
        hud.achivementsMsgLable = Label("AchievementMessage", hud.achivementTweener.transform);
        hud.tutorialMsg = Label("TutorialMessage", t);
        hud.tutorialFlyingMsg = Label("TutorialFlyingMessage", t);
        hud.tutorialFlyingMsg.gameObject.AddComponent<UITweener>();
        hud.tiledPhoneSprite = Sprite("TiltedPhone", t).gameObject;
        // Four arrow tweeners, indexed 0 to 3 as left, right, up, down.
        hud.tutorialArrowsTweener = Buttons(t, "LeftArrow", "RightArrow", "UpArrow", "DownArrow");
        hud.HighScoreObject = Tween("TopTitle", t);
        hud.HighScoreObject.gameObject.AddComponent<UILabel>();
        hud.flyingCoinsObj = Add<FlyingCoinGeneratorScript>("FlyingCoins", t);
        hud.flyingCoinsObj.coinObject = Sprite("Coin", prefabs).gameObject;
        hud.wingsSprite = Sprite("Wings", t).gameObject;
        hud.boostSprite = Sprite("Boost", t).gameObject;
        hud.megaBoostSprite = Sprite("MegaBoost", t).gameObject;
        hud.objectiveMultiplier = Value("ObjectiveMultiplier", t);
        hud.thisRunMultiplier = Value("RunMultiplier", t);
        hud.multiplierGain = Value("MultiplierGain", t);
        // Milestone thresholds in ascending order: 500, 1000, 2000.
        hud.milestonesLimit = new int[] { 500, 1000, 2000 };
        hud.multiplierBurnSprite = Add<UISpriteAnimation>("MultiplierBurn", t);
        hud.multiplierFireWorkSprite = Add<UISpriteAnimation>("MultiplierFireWork", t);
        hud.SkipTutorialBtn = Sprite("SkipTutorial", t).gameObject;
        // Three dust offsets, picked by the HUD for the normal run, a trip and a death.
        hud.dustPosDefault = new Vector3(0, 0.25f, -0.25f);
        hud.dustPosOnTrip = new Vector3(0, 0.5f, 0);
        hud.dustPosOnDeath = new Vector3(0, 0, 0.5f);
        return hud;
    }

    static void BuildPauseAndContinue(Transform root, List<Menu> menus)
    {
        // Registers the pause menu and then the continue menu, after the HUD, in the menus list.
        PauseMenuScript pause = Menu<PauseMenuScript>("PauseMenu", root, menus);
        pause.AllMenuButtons = Buttons(pause.transform, "ResumeButton", "NewGameButton", "MainMenuButton");
        pause.thisRunScore = Value("RunScore", pause.transform);
        pause.thisRunDistance = Value("RunDistance", pause.transform);
        pause.thisRunCoins = Value("RunCoins", pause.transform);
        pause.multiplyer = Value("Multiplier", pause.transform);
        pause.VoiceoverHidePause = Obj("VoiceoverHidePause", pause.transform);

        ContinueMenuScript cont = Menu<ContinueMenuScript>("ContinueMenu", root, menus);
        cont.contiueCountdown = CountDown("ContinueCountDown", cont.transform);
        cont.continueTitle = Label("ContinueTitle", cont.transform);
        cont.continuePrice = Label("ContinuePrice", cont.transform);
        // Continue and Skip are sprites that also carry UIImageButton. The skip label is a child
        // of the skip button, and priceLable refers to the same object as continuePrice.
        cont.yesBtn = Sprite("ContinueButton", cont.transform).gameObject.AddComponent<UIImageButton>();
        cont.skipBtn = Sprite("SkipButton", cont.transform).gameObject.AddComponent<UIImageButton>();
        cont.skipLable = Label("SkipText", cont.skipBtn.transform, "Skip");
        cont.priceLable = cont.continuePrice.gameObject;
        cont.coinsWithBG = Sprite("CoinsWithBackground", cont.transform).gameObject;
    }

    static void BuildStores(Transform root, List<Menu> menus, List<UIDraggablePanel> panels)
    {
        // All store rows hang under StoreScroll so they belong to the draggable panel; each row
        // gets Count and Price labels from Entry.
        StoreMenuScript store = Menu<StoreMenuScript>("StoreMenu", root, menus);
        store.AllMenuButtons = Buttons(store.transform, "StoreBackButton", "GetMoreCoinsButton");
        store.TotalCoins = Value("StoreCoins", store.transform);
        store.scrollMenu = Add<UIDraggablePanel>("StoreScroll", store.transform);
        panels.Add(store.scrollMenu);
        store.Resurrection = Entry("Wings", store.scrollMenu.transform);
        store.Boost = Entry("Boost", store.scrollMenu.transform);
        store.MegaBoost = Entry("MegaBoost", store.scrollMenu.transform);
        store.AllCharacter = new MultipleDataHandlerScript[]
        {
            Entry("FirstCharacter", store.scrollMenu.transform),
            Entry("SecondCharacter", store.scrollMenu.transform),
            Entry("ThirdCharacter", store.scrollMenu.transform)
        };

        MoreCoinMenuScript more = Menu<MoreCoinMenuScript>("MoreCoinsMenu", root, menus);
        more.AllMenuButtons = Buttons(more.transform, "MoreCoinsBackButton", "WatchVideoButton");
        // Found by name, so BuildManagers must already have run; otherwise the field is null.
        more.statmanager = GameObject.Find("StatsManager");
        more.moreMenuScroll = Add<UIDraggablePanel>("MoreCoinsScroll", more.transform);
        panels.Add(more.moreMenuScroll);
        more.moreScrollUIGrid = Add<UIGrid>("PackagesGrid", more.moreMenuScroll.transform);
        // Four packages, Package1 to Package4, each an object in the grid holding a price label
        // named Package{n}Price. Array index i holds package i+1.
        more.PackagesPriceLable = new UILabel[4];
        for (int i = 0; i < 4; i++)
            more.PackagesPriceLable[i] = Label("Package" + (i + 1) + "Price", Obj("Package" + (i + 1), more.moreScrollUIGrid.transform).transform);
        more.coinsCounter = Value("MoreCoinsTotal", more.transform);
    }

    static void BuildObjectives(Transform root, List<Menu> menus, List<UIDraggablePanel> panels)
    {
        // A single objective-row template under the inactive prefabs holder; both objective menus
        // share it through objectivePrefab.
        GameObject prefab = Obj("Objective", prefabs);
        ConditionBasedObjectEnablerScript entry = prefab.AddComponent<ConditionBasedObjectEnablerScript>();
        prefab.AddComponent<UIDragPanelContents>();
        entry.titleLable = Label("Title", prefab.transform);
        entry.descriptionLable = Label("Description", prefab.transform);
        entry.earnedMarker = Sprite("Earned", prefab.transform).gameObject;

        ObjectivesMenuScript objectives = Menu<ObjectivesMenuScript>("ObjectivesMenu", root, menus);
        objectives.AllMenuButtons = Buttons(objectives.transform, "ObjectivesBackButton");
        objectives.scrollMenu = Add<UIDraggablePanel>("ObjectivesScroll", objectives.transform);
        panels.Add(objectives.scrollMenu);
        objectives.objectiveParent = Add<UIGrid>("ObjectivesGrid", objectives.scrollMenu.transform);
        objectives.objectivePrefab = prefab;

        ObjectivesCompletedMenuScript completed = Menu<ObjectivesCompletedMenuScript>("ObjectivesCompletedMenu", root, menus);
        completed.AllMenuButtons = Buttons(completed.transform, "CompletedContinueButton");
        completed.scrollMenu = Add<UIDraggablePanel>("CompletedScroll", completed.transform);
        panels.Add(completed.scrollMenu);
        // The completed grid is assigned to both objectiveParent and objScrollGrid, so the two
        // fields name one UIGrid.
        completed.objectiveParent = completed.objScrollGrid = Add<UIGrid>("CompletedGrid", completed.scrollMenu.transform);
        completed.multipler = Value("CompletedMultiplier", completed.transform);
        completed.objectivePrefab = prefab;
    }
}
