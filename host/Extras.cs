// The credits, the Play Games real-time match, and what dresses the levels: backgrounds, rain,
// hazards, props and effects.
using CalveLin;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the credits scene: a camera, the level value, the credits controller and a floor.
        /// </summary>
        static void CreditsScene()
        {
            LoadingScreen();
            GameObject cam = Ui.Obj("Main Camera", null);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            SmoothCamera2D follow = cam.AddComponent<SmoothCamera2D>();
            follow.maxXAndY = new Vector2(50, 50);
            follow.minXAndY = new Vector2(-50, -50);
            Ui.Add<LoadOnClick>("LoadOnClick", null).mAudio = Ui.Obj("click", null).AddComponent<AudioSource>();
            Ui.Add<StaticLevelValue>("StaticLevelValue", null);
            CreditsController credits = Ui.Add<CreditsController>("CreditsController", null);
            credits.HEAD = Ui.Sprite("creditsHEAD");
            Ui.Text("Credits", null, "Thanks for playing");
            GameObject ground = Box("Ground", null, 0, -1.5f, 100, 1, false, "ground").gameObject;
            ground.layer = Layer(GroundLayer);
        }

        /// <summary>The Play Games match: MultiplayerCharacterScript with its player prefab (a body with an inner child) and its spawners.</summary>
        static void RealTimeMatch()
        {
            GameObject cam = Ui.Obj("Main Camera", null);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            CameraController controller = cam.AddComponent<CameraController>();
            // The camera is bounded by a 60 x 30 trigger box centred on the origin.
            controller.Bounds = Box("Bounds", null, 0, 0, 60, 30, true);
            controller.Margin = new Vector2(1, 1);
            controller.Smoothing = new Vector2(3, 3);
            MultiplayerCharacterScript match = Ui.Add<MultiplayerCharacterScript>("MultiplayerCharacterScript", null);
            match.spawner = Ui.Obj("spawner", null).transform;
            match.spawner2 = Ui.Obj("spawner2", null).transform;
            // The first spawner stays at the origin, and the second is 5 units to its right.
            match.spawner2.position = new Vector3(5, 0, 0);
            GameObject prefab = Ui.Obj("MatchPlayer", null);
            Ui.Obj("inner", Ui.Obj("body", prefab.transform).transform);
            match.prefab = Engine.RegisterPrefab(prefab).transform;
            // The camera follows the first spawner's transform.
            controller.Player = match.spawner;

            GameObject rig = Ui.Add<MobileControlRig>("MobileControlRig", null).gameObject;
            Scrollbar bar = Ui.Add<Scrollbar>("HorizontalScrollbar", rig.transform);
            InputAxisScrollbar axis = bar.gameObject.AddComponent<InputAxisScrollbar>();
            axis.axis = "Horizontal";
            // Each change of the scrollbar's value is passed to HandleInput on the Horizontal axis
            // script.
            bar.onValueChanged.AddListener(axis.HandleInput);
        }

        /// <summary>Backgrounds that follow the camera, rain, a spinning hazard, a random prop, effects and the HUD's extras.</summary>
        static void Dressing(Transform hud)
        {
            GameObject background = Ui.Obj("Background", null);
            TextureParallax layers = background.AddComponent<TextureParallax>();
            layers.isON = true;
            // The parallax script drives two renderers, far and near, in that order.
            layers.mRenderer = new[] { Ui.Add<MeshRenderer>("far", background.transform), Ui.Add<MeshRenderer>("near", background.transform) };
            Ui.Add<MeshRenderer>("Clouds", null).gameObject.AddComponent<SingleTextureParallax>();
            Ui.Add<MeshRenderer>("Sky", null).gameObject.AddComponent<SingleTextureAutoParallax>();

            GameObject rain = Ui.Obj("Rain", null);
            RainFIX rainFix = rain.AddComponent<RainFIX>();
            rainFix.sortingLayerName = "Foreground";
            RainCollision drops = rain.AddComponent<RainCollision>();
            drops.RainParticleSystem = rain.AddComponent<ParticleSystem>();
            drops.RainExplosion = Ui.Add<ParticleSystem>("RainExplosion", rain.transform);

            GameObject saw = Ui.Obj("RotateObject", null);
            // The spinning hazard at (70, 3) is kinematic, so it stays in place, and it deals
            // contact damage through the same trigger enemies use.
            saw.transform.position = new Vector3(70, 3, 0);
            saw.AddComponent<Rigidbody2D>().isKinematic = true;
            saw.AddComponent<RotateObject>();
            ContactDamage(saw.transform);

            RandomObject props = Ui.Add<RandomObject>("RandomObject", null);
            // The random prop spot is at x = 35 and chooses from two prefabs, a barrel and a
            // crate.
            props.transform.position = new Vector3(35, 0, 0);
            props.objects = new[] { Engine.RegisterPrefab(Part("barrel", null).gameObject), Engine.RegisterPrefab(Part("crate", null).gameObject) };
            Ui.Add<EffectOnAwakeScript>("Fireflies", null).prefabObj = Effect("firefly", 3);
            GameObject crate = Ui.Obj("Crate", null);
            crate.transform.position = new Vector3(38, 0, 0);
            // This crate uses the 3D Rigidbody and Collider, not the 2D ones used elsewhere.
            crate.AddComponent<Rigidbody>();
            crate.AddComponent<Collider>();
            crate.AddComponent<DieExplosion>().brokenPartsPrefab = Effect("crateParts").transform;
            Part("BackgroundTiles", null).gameObject.AddComponent<RepeatSpriteBoundary>();

            Ui.Text("FPSMonitor", hud).gameObject.AddComponent<FPSMonitor>();
            CHealthText healthText = Ui.Add<CHealthText>("CHealthText", hud);
            healthText.HealthBar = Ui.Add<Scrollbar>("HealthBar", healthText.transform);
        }

        /// <summary>What an enemy leaves: its death effect (souls, sound, a camera shake) and coins flying apart.</summary>
        static GameObject DeathPrefab()
        {
            GameObject death = Ui.Obj("enemyDeath", null);
            DeadTimeDestroyPrefab dead = death.AddComponent<DeadTimeDestroyPrefab>();
            dead.mAudio = death.AddComponent<AudioSource>();
            dead.prefabSouls = Effect("souls");
            // The death object's own timer is 1, and its ZSplatter child goes with it.
            dead.destroyTime = 1;
            GameObject splat = Ui.Obj("ZSplatter", death.transform);
            splat.AddComponent<ZSplatter>();
            return Engine.RegisterPrefab(death);
        }

        /// <summary>
        /// One coin burst holds three coins, each with its own Rigidbody2D and MyExplosionPrefab.
        /// The parent's LifeParticle is set to 1.
        /// </summary>
        static GameObject CoinsPrefab()
        {
            GameObject coins = Ui.Obj("coins", null);
            coins.AddComponent<LifeParticle>().TimeDIE_Effect = 1;
            for (int i = 0; i < 3; i++)
            {
                GameObject coin = Ui.Obj("coin", coins.transform);
                coin.AddComponent<Rigidbody2D>();
                coin.AddComponent<MyExplosionPrefab>();
            }
            return Engine.RegisterPrefab(coins);
        }
    }
}
