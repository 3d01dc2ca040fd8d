// The boss at the end of levels 10, 20 and 30: its intro cutscene, its pattern, its health bar and
// music, the portal its death opens, and the achievements the game reaches along the way.
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>A moving piece of a boss's pattern that shoots while the boss uses it.</summary>
        static MovingPattern Pattern(string name, float x, float y = 4)
        {
            // Pattern below is also used with y = 0.5 for the third boss's extra piece and for the
            // duel's moving platform. The start and end points sit 4 units either side of x, so
            // the platform spans 8 units centred on its start. For example, x = 258 gives start
            // 254 and end 262, both at height 4.
            MovingPattern moving = Ui.Add<MovingPattern>(name, null);
            moving.startTransform = Ui.Obj("start", moving.transform).transform;
            moving.startTransform.position = new Vector3(x - 4, y, 0);
            moving.endTransform = Ui.Obj("end", moving.transform).transform;
            moving.endTransform.position = new Vector3(x + 4, y, 0);
            moving.platformSpeed = 3;
            GameObject platform = Ui.Obj("platform", moving.transform);
            platform.transform.position = new Vector3(x, y, 0);
            platform.AddComponent<Rigidbody2D>().isKinematic = true;
            moving.platform = platform.transform;
            moving.mShootAtPlayerInRange = Shooter(platform.transform);
            return moving;
        }

        /// <summary>
        /// world is level / 10, so it is 1, 2 or 3, and it picks the pattern class and the
        /// per-world extras. Every position here is measured from the boss's spawn x.
        /// </summary>
        static void Boss(int world, Transform hud)
        {
            const float x = 258;
            GameObject portal = Box("Portal", null, x + 8, 0, 2, 3, true).gameObject;
            portal.AddComponent<PortalNextLevel>();
            portal.SetActive(false);

            // The cast on the inner conditional gives both of its branches the type AIEnemy.
            // Without it, the outer conditional would have no common type for its three different
            // pattern classes.
            AIEnemy ai = world == 1 ? Enemy<AIBossPattern>("Boss", null, x)
                : world == 2 ? (AIEnemy)Enemy<AIBossPattern_2>("Boss", null, x) : Enemy<AIBossPattern_3>("Boss", null, x);
            GameObject boss = ai.gameObject;
            // Enemy<T> always adds a child named EnemyGroundCheck. The boss drops it at once with
            // DestroyImmediate rather than waiting for the frame's end as Destroy would.
            Object.DestroyImmediate(boss.transform.Find("EnemyGroundCheck").gameObject);
            ai.voiceClips = Ui.Clips("bossVoice", 3);
            Shooter(boss.transform);
            Blade(ai);
            SpriteRenderer[] slashes = { Part("slash1", boss.transform), Part("slash2", boss.transform) };
            MovingPattern moving = Pattern("BossMovingPattern", x);
            // The three pattern classes are set up field by field. Only one of these three tests
            // matches, because ai was made as exactly one of them. Only the attack count (4, 3 or
            // 6) differs, apart from world 3's extra piece.
            if (ai is AIBossPattern p1) { p1.nEnemyAttacks = 4; p1.slashes = slashes; p1.mRigidBody = boss.GetComponent<Rigidbody2D>(); p1.mMovingPattern = moving; p1.moveSPEED = 6; p1.rangeToAttack = 3; p1.rangeToRun = 30; }
            if (ai is AIBossPattern_2 p2) { p2.nEnemyAttacks = 3; p2.slashes = slashes; p2.mRigidBody = boss.GetComponent<Rigidbody2D>(); p2.mMovingPattern = moving; p2.moveSPEED = 6; p2.rangeToAttack = 3; p2.rangeToRun = 30; }
            // platformEVIL is a second moving piece at x - 6 and y 0.5, so it runs from 248 to
            // 256.
            if (ai is AIBossPattern_3 p3) { p3.nEnemyAttacks = 6; p3.slashes = slashes; p3.mRigidBody = boss.GetComponent<Rigidbody2D>(); p3.mMovingPattern = moving; p3.platformEVIL = Pattern("platformEVIL", x - 6, 0.5f); p3.moveSPEED = 6; p3.rangeToAttack = 3; p3.rangeToRun = 30; }
            MagicSpawner magic = Ui.Add<MagicSpawner>("MagicSpawner", boss.transform, false);
            magic.magic = new[] { Effect("magic", 1) };

            GameObject legs = Ui.Obj("LegsBosses", boss.transform);
            legs.transform.localPosition = new Vector3(0, -0.95f, 0);
            legs.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.1f);
            legs.AddComponent<LegsBosses>().aiBoss = ai;

            EnemyHP hp = boss.GetComponent<EnemyHP>();
            hp.isBOSS = true;
            hp.HEALTH = hp.MAX_HP = 300;
            hp.DEAD_BOSS_PORTAL_NEXT_LEVEL_OBJECT = portal;
            // Enemy<T> adds a floating health bar to every enemy. The boss removes it because its
            // health goes to the HUD slider instead.
            Object.DestroyImmediate(boss.GetComponent<EnemyScreenSpaceUIScript>());
            // Boss carries the world number, 1 to 3.
            boss.AddComponent<BossesAchievement>().Boss = world;

            BossStartAnimation start = boss.AddComponent<BossStartAnimation>();
            start.AiBoss = ai;
            // The boss lands from its leap just past its sword, walks into it and stops there.
            start.SWORD = Box("BossSword", null, x - 17, -0.25f, 0.4f, 1.5f, false).gameObject;
            start.BossHealth = Ui.Obj("BossHealth", hud);
            hp.healthBarSlider = Ui.Slider("healthBarSlider", start.BossHealth.transform, 300);
            start.MUSIC = Ui.Obj("BossMusic", null, false);
            start.MUSIC.AddComponent<AudioSource>();
            // The arena's walls stand with the fight's music: on when the fight starts, off at the boss's death.
            Box("BossObstacles", start.MUSIC.transform, x - 29.5f, 10, 10, 40, false, "BossObstacles");
            // The walls are 10 wide and centred at 228.5 and 265.5, so their inner faces leave an
            // open span from 233.5 to 260.5.
            Box("BossObstacles", start.MUSIC.transform, x + 7.5f, 10, 10, 40, false, "BossObstacles");
            // The first boss's achievement hangs on the music object, so it lives and dies with
            // that object.
            if (world == 1) start.MUSIC.AddComponent<Achievement>().prepareToDie = true;
            if (world == 3)
            {
                // Only the third boss gets a Princess object, placed at x + 4 (262), which is
                // handed to EnemyHP as haveMutable.
                hp.haveMutable = Ui.Obj("Princess", null, false);
                hp.haveMutable.transform.position = new Vector3(x + 4, 0, 0);
                hp.haveMutable.AddComponent<Achievement>().princess = true;
            }

            // This trigger stands at x - 16 (242), one unit right of the sword, and points at the
            // boss's start animation.
            ObjectForVideo video = Box("ObjectForVideo", null, x - 16, 0, 1, 2, true).gameObject.AddComponent<ObjectForVideo>();
            video.bossAnimation = start;
        }
    }
}
