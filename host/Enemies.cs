// The enemies of the level scenes: each kind's prefab with what its scripts need, under an
// AllEnemyControllerObject (one of them with a shield), a spawner holding some of them, a cannon
// and a timed launcher.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// These three fields are shared by every enemy built in a scene. EnemyPrefabs resets them,
        /// and it must run before any Enemy&lt;T&gt; call, which copies deathPrefab and coinsPrefab
        /// into each EnemyHP.
        /// </summary>
        static GameObject healthBarPrefab, deathPrefab, coinsPrefab;

        /// <summary>An enemy: body, Animator, AudioSource, EnemyHP, a ground check ahead of its feet, its AI and its health bar.</summary>
        static T Enemy<T>(string name, Transform parent, float x, float y = 0) where T : AIEnemy
        {
            GameObject e = Ui.Obj(name, parent);
            e.tag = "Enemy";
            e.transform.position = new Vector3(x, y, 0);
            // Gravity 3 and a 1 x 2 box are the same as the duel player's body.
            Rigidbody2D body = e.AddComponent<Rigidbody2D>();
            body.gravityScale = 3;
            e.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            Animator anim = e.AddComponent<Animator>();
            e.AddComponent<AudioSource>();
            e.AddComponent<AudioController>();
            // The AI component is added before EnemyHP so that EnemyHP can be given it as its
            // controller.
            T ai = e.AddComponent<T>();
            ai.anim = anim;
            EnemyHP hp = e.AddComponent<EnemyHP>();
            hp.ENEMY_SCRIPT_CONTROLLER = ai;
            hp.prefabToDie = deathPrefab;
            hp.RandomCoins = coinsPrefab;
            hp.ouchClips = Ui.Clips("ouch", 2);
            hp.isDamageCount = true;
            GameObject check = Ui.Obj("EnemyGroundCheck", e.transform);
            // The ground check is 0.6 to the left and near the feet, on the same side as the
            // enemies' launch point at -0.9.
            check.transform.localPosition = new Vector3(-0.6f, -0.9f, 0);
            check.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.2f);
            check.AddComponent<EnemyGroundCheck>().aiEnemy = ai;
            // The health bar prefab is built on the first enemy of the scene and reused by every
            // later one.
            if (healthBarPrefab == null)
            {
                healthBarPrefab = Ui.Obj("EnemyHealth", null);
                Ui.Slider("healthSlider", healthBarPrefab.transform, 40);
                Engine.RegisterPrefab(healthBarPrefab);
            }
            e.AddComponent<EnemyScreenSpaceUIScript>().healthPrefab = healthBarPrefab;
            return ai;
        }

        static Damage ContactDamage(Transform enemy)
        {
            BoxCollider2D area = Ui.Add<BoxCollider2D>("Damage", enemy);
            area.isTrigger = true;
            // The damage trigger is 1.2 wide, slightly wider than the 1-wide body, so it reaches a
            // player touching the enemy's side.
            area.size = new Vector2(1.2f, 2);
            return area.gameObject.AddComponent<Damage>();
        }

        /// <summary>A sword that the Attack trigger's clip switches on for a moment.</summary>
        static EnemySword Blade(AIEnemy ai)
        {
            BoxCollider2D blade = Ui.Add<BoxCollider2D>("EnemySword", ai.transform);
            blade.isTrigger = true;
            // The blade sits one unit to the left of the enemy. It starts disabled, so only the
            // 0.2 s state effect on Attack states switches it on.
            blade.offset = new Vector2(-1, 0);
            blade.size = new Vector2(1.5f, 1.5f);
            blade.enabled = false;
            ai.anim.stateEffects.Add(new AnimatorStateEffect { statePrefix = "Attack", target = blade, seconds = 0.2f });
            EnemySword sword = blade.gameObject.AddComponent<EnemySword>();
            sword.aiEnemy = ai;
            sword.enemySwordDamage = 10;
            sword.impactClips = Ui.Clips("enemySwordImpact", 1);
            return sword;
        }

        /// <summary>
        /// Like healthBarPrefab, this is built by the first Shooter call in a scene and shared.
        /// EnemyPrefabs clears it.
        /// </summary>
        static GameObject bulletPrefab;
        static ShootAtPlayerInRange Shooter(Transform enemy)
        {
            ShootAtPlayerInRange gun = enemy.gameObject.AddComponent<ShootAtPlayerInRange>();
            gun.launchPoint = Ui.Obj("launchPoint", enemy).transform;
            gun.launchPoint.localPosition = new Vector3(-0.9f, 0.3f, 0);
            if (bulletPrefab == null)
            {
                bulletPrefab = Ui.Obj("EnemyBullet", null);
                // Gravity 0 keeps bullets on a straight line. The circle is a 0.2-radius trigger,
                // fetched back with GetComponent after being added.
                bulletPrefab.AddComponent<Rigidbody2D>().gravityScale = 0;
                bulletPrefab.AddComponent<CircleCollider2D>().isTrigger = true;
                bulletPrefab.GetComponent<CircleCollider2D>().radius = 0.2f;
                ShootForward forward = bulletPrefab.AddComponent<ShootForward>();
                forward.impactEffect = Effect("bulletImpact");
                Engine.RegisterPrefab(bulletPrefab);
            }
            gun.bullet = bulletPrefab;
            return gun;
        }

        /// <summary>The enemies' shared prefabs, made anew with each scene.</summary>
        static void EnemyPrefabs()
        {
            // The two lazy prefabs are only nulled here, so the next Enemy or Shooter call
            // rebuilds them. The death and coin prefabs are built right away.
            healthBarPrefab = null;
            bulletPrefab = null;
            deathPrefab = DeathPrefab();
            coinsPrefab = CoinsPrefab();
        }

        /// <summary>A walker with a sword and two attacks that runs at the player within 8.</summary>
        static EnemyAIStronger Stronger(string name, Transform all, float x)
        {
            EnemyAIStronger stronger = Enemy<EnemyAIStronger>(name, all, x);
            stronger.nEnemyAttacks = 2;
            stronger.moveSPEED = stronger.maxSPEED = 4;
            // The run range is 8 and the attack range is 2.
            stronger.rangeToRun = 8;
            stronger.rangeToAttack = 2;
            Blade(stronger);
            return stronger;
        }

        /// <summary>
        /// The regular enemies stand along the level from x = 100 to x = 180, 15 or 10 apart, all
        /// under one AllEnemyControllerObject. The spawner and cannon follow at 200 and 220.
        /// </summary>
        static void Enemies()
        {
            Transform all = Ui.Add<AllEnemyControllerObject>("AllEnemyControllerObject", null).transform;
            ContactDamage(Enemy<EnemyAIStupid>("EnemyAIStupid", all, 100).transform);
            // At this point the stupid walker is the only child named EnemyAIStupid, so Find
            // returns the one just built.
            EnemyAIStupid stupid = all.Find("EnemyAIStupid").GetComponent<EnemyAIStupid>();
            stupid.minMoveSpeed = stupid.maxMoveSpeed = 3;

            EnemyAI fighter = Enemy<EnemyAI>("EnemyAI", all, 115);
            fighter.minMoveSpeed = fighter.maxMoveSpeed = 3;
            fighter.RANGE_TO_ATTACK = 2;
            Blade(fighter);

            EnemyAIFly fly = Enemy<EnemyAIFly>("EnemyAIFly", all, 130, 3);
            // The flyer's body is made kinematic so it stays at its height of 3 instead of
            // falling.
            fly.GetComponent<Rigidbody2D>().isKinematic = true;
            fly.RANGE_TO_CATCH = 10;
            ContactDamage(fly.transform);

            EnemyAIShooter shooter = Enemy<EnemyAIShooter>("EnemyAIShooter", all, 145);
            Shooter(shooter.transform);
            shooter.whatIsGround = 1 << Layer(GroundLayer);
            // The shooter reuses the ground check that Enemy<T> created rather than adding
            // another.
            shooter.groundCheck = shooter.transform.Find("EnemyGroundCheck");
            shooter.FoundGroundCheck = shooter.groundCheck;

            EnemyAIStronger stronger = Stronger("EnemyAIStronger", all, 160);
            // This stronger enemy also shoots. Its shooting range of 16 is twice its run range of
            // 8.
            stronger.rangeToShoot = 16;
            stronger.isSHOOTER = true;
            Shooter(stronger.transform);

            // The shield enemy is a Stronger walker with its own ShieldEnemy script. It has no
            // shooter.
            ShieldEnemy shield = Stronger("ShieldEnemy", all, 170).gameObject.AddComponent<ShieldEnemy>();
            shield.aiStronger = shield.GetComponent<EnemyAIStronger>();
            shield.enemyHP = shield.GetComponent<EnemyHP>();
            shield.enemyHP.isSHIELD = true;
            BoxCollider2D front = Ui.Add<BoxCollider2D>("Shield", shield.transform);
            front.tag = "EnemyShield";
            front.isTrigger = true;
            // The shield is a thin trigger tagged EnemyShield at -0.6, the same side as the ground
            // check and the blade.
            front.offset = new Vector2(-0.6f, 0);
            front.size = new Vector2(0.3f, 1.8f);

            EnemyKnight knight = Enemy<EnemyKnight>("EnemyKnight", all, 180);
            knight.KNIGHT_ANIMATOR = knight.anim;
            // The knight keeps the Animator from Enemy<T> as its knight animator and gets a second
            // one for the horse.
            knight.HORSE_ANIMATOR = knight.gameObject.AddComponent<Animator>();
            knight.minMoveSpeed = knight.maxMoveSpeed = 3;
            knight.minDashSpeed = knight.maxDashSpeed = 8;
            knight.rangeToAttack = 2;
            Blade(knight);

            EnemySpawner spawner = Ui.Add<EnemySpawner>("EnemySpawner", null);
            spawner.transform.position = new Vector3(200, 0, 0);
            // The spawned enemy is built with no parent at x = 0, turned into a prefab, and handed
            // to the spawner at x = 200 as its only enemy kind.
            GameObject spawned = Enemy<EnemyAIStupid>("SpawnedEnemy", null, 0).gameObject;
            spawned.GetComponent<EnemyAIStupid>().minMoveSpeed = spawned.GetComponent<EnemyAIStupid>().maxMoveSpeed = 2;
            ContactDamage(spawned.transform);
            spawner.gameObjectEnemy = new[] { Engine.RegisterPrefab(spawned) };

            GameObject cannon = Ui.Obj("ShootAtTime", null);
            cannon.transform.position = new Vector3(220, 0, 0);
            ShootAtTime launcher = cannon.AddComponent<ShootAtTime>();
            cannon.AddComponent<AudioSource>();
            cannon.AddComponent<AudioController>();
            launcher.launchPoint = cannon.transform;
            // The cannon at x = 220 fires FireCannon balls from its own position, with time 1 and
            // timeRepeat 2.
            launcher.time = 1;
            launcher.timeRepeat = 2;
            GameObject ball = Ui.Obj("FireCannon", null);
            ball.AddComponent<Rigidbody2D>();
            ball.AddComponent<CircleCollider2D>().isTrigger = true;
            ball.AddComponent<FireCannon>().impactEffect = Effect("cannonImpact");
            launcher.enemyBullet = Engine.RegisterPrefab(ball);
        }
    }
}
