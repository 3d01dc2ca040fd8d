// MULTIPLAYER_SELECT, the duel arena: what the duel scripts look up or are wired to, the duel
// player and the other prefabs PhotonNetwork.Instantiate makes, and the stand-in room.
using CalveLin;
using ExitGames.UtilityScripts;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the whole duel scene. The duel shares Box, Pattern, PauseMenu and the enemy
        /// prefab helpers with the level scenes.
        /// </summary>
        static void DuelArena()
        {
            LoadingScreen();
            EnemyPrefabs();
            GameObject cam = Ui.Obj("Main Camera", null);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            SmoothCamera2D follow = cam.AddComponent<SmoothCamera2D>();
            follow.isMultiplayer = true;
            follow.minXAndY = new Vector2(-30, -10);
            follow.maxXAndY = new Vector2(30, 40);
            cam.AddComponent<CameraShake>();
            GameObject ground = Box("Ground", null, 0, -1.5f, 60, 1, false, "ground").gameObject;
            ground.layer = Layer(GroundLayer);

            GameObject ui = Ui.Obj("DuelCanvas", null);
            Transform u = ui.transform;
            GameObject tck = Ui.Obj("_TCKCanvas", u);
            Ui.Add<Camera>("GuiCamera", tck.transform).enabled = false;
            GameObject stars = Ui.Obj("starController", u);
            // The three star images are named star1 to star3.
            for (int i = 0; i < 3; i++) Ui.Image("star" + (i + 1), stars.transform);
            GameObject respawn = Ui.Obj("PanelRespawn", u);
            // The respawn panel starts fully transparent (alpha 0) rather than inactive, so its
            // texts exist from the start.
            respawn.AddComponent<CanvasGroup>().alpha = 0;
            Ui.Text("countDown", respawn.transform);
            Ui.Text("respawnKill", respawn.transform, "0");
            Ui.Text("respawnDied", respawn.transform, "0");
            Ui.Text("TextKILLS", u, "0");
            Ui.Text("TextDIEDS", u, "0");
            Ui.Image("HeadPlayer", u);
            Ui.Image("HeadOpposite", u);
            Ui.Text("oppositeNameShow", u);

            OnJoinedInstantiate match = Ui.Add<OnJoinedInstantiate>("OnJoinedInstantiate", null);
            // The match script's PhotonView sits on its own GameObject.
            match.m_PhotonView = match.gameObject.AddComponent<PhotonView>();
            match.TIMER_MATCH = Ui.Text("TIMER_MATCH", u);
            match.Text_Player_Left = Ui.Text("Text_Player_Left", u);
            match.Text_Player_Left.gameObject.SetActive(false);
            // There are exactly two spawn points, one per duellist. Index 0 is at x = -8 and index
            // 1 at x = 8, and both are tagged Respawn.
            match.SpawnPosition = new Transform[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject spawn = Ui.Obj("SpawnPosition" + (i + 1), null);
                spawn.tag = "Respawn";
                spawn.transform.position = new Vector3(i == 0 ? -8 : 8, 0, 0);
                match.SpawnPosition[i] = spawn.transform;
            }
            match.PanelEND = Ui.Obj("PanelEND", u);
            // The end panel, like the respawn panel, is hidden by alpha 0.
            match.PanelEND.AddComponent<CanvasGroup>().alpha = 0;
            Transform end = match.PanelEND.transform;
            match.END_TITLE_TEXT = Ui.Text("END_TITLE_TEXT", end);
            match.scrollView = Ui.Add<ScrollRect>("scrollView", end);
            // The scroll view's content gets a RectTransform, and the MASTER and GUEST rows below
            // are parented under it.
            match.scrollView.content = Ui.Obj("content", match.scrollView.transform).AddComponent<RectTransform>();
            match.MASTER = Ui.Obj("MASTER", match.scrollView.content);
            match.whiteMaster = Ui.Image("whiteMaster", match.MASTER.transform);
            match.whiteMaster.enabled = false;
            // The master row defaults to the name "Player" and zero scores. The guest row below
            // mirrors it with "Peer".
            match.name_1 = Ui.Text("name_1", match.MASTER.transform, "Player");
            match.endKillMaster = Ui.Text("endKillMaster", match.MASTER.transform, "0");
            match.endDiedMaster = Ui.Text("endDiedMaster", match.MASTER.transform, "0");
            Ui.Image("ImageMaster", match.MASTER.transform);
            match.COIN_MASTER = Ui.Image("COIN_MASTER", match.MASTER.transform);
            match.BONUS_COINS_1 = Ui.Text("BONUS_COINS_1", match.MASTER.transform);
            match.GUEST = Ui.Obj("GUEST", match.scrollView.content);
            match.whiteGuest = Ui.Image("whiteGuest", match.GUEST.transform);
            match.whiteGuest.enabled = false;
            match.name_2 = Ui.Text("name_2", match.GUEST.transform, "Peer");
            match.endKillGuest = Ui.Text("endKillGuest", match.GUEST.transform, "0");
            match.endDiedGuest = Ui.Text("endDiedGuest", match.GUEST.transform, "0");
            Ui.Image("ImageGuest", match.GUEST.transform);
            match.COIN_GUEST = Ui.Image("COIN_GUEST", match.GUEST.transform);
            match.BONUS_COINS_2 = Ui.Text("BONUS_COINS_2", match.GUEST.transform);
            // The end panel's two buttons call the match script's methods to go to the main menu
            // or to reload the multiplayer scene.
            Ui.Button(end, match.onLoadingMAIN);
            Ui.Button(end, match.onReLoadingMULTIPLAYER);
            // Pattern at x = 0 gives a platform moving between -4 and 4 at height 4, carrying its
            // own ShootAtPlayerInRange.
            match.platformMoving = Pattern("platformMoving", 0).gameObject;
            match.mSingleTextureParallax = new[] { Ui.Add<MeshRenderer>("DuelClouds", null).gameObject.AddComponent<SingleTextureParallax>() };
            match.mSingleTextureAutoParallax = new[] { Ui.Add<MeshRenderer>("DuelSky", null).gameObject.AddComponent<SingleTextureAutoParallax>() };
            // Each parallax array holds a single script. The auto-scrolling sky's script starts
            // disabled.
            match.mSingleTextureAutoParallax[0].enabled = false;
            match.PrefabsToInstantiate = new[] { DuelPlayerPrefab() };
            Ui.Add<PlayerRoomIndexing>("PlayerRoomIndexing", null);

            // QuitPrompt's LoadOnClick is passed into PauseMenu, so the pause panel's quit button
            // calls that same object's Quit.
            PauseMenu(u, QuitPrompt(u)).isMultiplayerSession = true;

            // Two networked star pickups sit symmetrically at x = -3 and x = 3, just above the
            // ground.
            for (int i = 0; i < 2; i++)
            {
                GameObject star = Ui.Obj("StarPickupM", null);
                star.transform.position = new Vector3(i == 0 ? -3 : 3, -0.6f, 0);
                star.AddComponent<Rigidbody2D>().isKinematic = true;
                star.AddComponent<PhotonView>();
                CircleCollider2D area = star.AddComponent<CircleCollider2D>();
                // The pickup's circle is a trigger, so players pass through it. The body is
                // kinematic, so the star does not fall.
                area.isTrigger = true;
                StarPickupM pick = star.AddComponent<StarPickupM>();
                pick.colliderTrigger2D = area;
                pick.mAudio = star.AddComponent<AudioSource>();
                pick.spriteRendered = Part("starSprite", star.transform);
                pick.insideObject = Ui.Obj("inside", star.transform);
                pick.effect = Effect("starPickEffect");
            }
            foreach (string effect in new[] { "dodgeEffectM", "starPickEffectM" })
                Engine.RegisterPrefab(Ui.Obj(effect, null)).AddComponent<PhotonView>().gameObject.AddComponent<LifeParticle>().TimeDIE_Effect = 0.5f;
            GameObject bullet = StarBulletPrefab();
            bullet.AddComponent<PhotonView>();
            GameObject tomb = TombPrefab();
            tomb.name = "DIETomb";
            // The tomb comes from the level scenes' helper and is switched to multiplayer here. It
            // is renamed DIETomb and gets a PhotonView.
            tomb.GetComponent<TombPlayer>().isMultiplayer = true;
            tomb.AddComponent<PhotonView>();
            // TombMultiplayer goes on the tomb's first child. Its image is the first
            // SpriteRenderer found under the tomb, inactive ones included because of the true
            // argument.
            tomb.transform.GetChild(0).gameObject.AddComponent<TombMultiplayer>().imageTomb = tomb.GetComponentInChildren<SpriteRenderer>(true);
            Engine.RegisterPrefab(tomb);

            PhotonStandInRoom room = Ui.Add<PhotonStandInRoom>("PhotonStandInRoom", null);
            room.peerPrefab = match.PrefabsToInstantiate[0];
            room.peerSpawn = match.SpawnPosition[1];
        }

        /// <summary>The duel player: its body first, the sword, the legs and what its scripts find on it.</summary>
        static GameObject DuelPlayerPrefab()
        {
            GameObject root = Ui.Obj("DuelPlayer", null);
            root.tag = "Player";
            Transform t = root.transform;
            GameObject bodyParts = Ui.Obj("Body", t);
            Rigidbody2D body = root.AddComponent<Rigidbody2D>();
            body.gravityScale = 3;
            // The 1 x 2 collider is centred on the root, so its bottom edge is at local y = -1.
            // The ground check and legs below are placed against that edge.
            root.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            Animator anim = root.AddComponent<Animator>();
            AudioSource audio = root.AddComponent<AudioSource>();
            PhotonView view = root.AddComponent<PhotonView>();
            Controller2DMultiplayer player = root.AddComponent<Controller2DMultiplayer>();
            ComboSystemMultiplayer combo = root.AddComponent<ComboSystemMultiplayer>();
            PlayerManager manager = root.AddComponent<PlayerManager>();
            PlayerHealthMultiplayer health = root.AddComponent<PlayerHealthMultiplayer>();
            root.AddComponent<ScoreMultiplayerController>().player = player;
            // The manager is the component the PhotonView observes.
            view.ObservedComponents.Add(manager);
            // The combo system and the controller point at each other, and the controller also
            // gets the manager and the body.
            combo.player = player;
            player.mComboSystem = combo;
            player.mPlayerManager = manager;
            player.rigidBody = body;
            player.maxSpeed = 8;
            player.moveForce = 100;
            // The mask has only the ground layer's bit set. If that layer were 8, the mask would
            // be 1 << 8 = 256.
            player.GROUND = 1 << Layer(GroundLayer);
            player.voiceHP = Ui.Clip("voiceHP");
            // The kill voice uses 8 clips. Slash and medium slash use 4 each, and the other sounds
            // use one each.
            player.voicesClipsKills = Ui.Clips("voiceKill", 8);
            player.slashClips = Ui.Clips("slash", 4);
            player.MediumSlashClips = Ui.Clips("mediumSlash", 4);
            player.HeavySlashClips = Ui.Clips("heavySlash", 1);
            player.jumpClips = Ui.Clips("jump", 1);
            player.shootClips = Ui.Clips("shoot", 1);
            player.noAmmoClips = Ui.Clips("noAmmo", 1);
            player.Player = bodyParts;
            // The camera target sits 1 unit above the player's centre.
            Ui.Obj("TargetForCAMERA", t).transform.localPosition = new Vector3(0, 1, 0);
            player._GroundCheck = Ui.Obj("GroundCheck", t).transform;
            // At -1.05 the ground check sits just below the collider's bottom edge at -1.
            player._GroundCheck.localPosition = new Vector3(0, -1.05f, 0);
            player.launchPoint = Ui.Obj("LaunchPoint", t).transform;
            // The launch point is 0.9 ahead and 0.3 up on the positive x side, the mirror of the
            // enemies' -0.9.
            player.launchPoint.localPosition = new Vector3(0.9f, 0.3f, 0);

            GameObject legs = Ui.Obj("Legs", t);
            // The legs box is 0.8 x 0.2 centred at -0.95, so it spans -1.05 to -0.85 and reaches
            // just past the body's bottom.
            legs.transform.localPosition = new Vector3(0, -0.95f, 0);
            legs.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.2f);
            LegCollisionMultiplayer legScript = legs.AddComponent<LegCollisionMultiplayer>();
            legScript.player = player;
            legScript.mAudio = legs.AddComponent<AudioSource>();
            legScript.jumpFallClips = Ui.Clips("jumpFall", 1);

            Sword sword = SwordOf(t, anim);
            sword.player_ = player;
            sword.normalImpactEffect = Engine.RegisterPrefab(Ui.Obj("swordImpactM", null));
            sword.normalImpactEffect.AddComponent<PhotonView>();
            sword.normalImpactEffect.AddComponent<LifeParticle>().TimeDIE_Effect = 0.5f;
            // The same impact prefab fills all four impact slots.
            sword.impactEffects = new[] { sword.normalImpactEffect, sword.normalImpactEffect, sword.normalImpactEffect, sword.normalImpactEffect };

            manager.isMultiplayer = true;
            manager._PLAYER = player;
            manager._playerHealth = health;
            manager.SWORD_PARAMETERS = sword;
            BodyParts(manager, bodyParts.transform);

            health.UIPlayer = Ui.Obj("UIPlayer", t);
            health.UIPlayer.AddComponent<CanvasGroup>();
            health.healthPanel = Ui.Obj("healthPanel", health.UIPlayer.transform);
            // The player's own health bar hangs under UIPlayer inside the player, with 100 passed
            // to the slider.
            health.healthBarSlider = Ui.Slider("healthBarSlider", health.healthPanel.transform, 100);
            return Engine.RegisterPrefab(root);
        }
    }
}
