// The level scenes 1 to 30: the camera, the level's scripts and panels, the ground, and what each
// level holds along the way.
using CalveLin;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        static void Level(int level)
        {
            LoadingScreen();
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
            levelValue.DontDestroyPrefab = PlayerPrefab();

            GameObject hud = Ui.Obj("HUD", null);
            ScoreManager score = hud.AddComponent<ScoreManager>();
            score.Score = Ui.Text("Score", hud.transform, "0");
            score.plusSCORE = Ui.Obj("plusSCORE", hud.transform, false);

            LoadOnClick load = LevelFlow(hud.transform);
            LevelMenu(hud.transform, load);

            GameObject ground = Ui.Obj("Ground", null);
            ground.tag = "ground";
            ground.layer = Layer(GroundLayer);
            ground.transform.position = new Vector3(145, -1.5f, 0);
            ground.AddComponent<BoxCollider2D>().size = new Vector2(310, 1);
        }

        /// <summary>LoadOnClick with its quit prompt and the end-of-level panel.</summary>
        static LoadOnClick LevelFlow(Transform hud)
        {
            LoadOnClick load = Ui.Add<LoadOnClick>("LoadOnClick", hud);
            load.mAudio = load.gameObject.AddComponent<AudioSource>();
            load.PANEL_QUIT = Ui.Obj("PANEL_QUIT", load.transform, false);
            Ui.Button(load.PANEL_QUIT.transform, load.closePanelQUIT);
            Ui.Button(load.PANEL_QUIT.transform, load.onQUITApplication);
            load.PanelEndLevel = Ui.Obj("PanelEndLevel", load.transform, false);
            load.PanelEndLevel.AddComponent<Animator>();
            Transform end = load.PanelEndLevel.transform;
            load.prisonLock = Ui.Sprite("prisonLock");
            load.prisonUnlock1 = Ui.Sprite("prisonUnlock1");
            load.prisonUnlock2 = Ui.Sprite("prisonUnlock2");
            load.prisonUnlock3 = Ui.Sprite("prisonUnlock3");
            load.prison1 = Ui.Image("prison1", end, load.prisonLock).gameObject;
            load.prison2 = Ui.Image("prison2", end, load.prisonLock).gameObject;
            load.prison3 = Ui.Image("prison3", end, load.prisonLock).gameObject;
            load.textCoins = Ui.Text("textCoins", end);
            load.textEnemy = Ui.Text("textEnemy", end);
            Ui.Button(end, load.goToNextLevel);
            return load;
        }

        /// <summary>MenuOption: the pause panel, the pause button, the death panel, the prisoner icons and the skip button.</summary>
        static void LevelMenu(Transform hud, LoadOnClick load)
        {
            MenuOption menu = Ui.Add<MenuOption>("MenuOption", hud);
            menu.gameObject.AddComponent<AudioSource>();
            menu.ResumeButton = Ui.Button(menu.transform, menu.PauseOption).gameObject;
            menu.PanelMenuOption = Ui.Obj("PanelMenuOption", menu.transform, false);
            menu.PanelMenuOption.AddComponent<Animator>();
            menu.textLEVEL = Ui.Text("textLEVEL", menu.PanelMenuOption.transform);
            Ui.Button(menu.PanelMenuOption.transform, menu.ResumeOption);
            Ui.Button(menu.PanelMenuOption.transform, load.ReLoadScene);
            Ui.Button(menu.PanelMenuOption.transform, load.Quit);
            menu.PanelDIE = Ui.Obj("PanelDIE", menu.transform, false);
            menu.PanelDIE.AddComponent<Animator>();
            Ui.Button(menu.PanelDIE.transform, load.ReLoadScene);
            Ui.Button(menu.PanelDIE.transform, load.LoadMainMenu);
            menu.prisonLock = load.prisonLock;
            menu.prisonUnlock1 = load.prisonUnlock1;
            menu.prisonUnlock2 = load.prisonUnlock2;
            menu.prisonUnlock3 = load.prisonUnlock3;
            menu.Panel_PRISON_UI = Ui.Obj("Panel_PRISON_UI", menu.transform);
            menu.MiniPrison1 = Ui.Image("MiniPrison1", menu.Panel_PRISON_UI.transform, menu.prisonLock).gameObject;
            menu.MiniPrison2 = Ui.Image("MiniPrison2", menu.Panel_PRISON_UI.transform, menu.prisonLock).gameObject;
            menu.MiniPrison3 = Ui.Image("MiniPrison3", menu.Panel_PRISON_UI.transform, menu.prisonLock).gameObject;
            menu.SkipButton = Ui.Button(menu.transform, menu.onSkipAnimation).gameObject;
        }
    }
}
