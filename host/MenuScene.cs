// Scene 0: the loading screen that reads or makes the save, then the main menu.
using CalveLin;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>ReadDataManager with its CanvasLoadingUI prefab (LoadingUI, loadingUI and its slider).</summary>
        static void LoadingScreen()
        {
            // The canvas is made with no parent and handed to Engine.RegisterPrefab, and the
            // ReadDataManager made last keeps it in CanvasLoadingUI. Both MainMenu and Intro call
            // this method, so each of those scenes gets its own pair.
            GameObject canvas = Ui.Obj("CanvasLoadingUI", null);
            LoadingUI loading = canvas.AddComponent<LoadingUI>();
            loading.loadingUI = Ui.Obj("loadingUI", canvas.transform, false);
            // LoadingUI gets both loadingUI and the slider built inside it. The slider's last
            // argument is 1 here, where the player's health bar passes 100.
            loading.slider = Ui.Slider("slider", loading.loadingUI.transform, 1);
            Engine.RegisterPrefab(canvas);
            Ui.Add<ReadDataManager>("ReadDataManager", null).CanvasLoadingUI = canvas;
        }

        /// <summary>
        /// One AudioSource on MusicTheme is shared. AudioMainTheme gets it along with the two theme
        /// clips, and MusicScript gets the same source as audioComponent, so both components act on
        /// a single source.
        /// </summary>
        static void Music()
        {
            GameObject music = Ui.Obj("MusicTheme", null);
            AudioSource source = music.AddComponent<AudioSource>();
            AudioMainTheme theme = music.AddComponent<AudioMainTheme>();
            theme._AudioSource = source;
            theme._AudioClip1 = Ui.Clip("MainTheme1");
            theme._AudioClip2 = Ui.Clip("MainTheme2");
            music.AddComponent<MusicScript>().audioComponent = source;
        }

        static void MainMenu()
        {
            // The object named LoadingScreen carries InitDataController, with its canvas and the
            // "Starting..." text under it. ControllMain is made separately, with no parent.
            GameObject loadingScreen = Ui.Obj("LoadingScreen", null);
            InitDataController init = loadingScreen.AddComponent<InitDataController>();
            init.CanvasControllerMain = Ui.Obj("CanvasControllerMain", loadingScreen.transform);
            init.textUpdating = Ui.Text("textUpdating", init.CanvasControllerMain.transform, "Starting...");
            // ControllMain must exist before Menu runs, because Menu builds the whole menu under
            // its transform; InitDataController also keeps a reference to it.
            init.ControllMain = Ui.Obj("ControllMain", null, false);
            LoadingScreen();
            Music();
            Menu(init.ControllMain.transform);
        }

        static void Menu(Transform root)
        {
            // The AudioController goes on ControllMain itself. The canvas's AudioSource becomes
            // menu.mAudio, which the gold panel below shares.
            root.gameObject.AddComponent<AudioController>();
            GameObject canvas = Ui.Obj("MainManagerCanvas", root);
            MainManagerCanvas menu = canvas.AddComponent<MainManagerCanvas>();
            menu.mAudio = canvas.AddComponent<AudioSource>();
            Transform c = canvas.transform;

            menu.FrontLogo = Ui.Obj("FrontLogo", c);
            menu.Continue = Ui.Obj("Continue", c);
            Ui.Button(menu.Continue.transform, menu.tapSTART);

            // The gold panel's buttons call the menu's openPanelPurchase and moneyPLUS. Its own
            // ControllerGOLD holds the score text and, further down, provides the purchase panel's
            // close handler.
            menu.PANEL_ControllerGOLD = Ui.Obj("PANEL_ControllerGOLD", c, false);
            ControllerGOLD gold = menu.PANEL_ControllerGOLD.AddComponent<ControllerGOLD>();
            gold.mAudio = menu.mAudio;
            gold.GoldTEXTSCORE = Ui.Text("GoldTEXTSCORE", menu.PANEL_ControllerGOLD.transform, "0");
            Ui.Button(menu.PANEL_ControllerGOLD.transform, menu.openPanelPurchase);
            Ui.Button(menu.PANEL_ControllerGOLD.transform, menu.moneyPLUS);

            menu.PanelSelectWorld = Ui.Obj("PanelSelectWorld", c, false);
            Transform select = menu.PanelSelectWorld.transform;
            // These four sprites are only stored on the menu; nothing here places them, and the
            // BlockWorld images below are created without a sprite passed.
            menu.World2 = Ui.Sprite("World2"); menu.World3 = Ui.Sprite("World3");
            menu.World2locked = Ui.Sprite("World2locked"); menu.World3locked = Ui.Sprite("World3locked");
            Ui.Button(select, menu.openLevelsWORLD1);
            Ui.Button(select, menu.openLevelsWORLD2);
            // Each lock block is an Image carrying its world's label text. World 1 has no block,
            // only its button.
            menu.BlockWorld2 = Ui.Image("BlockWorld2", select);
            Ui.Text("TextWorld2", menu.BlockWorld2.transform, "World 2");
            Ui.Button(select, menu.openLevelsWORLD3);
            menu.BlockWorld3 = Ui.Image("BlockWorld3", select);
            Ui.Text("TextWorld3", menu.BlockWorld3.transform, "World 3");
            Ui.Button(select, menu.closePanelSelectWorld);
            Ui.Button(select, menu.openSettings);

            // WorldPanel returns the panel and, through the out parameter, its
            // ControllerWorldData. So the menu gets PanelWorld1..3 and controllerWorldData1..3 in
            // matching pairs.
            menu.PanelWorld1 = WorldPanel("PanelWorld1", c, menu, out menu.controllerWorldData1);
            menu.PanelWorld2 = WorldPanel("PanelWorld2", c, menu, out menu.controllerWorldData2);
            menu.PanelWorld3 = WorldPanel("PanelWorld3", c, menu, out menu.controllerWorldData3);

            menu.panelPurchase = Ui.Obj("panelPurchase", c, false);
            // menu.panelPurchase and gold.panelPURCHASE are the same object. It opens through
            // menu.openPanelPurchase and closes through gold.closePanelPurchase.
            gold.panelPURCHASE = menu.panelPurchase;
            Transform purchasePanel = menu.panelPurchase.transform;
            menu.purchase = menu.panelPurchase.AddComponent<PurchaseScript>();
            menu.panelPurchase.AddComponent<panelPurchase>();
            // priceTexts[i] is made right after the button for pack i+1, so price1 at index 0 goes
            // with buyCoinsPack1.
            menu.purchase.priceTexts = new Text[3];
            Ui.Button(purchasePanel, menu.purchase.buyCoinsPack1);
            menu.purchase.priceTexts[0] = Ui.Text("price1", purchasePanel);
            Ui.Button(purchasePanel, menu.purchase.buyCoinsPack2);
            menu.purchase.priceTexts[1] = Ui.Text("price2", purchasePanel);
            Ui.Button(purchasePanel, menu.purchase.buyCoinsPack3);
            menu.purchase.priceTexts[2] = Ui.Text("price3", purchasePanel);
            Ui.Button(purchasePanel, gold.closePanelPurchase);

            menu.panelNeedMoreCoins = Ui.Obj("panelNeedMoreCoins", c, false);
            Ui.Text("needMoreCoins", menu.panelNeedMoreCoins.transform, "You need more coins");
            // The need-more-coins panel has one button, which leads to the same openPanelPurchase
            // as the gold panel.
            Ui.Button(menu.panelNeedMoreCoins.transform, menu.openPanelPurchase);

            // PanelAcquired is made without the false argument that the other panels here pass.
            menu.mPanelAcquiredScriptObject = Ui.Obj("PanelAcquired", c);
            menu.mPanelAcquiredScript = menu.mPanelAcquiredScriptObject.AddComponent<PanelAcquiredScript>();
            menu.mPanelAcquiredScript.textGold = Ui.Text("textGold", menu.mPanelAcquiredScriptObject.transform);
            menu.mPanelAcquiredScript.packImages = new GameObject[3];
            // Index i holds the image named pack(i+1): packImages[0] is pack1 and packImages[2] is
            // pack3.
            for (int i = 0; i < 3; i++) menu.mPanelAcquiredScript.packImages[i] = Ui.Image("pack" + (i + 1), menu.mPanelAcquiredScriptObject.transform).gameObject;
            Ui.Button(menu.mPanelAcquiredScriptObject.transform, menu.closePanelAcquired);

            menu.panelMARKET = Ui.Obj("panelMARKET", c, false);
            // panelMARKET and PanelSettings must be made before Shop and Settings, which read them
            // from menu. Shop also gets the select-world transform so it can put its open button
            // there.
            Shop(menu, select);
            menu.PanelSettings = Ui.Obj("PanelSettings", c, false);
            Settings(menu);

            // QuitPrompt returns the LoadOnClick built under root. Its PANEL_QUIT gets the
            // question text, and its loadDUELROOM button is placed on the select-world panel
            // rather than the quit panel.
            LoadOnClick load = QuitPrompt(root);
            Ui.Text("quitQuestion", load.PANEL_QUIT.transform, "Quit the game?");
            Ui.Button(select, load.loadDUELROOM);
        }

        /// <summary>PanelSettings as SettingsMono asks: the music and sound toggles, info, links, delete, Play Games.</summary>
        static void Settings(MainManagerCanvas menu)
        {
            Transform p = menu.PanelSettings.transform;
            // SettingsMono gets PanelSettings, the menu and an AudioSource of its own on the
            // panel, plus white and grey colors.
            SettingsMono settings = menu.PanelSettings.AddComponent<SettingsMono>();
            settings.PanelSettings = menu.PanelSettings;
            settings.mainManager = menu;
            settings.mAudio = menu.PanelSettings.AddComponent<AudioSource>();
            settings.white = Color.white;
            settings.grey = Color.gray;
            settings._BackgroundActiveMusic = Ui.Sprite("BackgroundActiveMusic");
            settings._BackgroundActiveSound = Ui.Sprite("BackgroundActiveSound");
            settings.InactiveMusic = Ui.Sprite("InactiveMusic");
            settings.InactiveSound = Ui.Sprite("InactiveSound");
            // Each background Image starts on its Active sprite, and each toggle is built with its
            // ON label and a last argument of true. The Inactive sprites are only stored.
            settings._BackgroundMusic = Ui.Image("BackgroundMusic", p, settings._BackgroundActiveMusic);
            settings.musicToggle = Ui.Toggle(p, settings.onMusicEnabed, null, "Music ON", true);
            // GetComponentInChildren with true also searches inactive children, so the label is
            // found whatever its active state.
            settings.musicToggleTEXT = settings.musicToggle.GetComponentInChildren<Text>(true);
            settings._BackgroundSound = Ui.Image("BackgroundSound", p, settings._BackgroundActiveSound);
            settings.soundsToggle = Ui.Toggle(p, settings.onSoundsEnabed, null, "Sound FX ON", true);
            settings.soundToggleTEXT = settings.soundsToggle.GetComponentInChildren<Text>(true);
            // Ten buttons go on PanelSettings in this order, one per handler, from openInfo
            // through closeSettings.
            foreach (UnityEngine.Events.UnityAction a in new UnityEngine.Events.UnityAction[] {
                settings.openInfo, settings.onRateThisApp, settings.goToFacebookPage, settings.onDeleteFile,
                settings.onShowAchievement, settings.onShowLeaderboard, settings.onShowLeaderboardMultiplayer,
                settings.onUploadDataToCloud, settings.onDownloadDataFromCloud, settings.closeSettings })
                Ui.Button(p, a);
            settings.PanelINFO = Ui.Obj("PanelINFO", p, false);
            Ui.Button(settings.PanelINFO.transform, settings.WELVERA);
            Ui.Button(settings.PanelINFO.transform, settings.ZENMEREN);
            Ui.Button(settings.PanelINFO.transform, settings.closeInfo);
            // The delete pop-up holds the question plus okDeleteNow and dismissPopUp. Like
            // panelLoading and panelDescription below, it is made with false.
            settings.popUpDELETE = Ui.Obj("popUpDELETE", p, false);
            Ui.Text("deleteQuestion", settings.popUpDELETE.transform, "Delete all progress?");
            Ui.Button(settings.popUpDELETE.transform, settings.okDeleteNow);
            Ui.Button(settings.popUpDELETE.transform, settings.dismissPopUp);
            settings.panelLoading = Ui.Obj("panelLoading", p, false);
            settings.panelDescription = Ui.Obj("panelDescription", p, false);
            // The Animator lets Show print panelDescription's current state whenever it has one.
            settings.panelDescription.AddComponent<Animator>();
            settings.descriptionText = Ui.Text("descriptionText", settings.panelDescription.transform);
        }

        /// <summary>panelMARKET: the kind toggles, the item list, the confirm panel and the item prefab.</summary>
        static void Shop(MainManagerCanvas menu, Transform select)
        {
            Transform m = menu.panelMARKET.transform;
            MarketGRID grid = menu.panelMARKET.AddComponent<MarketGRID>();
            // The market gets its own AudioSource, and the grid keeps the select-world panel as
            // well as the market panel.
            grid.mAudio = menu.panelMARKET.AddComponent<AudioSource>();
            grid.MarketPanel = menu.panelMARKET;
            grid.SelectWorldPanel = menu.PanelSelectWorld;
            // The open button is placed on the select-world panel, so the market opens from there
            // and closes through menu.closePanelMarket.
            Ui.Button(select, grid.OpenMARKET);
            grid.MY_COINS_SCORE = Ui.Obj("MY_COINS_SCORE", m);
            GameObject kinds = Ui.Obj("Kinds", m);
            grid.toggleGroup = kinds.AddComponent<ToggleGroup>();
            // Six kind toggles share one ToggleGroup. Their order in itemsToggle is Weapons 0,
            // Armours 1, Helms 2, Arms 3, Legs 4, Graves 5.
            grid.itemsToggle = new[] {
                Ui.Toggle(kinds.transform, grid.getWeapons, grid.toggleGroup, "Weapons"),
                Ui.Toggle(kinds.transform, grid.getArmours, grid.toggleGroup, "Armours"),
                Ui.Toggle(kinds.transform, grid.getHelm, grid.toggleGroup, "Helms"),
                Ui.Toggle(kinds.transform, grid.getArms, grid.toggleGroup, "Arms"),
                Ui.Toggle(kinds.transform, grid.getLegs, grid.toggleGroup, "Legs"),
                Ui.Toggle(kinds.transform, grid.getGraves, grid.toggleGroup, "Graves") };
            grid.unSelectColorItem = Color.gray;
            // The ScrollRect's object gets a RectTransform that serves as both grid.Content and
            // the scroll content; CONTENT is made inside it.
            ScrollRect scroll = Ui.Add<ScrollRect>("Content", m);
            grid.Content = scroll.gameObject.AddComponent<RectTransform>();
            scroll.content = grid.Content;
            grid.CONTENT = Ui.Obj("CONTENT", grid.Content);
            // allowSwitchOff lets this group have all toggles off, unlike the kind toggles' group,
            // which keeps its default.
            grid.CONTENT.AddComponent<ToggleGroup>().allowSwitchOff = true;
            grid.panelSureBUY = Ui.Obj("panelSureBUY", m, false);
            grid.LABEL_BUY_SURE = Ui.Text("LABEL_BUY_SURE", grid.panelSureBUY.transform);
            Ui.Button(grid.panelSureBUY.transform, grid.onBuyItem);
            Ui.Button(grid.panelSureBUY.transform, grid.closePanelSureBUY);
            Ui.Button(m, menu.closePanelMarket);
            // The item prefab is built last and is only stored on the grid.
            grid.itemPrefab = ItemPrefab();
        }

        /// <summary>The shop's item: an ItemMarket with its Toggle and every object and text it fills.</summary>
        static GameObject ItemPrefab()
        {
            GameObject item = Ui.Obj("ItemMarket", null);
            // The Toggle sits on the item's root, next to ItemMarket.
            item.AddComponent<Toggle>();
            ItemMarket market = item.AddComponent<ItemMarket>();
            Transform t = item.transform;
            market.mAudio = item.AddComponent<AudioSource>();
            market.imageBackName = Ui.Obj("imageBackName", t);
            market.LABELNAME = Ui.Text("LABELNAME", market.imageBackName.transform);
            market.imageBackNameBIG = Ui.Obj("imageBackNameBIG", t);
            market.labelNAME2 = Ui.Text("labelNAME2", market.imageBackNameBIG.transform);
            market.img = Ui.Image("img", t);
            market.imageBIG = Ui.Image("imageBIG", t);
            market.ImagePOWER = Ui.Image("ImagePOWER", t);
            market.LABEL1 = Ui.Text("LABEL1", t);
            market.LABEL2 = Ui.Text("LABEL2", t);
            market.LABEL3 = Ui.Text("LABEL3", t);
            // BLOCK_ITEM with its world text, imgGOLDgameObject and itemEquippedOK are made with
            // false, unlike the labels and images.
            market.BLOCK_ITEM = Ui.Obj("BLOCK_ITEM", t, false);
            market.worldTEXT_ITEM = Ui.Text("worldTEXT_ITEM", market.BLOCK_ITEM.transform);
            market.buttonITEMSPRITE = Ui.Image("buttonITEMSPRITE", t);
            Ui.Button(market.buttonITEMSPRITE.transform, market.onBuy);
            market.propertyText = Ui.Text("propertyText", market.buttonITEMSPRITE.transform);
            market.imgGOLDgameObject = Ui.Obj("imgGOLDgameObject", market.buttonITEMSPRITE.transform, false);
            market.itemEquippedOK = Ui.Obj("itemEquippedOK", t, false);
            market.imgButtonBought = Ui.Sprite("imgButtonBought");
            market.spriteNORMAL = Ui.Sprite("spriteNORMAL"); market.spriteFIRE = Ui.Sprite("spriteFIRE");
            market.spriteICE = Ui.Sprite("spriteICE"); market.spriteWIND = Ui.Sprite("spriteWIND"); market.spriteDARK = Ui.Sprite("spriteDARK");
            // All five element colors are white here, while PlayerManager's are red, blue, green
            // and black.
            market.NORMAL = market.FIRE = market.ICE = market.DARK = market.WIND = Color.white;
            return Engine.RegisterPrefab(item);
        }

        /// <summary>A world's ten level buttons, each with its three prisoner images and its number.</summary>
        static GameObject WorldPanel(string name, Transform parent, MainManagerCanvas menu, out ControllerWorldData data)
        {
            GameObject panel = Ui.Obj(name, parent, false);
            data = panel.AddComponent<ControllerWorldData>();
            data.locked = Ui.Sprite("locked"); data.unLocked = Ui.Sprite("unLocked");
            data.actualUnLocked = Ui.Sprite("actualUnLocked");
            data.BossLocked = Ui.Sprite("BossLocked"); data.BossunLocked = Ui.Sprite("BossunLocked");
            // All ten buttons are named loadScene, so Tap reaches the k-th as loadScene#k; for
            // example, PanelWorld1/loadScene#10 is the tenth button.
            data.buttons = new Button[10];
            for (int i = 0; i < 10; i++)
            {
                Button b = Ui.Add<Button>("loadScene", panel.transform);
                // Index 9, the tenth button, starts with BossLocked; the other nine start with
                // locked.
                b.gameObject.AddComponent<Image>().sprite = i == 9 ? data.BossLocked : data.locked;
                // The three prisoner images and the number text start disabled, which Show prints
                // as (image hidden) and (text hidden).
                for (int p = 1; p <= 3; p++) Ui.Image("prisoner" + p, b.transform).enabled = false;
                Ui.Text("number", b.transform).enabled = false;
                data.buttons[i] = b;
            }
            Ui.Button(panel.transform, menu.closeWorldsLevels);
            return panel;
        }

        /// <summary>
        /// Seconds before the intro moves on by itself: 12.
        /// </summary>
        public const float IntroSeconds = 12;

        static void Intro()
        {
            IntroSceneScript intro = Ui.Add<IntroSceneScript>("IntroSceneScript", null);
            Ui.Button(intro.transform, intro.onSkipAndGo);
            // The intro's animation calls onSkipAndGo as it ends.
            intro.Invoke("onSkipAndGo", IntroSeconds);
            LoadingScreen();
        }
    }
}
