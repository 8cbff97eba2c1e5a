/*
 * Builds the Manager's GUI subtree. It creates a GUI object holding an Animator, a GUIManager and
 * a UI camera, adds the notification popup and the countdown, and then builds a set of panels
 * whose buttons target either GUIManager or the panel's own script. At the end it makes an
 * animator controller that pairs each state name with its panels, and adds the timed follow-ups
 * and trigger transitions between those states. The static root and gui fields are set at the
 * start of Build and read by Panel, Close and the other helpers, so the helpers belong inside a
 * Build call. The talents, costumes and taunts windows are also stored on the Setup passed in.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The Manager's GUI: GUIManager with its Animator controller, notifications, countdown, every window
/// with its fields set and its buttons wired. Buttons carry unique names: `click NAME` finds them.
/// </summary>
static class GuiBuilder
{
    /// <summary>
    /// The GUI object and its GUIManager. Both are replaced on every Build.
    /// </summary>
    static GameObject root;
    static GUIManager gui;

    public static void Build(GameObject manager, Setup setup)
    {
        root = Ui.Go(manager, "GUI");
        Animator anim = root.AddComponent<Animator>();
        // With unscaled time, the GUI animator keeps running while the time scale is zero.
        anim.updateMode = AnimatorUpdateMode.UnscaledTime;
        gui = root.AddComponent<GUIManager>();
        Camera cam = Ui.Add<Camera>(root, "UI Camera");
        cam.gameObject.AddComponent<UICamera>();

        Notifications n = Ui.Add<Notifications>(root, "Notifications");
        GameObject pop = Ui.Sprite(n.gameObject, "Notification", null, false).gameObject;
        n.Anim = pop.AddComponent<Animation>();
        n.Anim.clip = Ui.Clip("Notify", 2.5f);
        n.Anim.playAutomatically = false;
        n.Label = Ui.Label(pop, "Notification Text");
        n.MissionIcon = Ui.Sprite(pop, "Mission Icon", null, false).gameObject;
        n.TrophyIcon = Ui.Sprite(pop, "Trophy Icon", null, false).gameObject;
        n.ClassicIcon = Ui.Sprite(pop, "Classic Icon", null, false).gameObject;
        n.ShopIcon = Ui.Sprite(pop, "Shop Icon", null, false).gameObject;
        gui.Notification = n;

        // The countdown clip lasts 3 s. Tick events fire at 0, 1 and 2 s, and ResumeNow fires at 3
        // s. Animation events call methods by name on the components of the CountDown object,
        // which also holds Resume.
        GameObject cd = Ui.Go(root, "CountDown", false);
        cd.AddComponent<Resume>();
        Animation ca = cd.AddComponent<Animation>();
        // Unscaled time lets the countdown advance while game time is stopped.
        ca.UseUnscaledTime = true;
        ca.clip = Ui.Clip("CountDown", 3f);
        for (int i = 0; i < 3; i++)
            ca.clip.AddEvent(new AnimationEvent { time = i, functionName = "PlayTickSound" });
        ca.clip.AddEvent(new AnimationEvent { time = 3f, functionName = "ResumeNow" });
        // Registers the clip under the name "CountDown" on top of it being the default clip.
        ca.AddClip(ca.clip, "CountDown");
        gui.CountDown = cd;

        GameObject logo = Panel("Logo");
        Ui.Sprite(logo, "Game Logo");
        // Only the logo panel's tips label has initialLoading set; the loading panel's Tips label
        // does not.
        Ui.Add<UILabel>(logo, "Init Tips").gameObject.AddComponent<TipsLabel>().initialLoading = true;
        gui.Loading = Panel("Loading");
        Ui.Add<UILabel>(gui.Loading, "Tips").gameObject.AddComponent<TipsLabel>();
        GameObject wallet = Panel("Wallet");
        GearCounter gc = wallet.AddComponent<GearCounter>();
        gc.Gears = Ui.Label(wallet, "Wallet Gears");
        gc.Stars = Ui.Label(wallet, "Wallet Stars");

        // The free-star button comes back through out because the Gratis panel's Watch Video
        // button, built below, targets it.
        GameObject menu = MainMenu(out GratisButton gratis);
        GameObject audio = Panel("Audio Panel");
        AudioPanel ap = audio.AddComponent<AudioPanel>();
        ap.Music = Ui.Button(audio, "Mute Music", Ui.D(ap, "OnMuteMusic")).GetComponent<UISprite>();
        ap.Audio = Ui.Button(audio, "Mute Audio", Ui.D(ap, "OnMuteAudio")).GetComponent<UISprite>();

        GameObject custom = Panel("Customize");
        // The three windows are kept on Setup, and their objects become the panels that the tabs
        // below switch between.
        setup.TalentsWindow = Talents(custom);
        setup.CostumesWindow = Costumes(custom, cam);
        setup.TauntsWindow = Taunts(custom);
        // The tabs: one toggle group, each tab's smart toggle showing its panel.
        string[] tabs = { "Talents", "Costumes", "Taunts" };
        GameObject[] panels = { setup.TalentsWindow.gameObject, setup.CostumesWindow.gameObject, setup.TauntsWindow.gameObject };
        // All three tabs share toggle group 1. Talents is the one that starts active and selected.
        // Each tab's activate list holds only its own panel, and its deactivate list is empty.
        for (int i = 0; i < 3; i++)
        {
            string t = tabs[i];
            GameObject tab = Ui.Sprite(custom, t + " Tab").gameObject;
            tab.AddComponent<BoxCollider>();
            UIToggle toggle = tab.AddComponent<UIToggle>();
            toggle.group = 1;
            toggle.startsActive = t == "Talents";
            UISmartToggledObjects smart = tab.AddComponent<UISmartToggledObjects>();
            smart.activate = new List<GameObject> { panels[i] };
            smart.deactivate = new List<GameObject>();
            UISelectButton sel = tab.AddComponent<UISelectButton>();
            sel.Sprite = tab.GetComponent<UISprite>();
            sel.StartSelected = t == "Talents";
        }
        // The close button lives under the GUI root, not the Customize panel. It starts inactive
        // and is listed in the Talents state next to that panel.
        GameObject closeTalents = Close("Close Talents");

        GameObject shop = Shop();
        GameObject free = Panel("Gratis");
        UILabel left = Ui.Label(free, "Stars Left");
        left.gameObject.AddComponent<StarsLeftLabel>().label = left;
        // Watch Video carries two delegates: one to the free-star button and one to GUIManager.
        Ui.Button(free, "Watch Video", Ui.D(gratis, "WatchVideo"), Ui.D(gui, "OnWatchGratisVideoClicked"));
        Ui.Button(free, "No Thanks", Ui.D(gui, "OnGratisButtonCancelled"));

        // The window sits after its toggles, so their smart toggles listen before it sets the values.
        GameObject options = Panel("Options");
        string[] names = { "Audio", "Music", "Notifications", "Vibrations", "Recording" };
        UIToggle[] toggles = new UIToggle[5];
        for (int i = 0; i < 5; i++)
            toggles[i] = Toggle(options, "Toggle " + names[i]);
        OptionsWindow ow = Ui.Add<OptionsWindow>(options, "Options Settings");
        ow.Audio = toggles[0];
        ow.Music = toggles[1];
        ow.Notifications = toggles[2];
        ow.Vibrations = toggles[3];
        ow.VideoRecording = toggles[4];
        // The setters line up by index with names and toggles (Audio, Music, Notifications,
        // Vibrations, VideoRecording), so all three arrays must stay aligned.
        string[] setters = { "OnSetAudio", "OnSetMusic", "OnSetNotifications", "OnSetVibrations", "OnSetVideoRecording" };
        for (int i = 0; i < 5; i++)
            toggles[i].onChange.Add(Ui.D(ow, setters[i]));
        Ui.Button(options, "OST", Ui.D(ow, "OSTButton"));
        Ui.Button(options, "Close Options", Ui.D(gui, "OnMenuButtonClicked"));

        GameObject stats = Panel("Statistics");
        // Each key produces a label "Stat key" whose StatLabel uses the key as both its
        // localization key and its stats name. Adding a statistic means adding its key here.
        foreach (string s in new[] { "games", "jumps", "d_jumps", "rolls", "sneaks", "gears", "stars", "keys", "tokens",
            "score", "best_score", "magnets", "shields", "teleports", "deaths",
            "save_me", "tricks", "m_cart", "c_slide", "tunnels", "w_monsters", "f_bridges", "c_missions", "gears_spent",
            "stars_spent", "tokens_spent" })
        {
            StatLabel sl = Ui.Add<UILabel>(stats, "Stat " + s).gameObject.AddComponent<StatLabel>();
            sl.LocKey = sl.StatsName = s;
            sl.Label = sl.GetComponent<UILabel>();
        }
        // This close button uses UISimpleButton instead of a button with a delegate, and the
        // host's Buttons list still includes it through its UISimpleButton case.
        GameObject closeStats = Ui.Sprite(stats, "Close Statistics").gameObject;
        closeStats.AddComponent<BoxCollider>();
        closeStats.AddComponent<UISimpleButton>().onClick.Add(Ui.D(gui, "OnMenuButtonClicked"));

        GameObject missions = Panel("Missions Window");
        MissionWindow mw = missions.AddComponent<MissionWindow>();
        mw.Level = Ui.Label(missions, "Player Level");
        mw.XpBar = Ui.Add<UISlider>(missions, "XP Bar");
        mw.XpLabel = Ui.Label(missions, "XP");
        for (int i = 0; i < 3; i++)
        {
            // The buttons are named Mission 1 to 3 but carry index 0 to 2.
            MissionButton mb = Ui.Add<MissionButton>(missions, "Mission " + (i + 1));
            mb.index = i;
            mb.Text = Ui.Label(mb.gameObject, "Mission " + (i + 1) + " Text");
            mb.Check = Ui.Sprite(mb.gameObject, "Mission " + (i + 1) + " Check", "Check");
        }
        GameObject closeMissions = Close("Close Missions");
        // Continue sits under the GUI root and starts inactive. It appears only in the Mission
        // Complete state, where it updates the missions and opens the treasure panel.
        GameObject cont = Ui.Button(root, "Continue", Ui.D(gui, "UpdateMissions"), Ui.D(gui, "ShowTreasurePanel"));
        cont.SetActive(false);

        GameObject quit = Panel("Quit Window");
        Ui.Label(quit, "Quit Text", "Quit the game?");
        Ui.Button(quit, "Quit", Ui.D(gui, "OnQuitButtonClicked"));
        Ui.Button(quit, "Cancel Quit", Ui.D(gui, "OnQuitButtonCancelled"));

        GameObject hud = Panel("HUD");
        ScoreLabel sc = Ui.Sprite(hud, "Score Label").gameObject.AddComponent<ScoreLabel>();
        sc.gameObject.AddComponent<BoxCollider>();
        sc.Score = Ui.Label(sc.gameObject, "Run Score", "0");
        sc.Gears = Ui.Label(sc.gameObject, "Run Gears", "0");
        Ui.Button(hud, "Pause", Ui.D(gui, "OnPauseButtonClicked"));
        // Controls[i] holds the control of type (ButtonType)i, for i from 0 to 2. Each control is
        // named by its type's ToString, the same text that the host's press command matches. The
        // controls start inactive, and the Gameplay state carries an ActivateTouchControls event
        // at time 0.
        gui.Controls = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            ButtonType type = (ButtonType)i;
            MobileButton mb = Ui.Sprite(hud, type.ToString()).gameObject.AddComponent<MobileButton>();
            mb.gameObject.AddComponent<BoxCollider>();
            // The type goes into MobileButton's non-public field "button", which is the field
            // GameHost.Press reads back.
            Ui.Set(mb, "button", type);
            mb.IdleColor = Color.white;
            mb.PressColor = Color.gray;
            gui.Controls[i] = mb.gameObject;
            mb.gameObject.SetActive(false);
        }

        GameObject pause = Panel("Pause Menu");
        Ui.Button(pause, "Resume", Ui.D(gui, "OnResumeButtonClicked"));
        Ui.Button(pause, "Pause Restart", Ui.D(gui, "OnRestartButtonClicked"));
        Ui.Button(pause, "Pause Home", Ui.D(gui, "OnHomeButtonClicked"));

        GameObject saveMe = Panel("Save Me Window");
        WindowSaveMe sm = saveMe.AddComponent<WindowSaveMe>();
        sm.SecondsLabel = Ui.Label(saveMe, "Save Me Seconds");
        sm.DiamondCounterLabel = Ui.Label(saveMe, "Stars Owned");
        sm.DiamondsCost = Ui.Label(saveMe, "Save Me Cost");
        sm.VideoButton = Ui.Button(saveMe, "Save Me Video", Ui.D(sm, "OnWatchVideoClicked"));
        sm.Button = Ui.Button(saveMe, "Save Me", Ui.D(sm, "OnSaveMeClicked")).GetComponent<UISprite>();

        GameObject over = Panel("Game Over");
        Ui.Label(over, "Game Over Text", "GAME OVER");
        GameObject treasure = Treasure();
        GameObject score = Score();

        // Wallet is listed in several states, and Audio Panel in both Show Main Menu and Pause.
        // Logo is followed by Show Main Menu after 2 s, Fade by Show Main Menu after 1 s, and Game
        // Over by Score after 1 s.
        RuntimeAnimatorController c = new RuntimeAnimatorController { name = "GUI" };
        c.AddState("Logo", logo);
        c.AddState("Show Main Menu", menu, wallet, audio);
        c.AddState("Fade", gui.Loading);
        c.AddState("Talents", custom, closeTalents, wallet);
        c.AddState("Score Talents", score, custom, wallet);
        c.AddState("Shop", shop, wallet);
        c.AddState("Gratis", free, wallet);
        c.AddState("Settings", options);
        c.AddState("Statistics", stats);
        c.AddState("Missions", missions, closeMissions);
        c.AddState("Quit Game", quit);
        c.AddState("Gameplay", hud);
        c.AddEvent("Gameplay", 0f, "ActivateTouchControls");
        c.AddState("Pause", pause, audio);
        c.AddState("Save Me", saveMe);
        c.AddState("Game Over", over);
        c.AddState("Mission Complete", missions, cont);
        c.AddState("Treasure", treasure, wallet);
        c.AddState("Score", score);
        c.SetNext("Logo", "Show Main Menu", 2f);
        c.SetNext("Fade", "Show Main Menu", 1f);
        c.SetNext("Game Over", "Score", 1f);
        // The score panel's Talents button flips to the talents and back without closing the score
        // (its opening ends the run's accounts, so it must not open twice).
        c.AddTransition("Score", "Score Talents", "Talents");
        c.AddTransition("Score Talents", "Score", "Score Panel");
        // Each of these menu states uses a trigger with its own name and gives no source state.
        foreach (string t in new[] { "Show Main Menu", "Talents", "Shop", "Settings", "Statistics", "Missions", "Save Me" })
            c.AddTransition(null, t, t);
        c.AddTransition(null, "Gameplay", "Game Started");
        c.AddTransition("Gameplay", "Pause", "Paused");
        // The same Paused trigger is used in both directions between Gameplay and Pause.
        c.AddTransition("Pause", "Gameplay", "Paused");
        c.AddTransition("Save Me", "Game Over", "Game Over");
        // These three transitions pass no trigger and instead give a fourth argument named after
        // the target state.
        c.AddTransition("Game Over", "Mission Complete", null, "Mission Complete");
        c.AddTransition("Game Over", "Treasure", null, "Treasure");
        c.AddTransition("Mission Complete", "Treasure", null, "Treasure");
        c.AddTransition(null, "Score", "Score Panel");
        c.AddTransition("Score", "Fade", "Restart");
        // The controller is assigned only after all its states and transitions have been added.
        anim.runtimeAnimatorController = c;
    }

    static GameObject Panel(string name)
    {
        // Every panel is a direct child of the GUI root, so this helper needs root from a running
        // Build.
        return Ui.Go(root, name, false);
    }

    static GameObject Close(string name)
    {
        // Close buttons sit under the GUI root, target OnMenuButtonClicked and start inactive. The
        // animator states that list them are what show them.
        GameObject b = Ui.Button(root, name, Ui.D(gui, "OnMenuButtonClicked"));
        b.SetActive(false);
        return b;
    }

    static GameObject MainMenu(out GratisButton gratis)
    {
        GameObject menu = Panel("Main Menu");
        Ui.Button(menu, "Talents", Ui.D(gui, "OnTalentsButtonClicked"));
        Ui.Button(menu, "Shop", Ui.D(gui, "OnShopButtonClicked"));
        Ui.Button(menu, "Options", Ui.D(gui, "OnSettingsButtonClicked"));
        Ui.Button(menu, "Statistics", Ui.D(gui, "OnStatisticsButtonClicked"));
        Ui.Button(menu, "Missions", Ui.D(gui, "OnMissionButtonClicked"));
        AchievementsButtons ab = menu.AddComponent<AchievementsButtons>();
        ab.Leaderboards = Ui.Button(menu, "Leaderboards", Ui.D(gui, "OnResultButtonClicked")).GetComponent<UISprite>();
        ab.LeaderboardsLabel = Ui.Label(ab.Leaderboards.gameObject, "Leaderboards Label", "LEADERBOARDS");
        ab.Achievements = Ui.Button(menu, "Achievements", Ui.D(gui, "OnAchievementsButtonClicked")).GetComponent<UISprite>();
        ab.AchievementssLabel = Ui.Label(ab.Achievements.gameObject, "Achievements Label", "ACHIEVEMENTS");
        Ui.Button(menu, "Everyplay", Ui.D(gui, "ShowEveryplayHomeButton")).AddComponent<DisableEveryplayButton>();
        Ui.Button(menu, "Exit", Ui.D(gui, "OnQuitWindowRequested"));

        // The free star is a sprite with a collider and a GratisButton. Its label and icon are
        // white when enabled and gray when disabled, and its tween ping-pongs toward a scale of
        // 1.1 on x and y.
        gratis = Ui.Sprite(menu, "Free Star").gameObject.AddComponent<GratisButton>();
        gratis.gameObject.AddComponent<BoxCollider>();
        gratis.Label = Ui.Label(gratis.gameObject, "Free Star Label", "FREE STAR");
        gratis.Star = Ui.Sprite(gratis.gameObject, "Free Star Icon", "Star");
        gratis.Tween = gratis.gameObject.AddComponent<TweenScale>();
        gratis.Tween.style = UITweener.Style.PingPong;
        gratis.Tween.to = new Vector3(1.1f, 1.1f, 1f);
        gratis.LabelEnabled = gratis.StarEnabled = Color.white;
        gratis.LabelDisabled = gratis.StarDisabled = Color.gray;
        return menu;
    }

    /// <summary>A scroll view holding the grid's table (the grid buttons anchor to the scroll view).</summary>
    static UITable Grid(GameObject panel, string name)
    {
        // The scroll view gets a widget 600 units wide. The table is created as its child.
        GameObject scroll = Ui.Go(panel, name + " Scroll");
        scroll.AddComponent<UIScrollView>();
        scroll.AddComponent<UIWidget>().width = 600;
        return Ui.Add<UITable>(scroll, name + " Table");
    }

    /// <summary>The template of a grid button: sprite, collider, the script, a title label.</summary>
    static T GridButton<T>(string name, out UILabel title) where T : Component
    {
        // The template is the prefab named like "Talent Button", and the components are added to
        // that prefab itself. Each window keeps it as its TalentBtn, CostumeBtn or TauntBtn.
        GameObject p = EngineHost.Prefab(name + " Button");
        p.AddComponent<UISprite>();
        p.AddComponent<BoxCollider>();
        title = Ui.Label(p, name + " Name");
        return p.AddComponent<T>();
    }

    static TalentsWindow Talents(GameObject custom)
    {
        GameObject panel = Ui.Go(custom, "Talents Panel");
        TalentsWindow w = panel.AddComponent<TalentsWindow>();
        w.Table = Grid(panel, "Talent");
        TalentButton b = GridButton<TalentButton>("Talent", out UILabel title);
        b.TalentName = title;
        b.IconSprite = Ui.Sprite(b.gameObject, "Talent Icon", "");
        b.Slider = Ui.Add<UISlider>(b.gameObject, "Talent Level");
        w.TalentBtn = b.gameObject;
        // The hint label fills the base column. The details column holds the picture, title,
        // description and a buy button, with the cost and a gear coin under it.
        w.BaseColumn = Ui.Label(panel, "Talent Hint", "Choose a talent").gameObject;
        w.SelectedColumn = Ui.Go(panel, "Talent Details", false);
        w.Sprite = Ui.Sprite(w.SelectedColumn, "Talent Picture", "");
        w.Title = Ui.Label(w.SelectedColumn, "Talent Title");
        w.Description = Ui.Label(w.SelectedColumn, "Talent Description");
        w.BuyButton = Ui.Button(w.SelectedColumn, "Buy Talent", Ui.D(w, "OnTalentBuy")).GetComponent<UISprite>();
        w.Cost = Ui.Label(w.BuyButton.gameObject, "Talent Cost");
        w.Coin = Ui.Sprite(w.BuyButton.gameObject, "Talent Coin", "Gear");
        return w;
    }

    static CostumesWindow Costumes(GameObject custom, Camera cam)
    {
        GameObject panel = Ui.Go(custom, "Costumes Panel", false);
        CostumesWindow w = panel.AddComponent<CostumesWindow>();
        w.Table = Grid(panel, "Costume");
        CostumeButton b = GridButton<CostumeButton>("Costume", out UILabel title);
        b.Title = title;
        b.Check = Ui.Sprite(b.gameObject, "Costume Check", "Check");
        b.Check.enabled = false;
        b.Icon = Ui.Sprite(b.gameObject, "Costume Icon", "");
        w.CostumeBtn = b.gameObject;
        w.BaseColumn = Ui.Label(panel, "Costume Hint", "Choose a costume").gameObject;
        GameObject sel = w.SelectedColumn = Ui.Go(panel, "Costume Details", false);
        w.Title = Ui.Label(sel, "Costume Title");
        // Model writes the mesh straight into the window's Mesh field through out.
        w.MeshAnimator = Model(sel, "Costume", out w.Mesh);
        w.BuyButton = Ui.Button(sel, "Buy Costume", Ui.D(w, "OnBuy"));
        w.Cost = Ui.Label(w.BuyButton, "Costume Cost");
        w.Coin = Ui.Sprite(w.BuyButton, "Costume Coin", "Gear");
        w.EquipButton = Ui.Button(sel, "Equip Costume", Ui.D(w, "OnEquip"));
        w.TakeOff = Ui.Button(sel, "Take Off", Ui.D(w, "OnTakeOff"));
        w.InUse = Ui.Label(w.TakeOff, "In Use", "IN USE");
        // The preview camera's viewport takes the UI camera as its source, with two corner
        // transforms under the details column.
        UIViewport vp = Ui.Add<Camera>(sel, "Preview Camera").gameObject.AddComponent<UIViewport>();
        vp.sourceCamera = cam;
        vp.topLeft = Ui.Go(sel, "Preview Top Left").transform;
        vp.bottomRight = Ui.Go(sel, "Preview Bottom Right").transform;
        return w;
    }

    /// <summary>The 3D preview: a turntable holding the model's Animator and mesh.</summary>
    static Animator Model(GameObject parent, string name, out SkinnedMeshRenderer mesh)
    {
        GameObject model = Ui.Go(Ui.Go(parent, name + " Turntable"), name + " Model");
        mesh = model.AddComponent<SkinnedMeshRenderer>();
        return model.AddComponent<Animator>();
    }

    static TauntsWindow Taunts(GameObject custom)
    {
        GameObject panel = Ui.Go(custom, "Taunts Panel", false);
        TauntsWindow w = panel.AddComponent<TauntsWindow>();
        w.Table = Grid(panel, "Taunt");
        TauntButton b = GridButton<TauntButton>("Taunt", out UILabel title);
        b.Title = title;
        b.Check = Ui.Sprite(b.gameObject, "Taunt Check", "Check");
        b.Check.enabled = false;
        b.Icon = Ui.Sprite(b.gameObject, "Taunt Icon", "");
        w.TauntBtn = b.gameObject;
        w.BaseColumn = Ui.Label(panel, "Taunt Hint", "Choose a taunt").gameObject;
        GameObject sel = w.SelectedColumn = Ui.Go(panel, "Taunt Details", false);
        w.Title = Ui.Label(sel, "Taunt Title");
        w.MeshAnimator = Model(sel, "Taunt", out w.Mesh);
        w.BuyButton = Ui.Button(sel, "Buy Taunt", Ui.D(w, "OnBuy"));
        w.Cost = Ui.Label(w.BuyButton, "Taunt Cost");
        w.Coin = Ui.Sprite(w.BuyButton, "Taunt Coin", "Gear");
        w.EquipButton = Ui.Button(sel, "Equip Taunt", Ui.D(w, "OnEquip"));
        return w;
    }

    /// <summary>The shop: a button per product of the store's list (named by its id), the follow buttons.</summary>
    static GameObject Shop()
    {
        GameObject panel = Panel("Shop");
        ShopWindow w = panel.AddComponent<ShopWindow>();
        w.BaseColumn = Ui.Label(panel, "Shop Hint", "Choose a product").gameObject;
        w.SelectedColumn = Ui.Go(panel, "Shop Details", false);
        w.Title = Ui.Label(w.SelectedColumn, "Shop Title");
        w.Description = Ui.Label(w.SelectedColumn, "Shop Description");
        w.BuyButton = Ui.Button(w.SelectedColumn, "Buy Product", Ui.D(w, "OnItemBuy"));
        w.Cost = Ui.Label(w.BuyButton, "Shop Cost");
        // The inventory file is read from the Resources folder beside the program's base
        // directory. A regex picks out every "id": "value" pair without parsing the JSON, and each
        // id becomes a button of that name. If ids repeat, the buttons share a name and click
        // reaches the first one.
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "unibillInventory.json");
        foreach (Match m in Regex.Matches(File.ReadAllText(file), "\"id\"\\s*:\\s*\"([^\"]+)\""))
        {
            string id = m.Groups[1].Value;
            // id is declared inside the loop, so each delegate keeps its own value. The ShopWindow
            // is looked up through GameManager.GUI only when the button is clicked.
            Ui.Button(panel, id, new EventDelegate(() => GameManager.GUI.GetComponentInChildren<ShopWindow>().OnItemSelected(id)))
                .AddComponent<ShopButton>().Id = id;
        }
        Ui.Button(panel, "Facebook", Ui.D(w, "OnFacebookButton"));
        Ui.Button(panel, "Twitter", Ui.D(w, "OnTwitterButton"));
        AdaptIcon icon = panel.AddComponent<AdaptIcon>();
        icon.Sprite = Ui.Sprite(panel, "Store Badge", "");
        // The badge's sprite name is chosen per platform from these two.
        icon.iPhoneSprite = "Icon-AppStore";
        icon.AndroidSprite = "Icon-GooglePlay";
        Ui.Button(panel, "Close Shop", Ui.D(gui, "OnMenuButtonClicked"));
        return panel;
    }

    /// <summary>An option checkbox whose smart toggle shows its On or Off label.</summary>
    static UIToggle Toggle(GameObject parent, string name)
    {
        GameObject go = Ui.Sprite(parent, name).gameObject;
        go.AddComponent<BoxCollider>();
        UIToggle t = go.AddComponent<UIToggle>();
        UISmartToggledObjects s = go.AddComponent<UISmartToggledObjects>();
        // The On label goes into the activate list and the Off label into the deactivate list, so
        // the checkbox state decides which one shows.
        s.activate = new List<GameObject> { Ui.Label(go, name + " On", "on", false).gameObject };
        s.deactivate = new List<GameObject> { Ui.Label(go, name + " Off", "off").gameObject };
        return t;
    }

    static GameObject Treasure()
    {
        GameObject panel = Panel("Treasure Window");
        GameObject chest = Ui.Sprite(panel, "Chest").gameObject;
        chest.AddComponent<BoxCollider>();
        TreasureWindow w = chest.AddComponent<TreasureWindow>();
        w.Rewards = (RewardData)Resources.Load("Rewards", typeof(RewardData));
        w.GoldRewards = (RewardData)Resources.Load("GoldRewards", typeof(RewardData));
        // The chest's Open and Close clips each last 1 s and only play on request.
        w.Chest = chest.AddComponent<Animation>();
        w.Chest.playAutomatically = false;
        w.Chest.AddClip(Ui.Clip("Open", 1f), "Open");
        w.Chest.AddClip(Ui.Clip("Close", 1f), "Close");
        w.TouchToOpen = Ui.Label(panel, "Touch To Open", "Touch to open").gameObject;
        w.Treasure = Ui.Go(panel, "Treasure", false);
        w.TreasureTween = w.Treasure.AddComponent<TweenScale>();
        // The treasure grows from zero scale over 0.3 s. Its tween starts disabled.
        w.TreasureTween.from = Vector3.zero;
        w.TreasureTween.duration = 0.3f;
        w.TreasureTween.enabled = false;
        w.TreasureQuantity = Ui.Label(w.Treasure, "Treasure Quantity");
        w.TreasureIcon = Ui.Sprite(w.Treasure, "Treasure Icon", "");
        w.ChestLight = Ui.Sprite(panel, "Chest Light").gameObject;
        w.KeySprite = Ui.Sprite(panel, "Key Icon", "Key");
        w.Keys = Ui.Label(panel, "Key Count");
        // Use Key targets the window's OnClick, and Cash Keys targets Cash.
        w.UseButton = Ui.Button(panel, "Use Key", Ui.D(w, "OnClick"));
        w.CashButton = Ui.Button(panel, "Cash Keys", Ui.D(w, "Cash"));
        return panel;
    }

    static GameObject Score()
    {
        GameObject panel = Panel("Score Window");
        WindowScore w = panel.AddComponent<WindowScore>();
        w.Score = Ui.Label(panel, "Final Score");
        w.Gears = Ui.Label(panel, "Final Gears");
        w.Multi = Ui.Label(panel, "Final Multi");
        w.Result = Ui.Sprite(panel, "Result", "");
        Ui.Button(panel, "Home", Ui.D(w, "OnHomeButton"));
        Ui.Button(panel, "Restart", Ui.D(w, "OnRestartButton"));
        Ui.Button(panel, "Score Shop", Ui.D(w, "OnShopButton"));
        Ui.Button(panel, "Score Talents", Ui.D(gui, "OnTalentsButtonClicked"));
        Ui.Button(panel, "Replay", Ui.D(w, "OnReplayButtonClick")).AddComponent<DisableEveryplayButton>();
        Ui.Button(panel, "Share", Ui.D(gui, "ShowEveryplaySharing"));
        // The turntable, which is the model's parent, holds SetLastCostume, and that component
        // points at the model's Animator and mesh.
        Animator model = Model(panel, "Last Costume", out SkinnedMeshRenderer mesh);
        SetLastCostume last = model.transform.parent.gameObject.AddComponent<SetLastCostume>();
        last.Anim = model;
        last.Mesh = mesh;
        return panel;
    }
}
