/*
 * Runs each enemy check in a fresh level-2 run and covers how enemies take sword and star damage,
 * die, recover from stun, aim, and strike the player. GameRun.AtLevel goes through the menu and
 * the loading screen first. Disposing the run fails the test if the engine logged any error. Place
 * moves a body and clears its velocity, and HoldStill also turns off an enemy's AIEnemy. Together
 * they let the test choose the gap between enemy and player. Expected damage is recomputed with
 * DamageKalculator.getTotalDamage from the sword's own fields, so sword stats are not hard-coded.
 */
using CalveLin;
using EnemyExecutor;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EnemyTests
    {
        /// <summary>
        /// Moves a body onto the z = 0 plane and zeroes its Rigidbody2D velocity, so a body moved
        /// mid-fall or mid-run does not carry its old momentum to the new spot.
        /// </summary>
        static void Place(GameRun run, GameObject go, float x, float y = 0)
        {
            go.transform.position = new Vector3(x, y, 0);
            go.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        /// <summary>The enemy held still at enemyX, with the player at playerX.</summary>
        static EnemyHP HoldStill(GameRun run, string name, float enemyX, float playerX)
        {
            EnemyHP enemy = run.Get<EnemyHP>(name);
            // A disabled MonoBehaviour gets no Update calls, so the enemy's own controller cannot
            // move or turn it away from the position chosen below.
            enemy.GetComponent<AIEnemy>().enabled = false;
            Place(run, enemy.gameObject, enemyX);
            Place(run, run.Player, playerX);
            // The short wait lets physics and triggers settle at the new positions before the
            // caller attacks.
            run.Wait(0.1f);
            return enemy;
        }

        [Fact]
        public void ASwordStrikeHurtsAnEnemyByTheDamageRules()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                // The enemy stands 1.5 units to the right of the player at x 100, so one Slash is
                // expected to land.
                EnemyHP enemy = HoldStill(run, "EnemyAIStupid", 101.5f, 100);
                // Defense is set to 2 because the expected value below passes the same 2 as
                // getTotalDamage's seventh argument.
                enemy.PHISICAL_Defese = 2;
                Sword sword = run.Player.GetComponentInChildren<Sword>(true);
                float before = enemy.HEALTH;
                run.Do("press Slash");
                // The sixth argument is fixed at damage + damagePOWER + 5, and the last four are
                // zero. The loss is compared to three decimal places.
                float expected = DamageKalculator.getTotalDamage(sword.TYPE_DAMAGE, enemy.WEAKNESS, sword.TYPE_EFFECT, sword.damage, sword.damagePOWER,
                    sword.damage + sword.damagePOWER + 5, 2, 0, 0, 0, 0);
                Assert.Equal(before - expected, enemy.HEALTH, 3);
                // The Animator's triggers list records fired triggers, so the hit must also fire
                // Hurt and create a health slider under CanvasEnemy.
                Assert.Contains("Hurt", enemy.GetComponent<Animator>().triggers);
                Assert.NotNull(run.Find("CanvasEnemy/EnemyHealth(Clone)/healthSlider"));
            }
        }

        [Fact]
        public void TheDamageRulesFloorDoubleAndShield()
        {
            // Four calls with fixed arguments pin exact results, so a change to the formula fails
            // here before any scene loads. In the second call, damage 30 with defense 2 is
            // expected to give 28.
            Assert.Equal(15f, DamageKalculator.getTotalDamage(1, 0, 0, 10, 0, 15, 0, 0, 0, 0, 0));
            Assert.Equal(28f, DamageKalculator.getTotalDamage(1, 0, 0, 30, 0, 35, 2, 0, 0, 0, 0));
            Assert.Equal(10f + 2 * 15f, DamageKalculator.getTotalDamage(1, 1, 1, 10, 20, 35, 0, 5, 0, 0, 0));
            Assert.Equal(27f, DamageKalculator.getTotalDamage(1, 2, 1, 10, 4, 19, 0, 9, 0, 0, 0));

            using (GameRun run = GameRun.AtLevel(2))
            {
                // ShieldEnemy is put 1.5 units right of the player with its scale reset to one,
                // which fixes the sign of its x scale. A Slash from this side must leave its
                // health unchanged and play impactObstacle1.
                EnemyHP shield = HoldStill(run, "ShieldEnemy", 171.5f, 170);
                shield.transform.localScale = Vector3.one;
                float before = shield.HEALTH;
                run.Do("press Slash");
                run.Wait(0.3f);
                Assert.Equal(before, shield.HEALTH);
                Assert.Contains(run.Player.GetComponent<AudioSource>().played, c => c.name == "impactObstacle1");
                // At x 173 the player is on the enemy's other side. A 0.04 s pad -1 turns the
                // player left to face it, and this Slash must get through.
                Place(run, run.Player, 173);
                run.Do("pad -1");
                run.Wait(0.04f);
                run.Do("pad 0");
                run.Do("press Slash");
                Assert.True(shield.HEALTH < before);

                EnemyHP safe = run.Get<EnemyHP>("EnemyAIFly");
                // The first Hurt passes 3000 as its third argument. A second later the flying
                // enemy must still be between y 0 and 4.
                safe.Hurt(1, 0, 3000, 1, 0, 1);
                run.Wait(1);
                Assert.InRange(safe.transform.position.y, 0, 4);
                // With isSafeHit set, a 500 hit must leave exactly 10 health instead of killing.
                // Only the second 500 hit removes the object.
                safe.isSafeHit = true;
                safe.Hurt(500, 0, 0, 1, 0, 1);
                Assert.Equal(10f, safe.HEALTH);
                safe.Hurt(500, 0, 0, 1, 0, 1);
                run.Wait(0.1f);
                Assert.Null(run.Find("EnemyAIFly"));
            }
        }

        [Fact]
        public void AKilledEnemyIsCountedForTheLevelAndTheSave()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                EnemyHP enemy = run.Get<EnemyHP>("EnemyAIStupid");
                // Two 500 hits kill the enemy, and after 0.1 s its object must be gone, with the
                // death effect and coins spawned in its place.
                enemy.Hurt(500, 0, 0, 1, 0, 1);
                enemy.Hurt(500, 0, 0, 1, 0, 1);
                run.Wait(0.1f);
                Assert.Null(run.Find("EnemyAIStupid"));
                Assert.NotNull(run.Find("enemyDeath(Clone)"));
                Assert.NotNull(run.Find("coins(Clone)"));
                // The kill is counted in two places: the level's static values and the saved
                // N_ENEMIES total.
                Assert.Equal(1, ExecutorSingleton.Instance.mStaticLevelValue.levelEnemyKilled);
                Assert.Equal(1, DataGameNinjaKnight.Instance.N_ENEMIES);
                Assert.Equal(6, run.Find("CanvasEnemy").transform.childCount - 1);
            }
        }

        [Fact]
        public void AStaggeredEnemyMovesAgainAfterItsStun()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                EnemyHP enemy = run.Get<EnemyHP>("EnemyAIStupid");
                // Health is raised to 1000 so the one-point hits cannot kill. Then
                // nMaxDamagedCount + 3 hits must switch ENEMY_SCRIPT_CONTROLLER off, and it must
                // be back on 0.5 s later.
                enemy.HEALTH = 1000;
                for (int i = 0; i < enemy.nMaxDamagedCount + 3; i++) enemy.Hurt(1, 0, 0, 1, 0, 1);
                Assert.False(enemy.ENEMY_SCRIPT_CONTROLLER.enabled);
                run.Wait(0.5f);
                Assert.True(enemy.ENEMY_SCRIPT_CONTROLLER.enabled);
            }
        }

        [Fact]
        public void AMovingShooterStopsToFireAndASpawnerHidesOnlyItsOwnEnemies()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                EnemyAIShooter shooter = run.Get<EnemyAIShooter>("EnemyAIShooter");
                // Two flips leave the shooter facing its first way while isMoving is forced on.
                shooter.isMoving = true;
                shooter.Flip();
                shooter.Flip();
                // The player is 8 units left at the shooter's height. The x sampled after 0.06 s
                // must stay the same over the next 0.2 s, to two decimals, so the shooter stands
                // still while firing.
                Place(run, run.Player, shooter.transform.position.x - 8, shooter.transform.position.y);
                run.Wait(0.06f);
                float x = shooter.transform.position.x;
                run.Wait(0.2f);
                Assert.Equal(x, shooter.transform.position.x, 2);

                // At x 195 a SpawnedEnemy(Clone) appears, and its healthPrefab is kept. After the
                // player goes back to x 100, the spawned enemy must be gone while that prefab
                // stays active.
                Place(run, run.Player, 195);
                run.Wait(0.2f);
                GameObject prefab = run.Get<EnemyScreenSpaceUIScript>("SpawnedEnemy(Clone)").healthPrefab;
                Place(run, run.Player, 100);
                run.Wait(0.1f);
                Assert.Null(run.Find("SpawnedEnemy(Clone)"));
                Assert.True(prefab.activeSelf);
            }
        }

        [Fact]
        public void TheStrongerEnemyFacesItsTargetToShootAndToStrike()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                GameObject shield = run.Find("ShieldEnemy");
                // The ShieldEnemy is scaled to 1.5 and cloned, and the original is destroyed. Only
                // the enlarged ShieldEnemy(Clone) is left for the strike check further down.
                shield.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                GameObject big = Object.Instantiate(shield);
                Object.Destroy(shield);
                EnemyAIStronger shooter = run.Get<EnemyAIStronger>("EnemyAIStronger");
                // With the player 12 units to the right, one short wait must leave the stronger
                // enemy with x scale -1 and actualSEE -1.
                Place(run, run.Player, shooter.transform.position.x + 12, shooter.transform.position.y);
                run.Wait(0.04f);
                Assert.Equal(-1f, shooter.transform.localScale.x);
                Assert.Equal(-1f, shooter.actualSEE);

                Object.Destroy(shooter.gameObject);
                Place(run, run.Player, big.transform.position.x - 1.5f);
                // Polls at most 40 times, 0.1 s apart, for any trigger starting with Attack, so
                // the big enemy gets up to 4 s to strike.
                for (int i = 0; i < 40 && !big.GetComponent<Animator>().triggers.Exists(t => t.StartsWith("Attack")); i++) run.Wait(0.1f);
                Assert.Contains(big.GetComponent<Animator>().triggers, t => t.StartsWith("Attack"));
            }
        }

        [Fact]
        public void AThrownStarHurtsAnEnemy()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                // The enemy stands 4 units away, farther than the 1.5 used for slashes, so the
                // drop is put down to the thrown star. The star object must be gone 0.5 s later.
                EnemyHP enemy = HoldStill(run, "EnemyAIStupid", 104, 100);
                float before = enemy.HEALTH;
                run.Do("press Shoot");
                run.Wait(0.5f);
                Assert.True(enemy.HEALTH < before);
                Assert.Null(run.Find("StarBullet(Clone)"));
            }
        }

        [Fact]
        public void AFighterChasesAndStrikesAndAShooterHitsThePlayer()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                PlayerHealth health = run.Player.GetComponent<PlayerHealth>();
                GameObject fighter = run.Find("EnemyAI");
                // With the player at x 108, the test waits up to 8 s until health first drops.
                // Then the fighter must be within 4 units and have fired Attack.
                Place(run, run.Player, 108);
                float start = fighter.transform.position.x;
                for (int i = 0; i < 80 && health.ActualHealth == health.MaxHealth; i++) run.Wait(0.1f);
                Assert.True(System.Math.Abs(fighter.transform.position.x - run.Player.transform.position.x) < 4);
                Assert.Contains("Attack", fighter.GetComponent<Animator>().triggers);
                Assert.True(health.ActualHealth < health.MaxHealth);

                float before = health.ActualHealth;
                // The fighter and the flyer are destroyed so they cannot account for the damage
                // taken over 4 s at x 140.
                Object.Destroy(fighter);
                Object.Destroy(run.Find("EnemyAIFly"));
                Place(run, run.Player, 140);
                run.Wait(4);
                Assert.True(health.ActualHealth < before);

                before = health.ActualHealth;
                // Every other named enemy is removed before the player steps next to the stronger
                // one. The measured drop is then one strike of 10 less the armour defense.
                foreach (string other in new[] { "EnemyAIShooter", "ShieldEnemy", "EnemyKnight", "ShootAtTime" }) Object.Destroy(run.Find(other));
                GameObject stronger = run.Find("EnemyAIStronger");
                Place(run, run.Player, stronger.transform.position.x - 1.5f);
                for (int i = 0; i < 80 && health.ActualHealth == before; i++) run.Wait(0.1f);
                Assert.Contains(stronger.GetComponent<Animator>().triggers, t => t.StartsWith("Attack"));
                Assert.Equal(before - (10 - health.totalArmoursDefense), health.ActualHealth, 3);
            }
        }
    }
}
