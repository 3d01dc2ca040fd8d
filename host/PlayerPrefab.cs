// The player prefab (StaticLevelValue.DontDestroyPrefab): its body parts, sword, legs, the touch
// controls on its TCKCANVAS, its clips and the prefabs it makes.
using CalveLin;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Name of the layer that the player's GROUND mask is built from.
        /// </summary>
        public const string GroundLayer = "GROUND";

        public static int Layer(string name)
        {
            // The name is added only when missing, so repeated calls give the same layer number
            // rather than adding a second entry.
            if (!LayerMask.Layers.Contains(name)) LayerMask.Layers.Add(name);
            return LayerMask.NameToLayer(name);
        }

        static SpriteRenderer Part(string name, Transform parent) { return Ui.Add<SpriteRenderer>(name, parent); }

        /// <summary>A plain effect prefab that goes by itself after a while.</summary>
        static GameObject Effect(string name, float seconds = 0.5f)
        {
            GameObject effect = Ui.Obj(name, null);
            // LifeParticle gets the lifetime; every call in this file keeps the default of 0.5
            // seconds.
            effect.AddComponent<LifeParticle>().TimeDIE_Effect = seconds;
            return Engine.RegisterPrefab(effect);
        }

        static GameObject PlayerPrefab()
        {
            GameObject root = Ui.Obj("Player", null);
            root.tag = "Player";
            Transform t = root.transform;
            Rigidbody2D body = root.AddComponent<Rigidbody2D>();
            // Gravity scale is 3, the same as the tomb's. The 1 by 2 box spans y -1 to 1 about the
            // root.
            body.gravityScale = 3;
            root.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            Animator anim = root.AddComponent<Animator>();
            AudioSource audio = root.AddComponent<AudioSource>();
            root.AddComponent<AudioController>();
            ControllerPlayer2D player = root.AddComponent<ControllerPlayer2D>();
            ComboSystem combo = root.AddComponent<ComboSystem>();
            PlayerManager manager = root.AddComponent<PlayerManager>();
            PlayerHealth health = root.AddComponent<PlayerHealth>();
            root.AddComponent<DontDestroy>();
            // ComboSystem and ControllerPlayer2D each hold a reference to the other.
            combo.player = player;
            player.mComboSystem = combo;
            player.mPlayerManager = manager;
            player.rigidBody = body;
            player.mAudio = audio;
            player.maxSpeed = 8;
            player.speedInLiquid = 4;
            player.moveForce = 100;
            // Layer turns the name into an index, and the shift turns that into a one-bit mask:
            // index 8 would give 256.
            player.GROUND = 1 << Layer(GroundLayer);
            player.freePrison = Ui.Clip("freePrison");
            player.voiceHP = Ui.Clip("voiceHP");
            player.voicesClipsKills = Ui.Clips("voiceKill", 8);
            player.slashClips = Ui.Clips("slash", 4);
            player.MediumSlashClips = Ui.Clips("mediumSlash", 4);
            player.HeavySlashClips = Ui.Clips("heavySlash", 1);
            player.jumpClips = Ui.Clips("jump", 1);
            player.shootClips = Ui.Clips("shoot", 1);
            player.noAmmoClips = Ui.Clips("noAmmo", 1);
            player.dodgeEffect = Effect("dodgeEffect");
            player.starBullet = StarBulletPrefab();
            player.DiePlayerTomb = TombPrefab();

            Ui.Obj("TargetForCAMERA", t).AddComponent<TargetForCamera>().transform.localPosition = new Vector3(0, 1, 0);
            player._GroundCheck = Ui.Obj("GroundCheck", t).transform;
            // GroundCheck at -1.05 sits 0.05 below the bottom of the body box, which is at -1.
            player._GroundCheck.localPosition = new Vector3(0, -1.05f, 0);
            player.launchPoint = Ui.Obj("LaunchPoint", t).transform;
            player.launchPoint.localPosition = new Vector3(0.9f, 0.3f, 0);

            GameObject legs = Ui.Obj("Legs", t);
            legs.tag = "PlayerCollider";
            // The legs trigger, 0.8 by 0.2 at -0.95, spans y -1.05 to -0.85, reaching down to
            // GroundCheck's height.
            legs.transform.localPosition = new Vector3(0, -0.95f, 0);
            BoxCollider2D legsCollider = legs.AddComponent<BoxCollider2D>();
            legsCollider.isTrigger = true;
            legsCollider.size = new Vector2(0.8f, 0.2f);
            LegsCollisionDetect detect = legs.AddComponent<LegsCollisionDetect>();
            detect.player = player;
            detect.mAudio = legs.AddComponent<AudioSource>();
            detect.jumpFallClips = Ui.Clips("jumpFall", 1);
            // Both LegsCollisionDetect and LegsCollission2D get the player.
            legs.AddComponent<LegsCollission2D>().player = player;

            Sword sword = SwordOf(t, anim);
            sword.player = player;
            sword.normalImpactEffect = Effect("normalImpactEffect");
            // The impact order fire, ice, wind, dark matches the order of the FIRE, ICE, WIND and
            // DARK colors that BodyParts sets.
            sword.impactEffects = new[] { Effect("fireImpact"), Effect("iceImpact"), Effect("windImpact"), Effect("darkImpact") };

            manager.PLAYER = player;
            manager.playerHealth = health;
            manager.SWORD_PARAMETERS = sword;
            BodyParts(manager, t);

            GameObject canvas = Ui.Obj("TCKCANVAS", t);
            Transform c = canvas.transform;
            // TCKCANVAS is a child of the player, so the touch controls, stars and health display
            // are part of the prefab.
            player.TCKCANVAS = c;
            player.PAD = Ui.Add<TCKDPad>("PAD", c);
            // Each button's identifier equals its object name, so ATTACK is named Slash.
            player.JUMP = TouchButton("Jump", c, player.onJumpPRESS);
            player.ATTACK = TouchButton("Slash", c, player.onAttackPRESS);
            player.SHOOT = TouchButton("Shoot", c, player.onShootPRESS);
            player.DODGE = TouchButton("Dodge", c, player.onDodgePRESS);
            player.Stars = new GameObject[3];
            for (int i = 0; i < 3; i++) player.Stars[i] = Ui.Image("Star" + (i + 1), c).gameObject;
            // The bar is built with 100 and its value set to 100, which the two texts also show.
            health.healthBarSlider = Ui.Slider("healthBarSlider", c, 100);
            health.healthBarSlider.value = 100;
            health.ActualValueTextEnergy = Ui.Text("ActualValueTextEnergy", c, "100");
            health.MaxValueTextEnergy = Ui.Text("MaxValueTextEnergy", c, "100");
            manager.headPlayer = Ui.Image("headPlayer", c);
            return Engine.RegisterPrefab(root);
        }

        /// <summary>The sword: a trigger that the attack states' clips switch on for a moment.</summary>
        static Sword SwordOf(Transform player, Animator anim)
        {
            GameObject swordObject = Ui.Obj("Sword", player);
            BoxCollider2D swordCollider = swordObject.AddComponent<BoxCollider2D>();
            swordCollider.isTrigger = true;
            // An offset of 1 and a size of 1.6 put the box from x 0.2 to 1.8 and y -0.8 to 0.8
            // about the player.
            swordCollider.offset = new Vector2(1, 0);
            swordCollider.size = new Vector2(1.6f, 1.6f);
            swordCollider.enabled = false;
            foreach (string attack in new[] { "PlayerAttack", "MediumAttack", "HeavyAttack" })
                anim.stateEffects.Add(new AnimatorStateEffect { statePrefix = attack, target = swordCollider, seconds = 0.1f });
            Sword sword = swordObject.AddComponent<Sword>();
            sword.impactObstacles = Ui.Clips("impactObstacle", 2);
            return sword;
        }

        /// <summary>The body parts PlayerManager dresses.</summary>
        static void BodyParts(PlayerManager manager, Transform t)
        {
            manager.FIRE = Color.red; manager.ICE = Color.blue; manager.WIND = Color.green; manager.DARK = Color.black;
            manager.HEAD = Part("HEAD", t);
            manager.ARMOUR = Part("ARMOUR", t);
            manager.HAND1 = Part("HAND1", t); manager.HAND2 = Part("HAND2", t); manager.HAND3 = Part("HAND3", t);
            manager.LEG1 = Part("LEG1", t); manager.LEG2 = Part("LEG2", t); manager.LEG3 = Part("LEG3", t);
            manager.SWORD = Part("SWORD", t);
            manager.SWORD_CASE_SP = Part("SWORD_CASE", t);
            // SWORD_CASE is the object of SWORD_CASE_SP's renderer, just as BANDA1 and BANDA2 are
            // for theirs.
            manager.SWORD_CASE = manager.SWORD_CASE_SP.gameObject;
            manager.BACK = Part("BACK", t).gameObject;
            manager.EYES = Part("EYES", t).gameObject;
            manager.BANDA1_SP = Part("BANDA1", t); manager.BANDA1 = manager.BANDA1_SP.gameObject;
            manager.BANDA2_SP = Part("BANDA2", t); manager.BANDA2 = manager.BANDA2_SP.gameObject;
            manager.ShoulderArmour = Part("ShoulderArmour", t).gameObject;
            // ShoulderArmour is the only part switched off when the prefab is built.
            manager.ShoulderArmour.SetActive(false);
            manager.ninja_Weapon = Part("ninja_Weapon", t).gameObject;
            manager.Slashs = new[] { Part("Slash1", t), Part("Slash2", t) };
        }

        static TCKButton TouchButton(string name, Transform parent, UnityEngine.Events.UnityAction handler)
        {
            TCKButton b = Ui.Add<TCKButton>(name, parent);
            b.identifier = name;
            // The handler runs on the button's down event.
            b.downEvent.AddListener(handler);
            return b;
        }

        static GameObject StarBulletPrefab()
        {
            GameObject star = Ui.Obj("StarBullet", null);
            Rigidbody2D body = star.AddComponent<Rigidbody2D>();
            // The body is kinematic and carries a trigger circle of radius 0.2, so gravity and
            // collisions do not push the star.
            body.isKinematic = true;
            star.AddComponent<CircleCollider2D>().isTrigger = true;
            star.GetComponent<CircleCollider2D>().radius = 0.2f;
            star.AddComponent<StarBullet>();
            return Engine.RegisterPrefab(star);
        }

        static GameObject TombPrefab()
        {
            GameObject tomb = Ui.Obj("DiePlayerTomb", null);
            tomb.AddComponent<Rigidbody2D>().gravityScale = 3;
            tomb.AddComponent<BoxCollider2D>();
            // The tomb falls with gravity scale 3, as the player does, and carries one sprite
            // part.
            tomb.AddComponent<TombPlayer>();
            Part("TombSprite", tomb.transform);
            return Engine.RegisterPrefab(tomb);
        }
    }
}
