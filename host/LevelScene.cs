// The level scenes 1 to 30: the camera, the level's scripts and panels, the ground, and what each
// level holds along the way.
using CalveLin;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds level scenes 1 to 30. Levels divisible by 10 (10, 20, 30) get the boss of world
        /// level / 10 and no portal at the goals. Every other level gets the regular enemies and
        /// the portal at x = 90.
        /// </summary>
        static void Level(int level)
        {
            LoadingScreen();
            // EnemyPrefabs must precede Enemies and Boss, which both read the shared prefabs it
            // sets up.
            EnemyPrefabs();
            GameObject music = Ui.Obj("MusicTheme", null);
            music.AddComponent<MusicScript>().audioComponent = music.AddComponent<AudioSource>();

            GameObject cam = Ui.Obj("Main Camera", null);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            SmoothCamera2D follow = cam.AddComponent<SmoothCamera2D>();
            follow.minXAndY = new Vector2(-10, -10);
            follow.maxXAndY = new Vector2(500, 50);
            cam.AddComponent<CameraShake>();

            StaticLevelValue levelValue = Ui.Add<StaticLevelValue>("StaticLevelValue", null);
            // The player prefab is handed to StaticLevelValue rather than placed in the scene
            // here.
            levelValue.DontDestroyPrefab = PlayerPrefab();

            GameObject hud = Ui.Obj("HUD", null);
            hud.AddComponent<AudioController>();
            ScoreManager score = hud.AddComponent<ScoreManager>();
            score.Score = Ui.Text("Score", hud.transform, "0");
            score.plusSCORE = Ui.Obj("plusSCORE", hud.transform, false);

            // The LoadOnClick made here must exist before LevelMenu and Goals, which wire their
            // buttons to its methods.
            LoadOnClick load = LevelFlow(hud.transform);
            LevelMenu(hud.transform, load);

            GameObject ground = Ui.Obj("Ground", null);
            ground.tag = "ground";
            ground.layer = Layer(GroundLayer);
            ground.transform.position = new Vector3(145, -1.5f, 0);
            // The ground is 310 wide and centred at 145, so it runs from -10 to 300.
            ground.AddComponent<BoxCollider2D>().size = new Vector2(310, 1);
            Goals(load, level % 10 != 0);
            Dressing(hud.transform);
            if (level % 10 != 0) Enemies();
            else Boss(level / 10, hud.transform);
            // Only level 11 gets the Cemetery achievement object.
            if (level == 11) Ui.Obj("Cemetery", null).AddComponent<Achievement>().welcomeDead = true;
        }

        /// <summary>
        /// The box is placed in world coordinates even when it has a parent. Its tag defaults to
        /// Untagged.
        /// </summary>
        static BoxCollider2D Box(string name, Transform parent, float x, float y, float w, float h, bool trigger, string tag = "Untagged")
        {
            GameObject go = Ui.Obj(name, parent);
            go.tag = tag;
            go.transform.position = new Vector3(x, y, 0);
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>Cages, a vase, a star, the swamp, a trampoline, a moving platform, a secret wall and the portal.</summary>
        static void Goals(LoadOnClick load, bool portal)
        {
            for (int i = 0; i < 3; i++)
            {
                // The three cages stand at x = 6, 12 and 18, with prisoner numbers 0, 1 and 2.
                PrisonHealth cage = Box("Cage" + (i + 1), null, 6 + 6 * i, 0, 1.5f, 2, true, "Prison").gameObject.AddComponent<PrisonHealth>();
                cage.numberPrisoner = i;
                cage.mAudio = cage.gameObject.AddComponent<AudioSource>();
                cage.prefabDestroy = Effect("cageBroken");
                cage.HearthEffect = Effect("hearthEffect");
            }
            Box("Vase", null, 24, -0.5f, 0.8f, 1, true, "Objects").gameObject.AddComponent<ObjectVase>().piecesPrefab = Effect("vasePieces");

            GameObject star = Ui.Obj("StarPickup", null);
            star.transform.position = new Vector3(30, -0.6f, 0);
            star.AddComponent<Rigidbody2D>();
            // The star has a solid 0.3 circle on its root and a larger 0.6 trigger on the PickArea
            // child.
            star.AddComponent<CircleCollider2D>().radius = 0.3f;
            StarObjectsPick pick = star.AddComponent<StarObjectsPick>();
            pick.mAudio = star.AddComponent<AudioSource>();
            pick.effect = Effect("starPickEffect");
            CircleCollider2D area = Ui.Add<CircleCollider2D>("PickArea", star.transform);
            area.isTrigger = true;
            area.radius = 0.6f;

            Box("Swamp", null, 42, -0.8f, 6, 0.6f, true, "LiquidObstacles").gameObject.AddComponent<SwampLiquid>().splashObject = Effect("splash");
            Trampoline trampoline = Box("Trampoline", null, 52, -0.8f, 1.5f, 0.4f, true).gameObject.AddComponent<Trampoline>();
            trampoline.mAudio = trampoline.gameObject.AddComponent<AudioSource>();

            MovingPlatform moving = Ui.Add<MovingPlatform>("MovingPlatform", null);
            moving.startTransform = Ui.Obj("start", moving.transform).transform;
            moving.startTransform.position = new Vector3(58, 1, 0);
            moving.endTransform = Ui.Obj("end", moving.transform).transform;
            moving.endTransform.position = new Vector3(66, 1, 0);
            moving.platformSpeed = 2;
            // The platform starts at the path's start point (58, 1), is 3 x 0.4 and is kinematic
            // so it is moved rather than pushed.
            BoxCollider2D platform = Box("platform", moving.transform, 58, 1, 3, 0.4f, false);
            platform.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            moving.platform = platform.transform;
            // The top strip, tagged MovingPlatform, is a 0.2-high trigger centred at 1.25,
            // spanning the platform's top edge at 1.2.
            Box("top", platform.transform, 58, 1.25f, 3, 0.2f, true, "MovingPlatform");

            WallSecret wall = Box("WallSecret", null, 76, 0.5f, 4, 3, true).gameObject.AddComponent<WallSecret>();
            wall.obstalces = Ui.Obj("obstacles", wall.transform);
            // The secret wall's obstacles child holds two faded sprite pieces.
            for (int i = 0; i < 2; i++) Ui.Add<SpriteRenderer>("wallPiece" + (i + 1), wall.obstalces.transform).gameObject.AddComponent<Fader>();
            wall.secretTest = Ui.Obj("secretTest", wall.transform);

            GameObject canvas = Ui.Obj("CanvasEnemy", null);
            canvas.AddComponent<Canvas>();
            CanvasEnemy canvasEnemy = canvas.AddComponent<CanvasEnemy>();
            canvasEnemy.panelNEXTLEVEL = Ui.Obj("panelNEXTLEVEL", canvas.transform, false);
            // The next-level panel's button opens the level popup through the shared LoadOnClick.
            Ui.Button(canvasEnemy.panelNEXTLEVEL.transform, load.openPopUpLevel);
            if (portal) Box("Portal", null, 90, 0, 2, 3, true).gameObject.AddComponent<PortalNextLevel>();
        }

        /// <summary>LoadOnClick with the quit prompt that the back key opens.</summary>
        static LoadOnClick QuitPrompt(Transform parent)
        {
            LoadOnClick load = Ui.Add<LoadOnClick>("LoadOnClick", parent);
            load.mAudio = load.gameObject.AddComponent<AudioSource>();
            // The quit panel starts hidden. Its two buttons close it or quit the application.
            load.PANEL_QUIT = Ui.Obj("PANEL_QUIT", load.transform, false);
            Ui.Button(load.PANEL_QUIT.transform, load.closePanelQUIT);
            Ui.Button(load.PANEL_QUIT.transform, load.onQUITApplication);
            return load;
        }

        /// <summary>MenuOption with the pause button and the pause panel's resume and quit.</summary>
        static MenuOption PauseMenu(Transform hud, LoadOnClick load)
        {
            MenuOption menu = Ui.Add<MenuOption>("MenuOption", hud);
            menu.gameObject.AddComponent<AudioSource>();
            // The ResumeButton field holds the button wired to PauseOption. The panel's own
            // buttons call ResumeOption and the passed LoadOnClick's Quit.
            menu.ResumeButton = Ui.Button(menu.transform, menu.PauseOption).gameObject;
            menu.PanelMenuOption = Ui.Obj("PanelMenuOption", menu.transform, false);
            menu.PanelMenuOption.AddComponent<Animator>();
            Ui.Button(menu.PanelMenuOption.transform, menu.ResumeOption);
            Ui.Button(menu.PanelMenuOption.transform, load.Quit);
            return menu;
        }

        /// <summary>LoadOnClick with its quit prompt and the end-of-level panel.</summary>
        static LoadOnClick LevelFlow(Transform hud)
        {
            LoadOnClick load = QuitPrompt(hud);
            load.PanelEndLevel = Ui.Obj("PanelEndLevel", load.transform, false);
            load.PanelEndLevel.AddComponent<Animator>();
            Transform end = load.PanelEndLevel.transform;
            // The four prison sprites are loaded once here. LevelMenu copies the same references
            // into MenuOption.
            load.prisonLock = Ui.Sprite("prisonLock");
            load.prisonUnlock1 = Ui.Sprite("prisonUnlock1");
            load.prisonUnlock2 = Ui.Sprite("prisonUnlock2");
            load.prisonUnlock3 = Ui.Sprite("prisonUnlock3");
            // All three end-panel prison images start with the locked sprite.
            load.prison1 = Ui.Image("prison1", end, load.prisonLock).gameObject;
            load.prison2 = Ui.Image("prison2", end, load.prisonLock).gameObject;
            load.prison3 = Ui.Image("prison3", end, load.prisonLock).gameObject;
            load.textCoins = Ui.Text("textCoins", end);
            load.textEnemy = Ui.Text("textEnemy", end);
            Ui.Button(end, load.goToNextLevel);
            return load;
        }

        /// <summary>MenuOption: the pause panel with the level's title and restart, the death panel, the prisoner icons and the skip button.</summary>
        static void LevelMenu(Transform hud, LoadOnClick load)
        {
            MenuOption menu = PauseMenu(hud, load);
            menu.textLEVEL = Ui.Text("textLEVEL", menu.PanelMenuOption.transform);
            // Restart appears on both the pause panel and the death panel, and both call
            // ReLoadScene on the same LoadOnClick.
            Ui.Button(menu.PanelMenuOption.transform, load.ReLoadScene);
            menu.PanelDIE = Ui.Obj("PanelDIE", menu.transform, false);
            menu.PanelDIE.AddComponent<Animator>();
            Ui.Button(menu.PanelDIE.transform, load.ReLoadScene);
            Ui.Button(menu.PanelDIE.transform, load.LoadMainMenu);
            menu.prisonLock = load.prisonLock;
            menu.prisonUnlock1 = load.prisonUnlock1;
            menu.prisonUnlock2 = load.prisonUnlock2;
            menu.prisonUnlock3 = load.prisonUnlock3;
            menu.Panel_PRISON_UI = Ui.Obj("Panel_PRISON_UI", menu.transform);
            // The three mini prison icons also start locked, using the sprite shared with
            // LoadOnClick.
            menu.MiniPrison1 = Ui.Image("MiniPrison1", menu.Panel_PRISON_UI.transform, menu.prisonLock).gameObject;
            menu.MiniPrison2 = Ui.Image("MiniPrison2", menu.Panel_PRISON_UI.transform, menu.prisonLock).gameObject;
            menu.MiniPrison3 = Ui.Image("MiniPrison3", menu.Panel_PRISON_UI.transform, menu.prisonLock).gameObject;
            menu.SkipButton = Ui.Button(menu.transform, menu.onSkipAnimation).gameObject;
        }
    }
}
