/*
 * Drives boss levels 10, 20 and 30 through GameRun. It checks the intro that takes control away
 * and the skip button that ends it, the boss's patterns and the damage they do, recovery from a
 * target lost mid-pattern, and the boss's death, which unlocks an achievement and leaves a portal
 * or a Princess. Each test builds a fresh run with AtBoss and disposes of it with using.
 */
using CalveLin;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BossTests
    {
        /// <summary>
        /// The tests expect the boss intro to be under way once this returns: the skip button is
        /// shown, the touch canvas is gone and the player's controller is off.
        /// </summary>
        static GameRun AtBoss(int level)
        {
            GameRun run = GameRun.AtLevel(level);
            run.Player.transform.position = new Vector3(235, 0, 0);
            run.Wait(0.1f);
            return run;
        }

        [Fact]
        public void TheIntroPlaysThenHandsControlBackAndSkipEndsItAtOnce()
        {
            using (GameRun run = AtBoss(10))
            {
                ControllerPlayer2D player = run.Player.GetComponent<ControllerPlayer2D>();
                Assert.NotNull(run.Find("onSkipAnimation"));
                Assert.Null(run.Find("TCKCANVAS"));
                Assert.False(player.enabled);
                Assert.Equal("StartAnimIDLE", run.Get<Animator>("Boss").currentState);
                Assert.False(run.Get<AIBossPattern>("Boss").enabled);
                run.Wait(3);
                Assert.Equal("BringSword", run.Get<Animator>("Boss").currentState);
                // With precision 1, xUnit rounds both values to one decimal place: the boss has
                // walked to about 241.7 while the player stays at 235.
                Assert.Equal(241.7f, run.Find("Boss").transform.position.x, 1);
                Assert.Equal(235f, run.Player.transform.position.x, 1);
                // Five seconds in all ends the intro and hands control back.
                run.Wait(2);
                Assert.True(run.Get<AIBossPattern>("Boss").enabled);
                Assert.NotNull(run.Find("BossMusic"));
                Assert.NotNull(run.Find("BossHealth"));
                Assert.Null(run.Find("onSkipAnimation"));
                Assert.NotNull(run.Find("TCKCANVAS"));
                Assert.True(player.enabled);
                Assert.Contains("ACHIEVEMENT_ID_PREPARE_TO_DIE", PlayGamesPlatform.Instance.Unlocked);
            }
            using (GameRun run = AtBoss(20))
            {
                // Skipping at level 20 starts the second pattern class at once and leaves no
                // BossSword object.
                run.Tap("onSkipAnimation");
                Assert.True(run.Get<AIBossPattern_2>("Boss").enabled);
                Assert.NotNull(run.Find("BossMusic"));
                Assert.Null(run.Find("BossSword"));
                Assert.NotNull(run.Find("TCKCANVAS"));
                Assert.True(run.Player.GetComponent<ControllerPlayer2D>().enabled);
            }
        }

        [Fact]
        public void TheBossRunsItsPatternsAndHurtsThePlayer()
        {
            using (GameRun run = AtBoss(30))
            {
                run.Tap("onSkipAnimation");
                PlayerHealth health = run.Player.GetComponent<PlayerHealth>();
                Animator anim = run.Get<Animator>("Boss");
                System.Collections.Generic.HashSet<string> states = new System.Collections.Generic.HashSet<string>();
                // Samples the boss animator every 0.1 s for up to 10 s, stopping early if the
                // player is destroyed; more than two distinct states show that it cycles patterns.
                for (int i = 0; i < 100 && run.Player != null; i++) { run.Wait(0.1f); states.Add(anim.currentState); }
                Assert.True(states.Count > 2, string.Join(",", states));
                Assert.True(run.Player == null || health.ActualHealth < health.MaxHealth);
            }
        }

        [Fact]
        public void ABossThatLosesItsTargetMidPatternCanStartAnother()
        {
            foreach (int level in new[] { 10, 20, 30 })
                using (GameRun run = AtBoss(level))
                {
                    run.Tap("onSkipAnimation");
                    // dynamic resolves endOfPatter and target on the component's actual type at
                    // run time.
                    dynamic boss = run.Find("Boss").GetComponent<AIEnemy>();
                    // Waits up to 500 steps of 0.02 s, 10 s in all, for a pattern to begin.
                    for (int i = 0; i < 500 && boss.endOfPatter; i++) run.Wait(0.02f);
                    Assert.False(boss.endOfPatter);
                    // After the player is lifted 20 units and target is cleared mid-pattern, one
                    // more step must end the pattern and give the boss a target again.
                    run.Player.transform.position += new Vector3(0, 20, 0);
                    run.Wait(0.02f);
                    boss.target = null;
                    run.Wait(0.02f);
                    Assert.True(boss.endOfPatter, "level " + level);
                    Assert.NotNull(boss.target);
                }
        }

        [Fact]
        public void AFoughtBossStaysInItsArenaAndItsDeathReportsItsAchievementAndOpensThePortal()
        {
            using (GameRun run = AtBoss(10))
            {
                run.Tap("onSkipAnimation");
                Transform boss = run.Find("Boss").transform;
                // Fights for up to 1200 steps of 0.1 s, two minutes in all. Each step walks toward
                // the boss by the sign of the gap and slashes when it is inside 1.8 units, while
                // checking that the boss never leaves x 228.5 to 265.5.
                for (int i = 0; i < 1200 && run.Find("Boss") != null; i++)
                {
                    Assert.InRange(boss.position.x, 228.5f, 265.5f);
                    float d = boss.position.x - run.Player.transform.position.x;
                    run.Do("pad " + Mathf.Sign(d));
                    if (Mathf.Abs(d) < 1.8f) run.Do("press Slash");
                    run.Wait(0.1f);
                }
                run.Do("pad 0");
                Assert.Null(run.Find("Boss"));
                Assert.Null(run.Find("BossMusic"));
                Assert.Contains("ACHIEVEMENT_ID_METAL_KNIGHT", PlayGamesPlatform.Instance.Unlocked);
                GameObject portal = run.Find("Portal");
                Assert.NotNull(portal);
                run.Player.transform.position = portal.transform.position;
                run.Wait(0.1f);
                run.Tap("panelNEXTLEVEL/openPopUpLevel");
                Assert.Equal(10, run.SavedData.Level);
            }
            using (GameRun run = AtBoss(30))
            {
                run.Tap("onSkipAnimation");
                // A single 1000-point hit is expected to finish the level 30 boss, after which a
                // Princess object appears.
                run.Get<EnemyHP>("Boss").Hurt(1000, 0, 0, 1, 0, 1);
                run.Wait(0.1f);
                Assert.NotNull(run.Find("Princess"));
                Assert.Contains("ACHIEVEMENT_ID_SNOW_PRINCESS", PlayGamesPlatform.Instance.Unlocked);
            }
        }
    }
}
