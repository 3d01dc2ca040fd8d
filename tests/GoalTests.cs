/*
 * Checks goals and props in level 2 and in a run through levels 2, 3 and 30. These cover breaking
 * cages and a vase with the sword, star pickups, the end-of-level portal and its save, liquid, a
 * trampoline, a moving platform and a secret wall. Place moves the player, clears its velocity and
 * waits 0.1 s, so triggers at the new spot fire before any assertion. SlashUntilGone repeats Slash
 * until a target disappears. The cage test passes one shared data folder to two runs in turn, so
 * the second sees what the first saved, and then deletes the folder itself.
 */
using CalveLin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GoalTests
    {
        static void Place(GameRun run, float x, float y = 0)
        {
            run.Player.transform.position = new Vector3(x, y, 0);
            run.Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            run.Wait(0.1f);
        }

        static void SlashUntilGone(GameRun run, string target)
        {
            // At most 40 slashes 0.3 s apart, about 12 s of game time. The assert after the loop
            // fails if the target still stands.
            for (int i = 0; i < 40 && run.Find(target) != null; i++) { run.Do("press Slash"); run.Wait(0.3f); }
            Assert.Null(run.Find(target));
        }

        [Fact]
        public void SwordHitsBreakACageAndFreeItsPrisoner()
        {
            string data = GameRun.NewDataFolder();
            using (GameRun run = GameRun.AtLevel(2, data))
            {
                Place(run, 5);
                // The first slash from x 5 must not break Cage1, so the cage takes more than one
                // hit.
                run.Do("press Slash");
                Assert.NotNull(run.Find("Cage1"));
                SlashUntilGone(run, "Cage1");
                // Freeing the prisoner adds 350 to the score, shows it on the HUD with plusSCORE,
                // sets prisoners1 for the level and unlocks its mini icon.
                Assert.Equal(350f, DataGameNinjaKnight.Instance.Score);
                Assert.Equal("350", run.Text("HUD/Score"));
                Assert.NotNull(run.Find("HUD/plusSCORE"));
                Assert.True(ExecutorSingleton.Instance.mStaticLevelValue.prisoners1);
                Assert.Equal("prisonUnlock1", run.Get<Image>("MiniPrison1").sprite.name);
                Assert.Equal(1, DataGameNinjaKnight.Instance.PRISONERS);
                Assert.NotNull(run.Find("Cage2"));
                // Marks prison2 of world index 1 and calls updateStringData so the next run on the
                // same folder reads the change.
                DataGameNinjaKnight.Instance.WORLDS[1].prison2 = true;
                DataGameNinjaKnight.Instance.updateStringData();
            }
            using (GameRun run = GameRun.AtLevel(2, data))
            {
                run.Wait(0.5f);
                // After the reload only Cage2 is gone. MiniPrison1 is locked again, so Cage1 freed
                // in the first run did not reach the save.
                Assert.Null(run.Find("Cage2"));
                Assert.NotNull(run.Find("Cage1"));
                Assert.Equal("prisonUnlock2", run.Get<Image>("MiniPrison2").sprite.name);
                Assert.Equal("prisonLock", run.Get<Image>("MiniPrison1").sprite.name);
            }
            // A GameRun given a data folder leaves it in place, so the shared folder is deleted
            // here.
            System.IO.Directory.Delete(data, true);
        }

        [Fact]
        public void ASwordHitBreaksAVase()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                Place(run, 23);
                SlashUntilGone(run, "Vase");
                Assert.Equal(1, DataGameNinjaKnight.Instance.N_VASES);
            }
        }

        [Fact]
        public void AStarRefillsTheStarsOrBounces()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                ControllerPlayer2D player = run.Player.GetComponent<ControllerPlayer2D>();
                Place(run, 28);
                // A 0.3 s walk right from x 28 must bring out StarPickup, either rising or resting
                // above y -0.5.
                run.Do("pad 1");
                run.Wait(0.3f);
                run.Do("pad 0");
                Assert.NotNull(run.Find("StarPickup"));
                Assert.True(run.Get<Rigidbody2D>("StarPickup").velocity.y > 0 || run.Find("StarPickup").transform.position.y > -0.5f);
                Place(run, 20);
                // Two shots leave one star. Standing on the pickup refills to three, removes it
                // and shows the third star icon again.
                run.Do("press Shoot");
                run.Do("press Shoot");
                Assert.Equal(1, player.AMMO_STARS);
                Vector3 at = run.Find("StarPickup").transform.position;
                Place(run, at.x, at.y + 0.5f);
                Assert.Equal(3, player.AMMO_STARS);
                Assert.Null(run.Find("StarPickup"));
                Assert.NotNull(run.Find("TCKCANVAS/Star3"));
            }
        }

        [Fact]
        public void ThePortalShowsTheResultsAndLeadsToTheNextLevel()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                GameObject player = run.Player;
                // Score, two freed prisoners and 20 damage are set up before reaching the portal
                // at x 89. The results panel, the save and the next level's health check then all
                // have known values.
                ExecutorSingleton.Instance.addScore(350);
                ExecutorSingleton.Instance.mStaticLevelValue.onFreePrisoners(2);
                player.GetComponent<PlayerHealth>().Hurt(20, 0, false, 1);
                Place(run, 89);
                run.Tap("panelNEXTLEVEL/openPopUpLevel");
                Assert.NotNull(run.Find("PanelEndLevel"));
                Assert.Equal("350", run.Text("PanelEndLevel/textCoins"));
                Assert.Equal("0", run.Text("PanelEndLevel/textEnemy"));
                Assert.Equal("prisonUnlock3", run.Get<Image>("PanelEndLevel/prison3").sprite.name);
                // Opening the results must already have written the save: Level 2, prison3 of
                // world index 1 and the 350 score.
                DataGameNinjaKnight saved = run.SavedData;
                Assert.Equal(2, saved.Level);
                Assert.True(saved.WORLDS[1].prison3);
                Assert.Equal(350f, saved.Score);
                run.Wait(0.5f);
                // While the results panel is up, timeScale stays at 0.
                Assert.Equal(0f, Time.timeScale);
                run.Tap("PanelEndLevel/goToNextLevel");
                run.Wait(3);
                Assert.Equal(3, run.Scene);
                Assert.Same(player, run.Player);
                // A cloned portal given no canvas must still move its panel under
                // CANVAS_ENEMY_HEALTH and hide it.
                GameObject panel = new GameObject("panelOfASecondPortal");
                PortalNextLevel second = Object.Instantiate(run.Find("Portal")).GetComponent<PortalNextLevel>();
                second.canvas = null;
                second.PanelObject = panel;
                run.Wait(0.04f);
                Assert.Same(ExecutorSingleton.Instance.CANVAS_ENEMY_HEALTH.transform, panel.transform.parent);
                Assert.False(panel.activeSelf);
                PlayerHealth health = player.GetComponent<PlayerHealth>();
                // Health is full again in level 3, although 20 was lost in level 2.
                Assert.Equal(health.MaxHealth, health.ActualHealth);
                // Leaving x 89, coming back and leaving again must hide, show and hide
                // panelNEXTLEVEL.
                Place(run, 80);
                Assert.Null(run.Find("panelNEXTLEVEL"));
                Place(run, 89);
                Assert.NotNull(run.Find("panelNEXTLEVEL"));
                Place(run, 80);
                Assert.Null(run.Find("panelNEXTLEVEL"));
                // Quitting from pause goes to scene 0 with no Player-tagged object left, and
                // Escape there opens PANEL_QUIT.
                run.Do("key Escape");
                run.Wait(0.3f);
                run.Tap("PanelMenuOption/Quit");
                run.Wait(3);
                Assert.Equal(0, run.Scene);
                Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
                run.Do("key Escape");
                Assert.NotNull(run.Find("PANEL_QUIT"));
            }
            using (GameRun run = GameRun.AtLevel(30))
            {
                GameObject player = run.Player;
                // Loading a level index equal to the scene count, past the last build index, must
                // fall back to the menu. Unity's == makes the destroyed player compare equal to
                // null.
                ExecutorSingleton.Instance.loadingSCRIPT.onProgress(UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings, false);
                run.Wait(2);
                Assert.Equal(0, run.Scene);
                Assert.True(player == null);
                Assert.Null(run.Find("loadingUI"));
            }
        }

        [Fact]
        public void PlatformsTrampolinesSwampsAndSecretWalls()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                ControllerPlayer2D player = run.Player.GetComponent<ControllerPlayer2D>();
                // At x 42 the player is in liquid. Speed becomes speedInLiquid, below maxSpeed, a
                // splash spawns, and a JumpCount of 2 is reset to 0 within 0.1 s.
                Place(run, 42);
                Assert.Equal(player.speedInLiquid, player.myVelocity);
                Assert.True(player.myVelocity < player.maxSpeed);
                Assert.NotNull(run.Find("splash(Clone)"));
                player.JumpCount = 2;
                run.Wait(0.1f);
                Assert.Equal(0, player.JumpCount);
                // Back on land at x 35, the speed returns to maxSpeed.
                Place(run, 35);
                Assert.Equal(player.maxSpeed, player.myVelocity);

                // Dropped at x 52 just above the ground, the player must be moving up faster than
                // 10 within 0.3 s.
                Place(run, 52, 0.2f);
                run.Wait(0.3f);
                Assert.True(player.rigidBody.velocity.y > 10);

                Transform platform = run.Find("MovingPlatform/platform").transform;
                // Set 1.3 units above the platform, the player must become attached to it and be
                // carried more than half a unit in one second.
                Place(run, platform.position.x, platform.position.y + 1.3f);
                float before = run.Player.transform.position.x;
                run.Wait(1);
                Assert.NotNull(player.activePlatform);
                Assert.True(System.Math.Abs(run.Player.transform.position.x - before) > 0.5f);

                SpriteRenderer piece = run.Get<SpriteRenderer>("WallSecret/obstacles/wallPiece1");
                // Near x 76 the wall pieces fade below half alpha and secretTest is gone. At x 85
                // the pieces are back above half.
                Place(run, 76);
                run.Wait(0.5f);
                Assert.True(piece.color.a < 0.5f);
                Assert.Null(run.Find("WallSecret/secretTest"));
                Place(run, 85);
                run.Wait(0.5f);
                Assert.True(piece.color.a > 0.5f);
            }
        }
    }
}
