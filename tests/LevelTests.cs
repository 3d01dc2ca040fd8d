/*
 * Checks the player's own behaviour in levels: gear from the save shaping speed and health, the
 * double jump, the three-hit combo, star throwing, pause, damage and death, and restarting or
 * quitting a level. Each check starts a fresh run with GameRun.AtLevel. The gear check first edits
 * the save in a menu-only run on a shared folder, so the level run loads that edit.
 */
using CalveLin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
        [Fact]
        public void ThePlayerEntersWearingItsGear()
        {
            string data = GameRun.NewDataFolder();
            using (GameRun menu = GameRun.AtMenu(data))
            {
                // Takes the last market item of type 2 with mass between 1.5 and 2.6 and positive
                // HP, puts it in slot 1, and calls updateStringData so the level run below loads
                // it.
                ItemSet heavy = DataGameNinjaKnight.Instance.MARKET.FindLast(i => i.Type == 2 && i.Mass > 1.5f && i.Mass < 2.6f && i.HP > 0);
                DataGameNinjaKnight.Instance.ITEMS[1] = heavy;
                DataGameNinjaKnight.Instance.updateStringData();
            }
            using (GameRun run = GameRun.AtLevel(3, data))
            {
                ControllerPlayer2D player = run.Player.GetComponent<ControllerPlayer2D>();
                PlayerPerson gear = PlayerPerson.Instance;
                // Armour mass above 1 shows the heavier item is the one worn.
                Assert.True(gear.getArmour().Mass > 1);
                ItemSet[] worn = { gear.getHelm(), gear.getArmour(), gear.getHands(), gear.getShoes() };
                float mass = 0, hp = 0, defense = 0;
                // Derives the expected stats from the four worn pieces: speed is 8 minus a quarter
                // of total mass, health is 100 plus total HP, and defense is half the total
                // Defense. For example, masses of 0, 2, 0 and 0 give a maxSpeed of 7.5.
                foreach (ItemSet i in worn) { mass += i.Mass / 4f; hp += i.HP; defense += i.Defense / 2f; }
                Assert.Equal(8 - mass, player.maxSpeed, 3);
                PlayerHealth health = run.Player.GetComponent<PlayerHealth>();
                Assert.Equal(100 + hp, health.MaxHealth, 3);
                Assert.Equal(defense, health.totalArmoursDefense, 3);
                // The shoulder piece must be hidden, the health bar full, and three stars and a
                // score of 0 shown. The camera must follow the player's TargetForCAMERA child.
                Assert.False(run.Player.transform.Find("ShoulderArmour").gameObject.activeSelf);
                Assert.Equal(health.MaxHealth, health.healthBarSlider.value, 3);
                Assert.Equal(3, player.AMMO_STARS);
                Assert.NotNull(run.Find("TCKCANVAS/Star3"));
                Assert.Equal("0", run.Text("HUD/Score"));
                Assert.Same(run.Player.transform.Find("TargetForCAMERA"), Camera.main.GetComponent<SmoothCamera2D>().player);
                run.Do("pad 1");
                run.Wait(1);
                // One second right must move the player past x 3 and the camera past x 1. A brief
                // pad -1 must flip the x scale negative.
                Assert.True(run.Player.transform.position.x > 3);
                Assert.True(Camera.main.transform.position.x > 1);
                run.Do("pad -1");
                run.Wait(0.1f);
                Assert.True(run.Player.transform.localScale.x < 0);
            }
            System.IO.Directory.Delete(data, true);
        }

        [Fact]
        public void JumpTwiceAndStrikeTheCombo()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                ControllerPlayer2D player = run.Player.GetComponent<ControllerPlayer2D>();
                Animator anim = run.Player.GetComponent<Animator>();
                run.Do("press Jump");
                // The first jump gives upward speed above 5. The second, 0.2 s later, uses
                // canDoubleJump yet still lifts the player, and 2 s later JumpCount is back to 0.
                Assert.True(player.rigidBody.velocity.y > 5);
                run.Wait(0.2f);
                run.Do("press Jump");
                float afterSecond = run.Player.transform.position.y;
                Assert.False(player.canDoubleJump);
                run.Wait(0.1f);
                Assert.True(run.Player.transform.position.y > afterSecond);
                run.Wait(2);
                Assert.Equal(0, player.JumpCount);

                run.Do("press Slash");
                // Slashes 0.3 s apart step through PlayerAttack1, 2 and 3. After a 1 s pause the
                // combo starts again at PlayerAttack1.
                Assert.Equal("PlayerAttack1", anim.currentState);
                run.Wait(0.3f);
                run.Do("press Slash");
                Assert.Equal("PlayerAttack2", anim.currentState);
                run.Wait(0.3f);
                run.Do("press Slash");
                Assert.Equal("PlayerAttack3", anim.currentState);
                run.Wait(1);
                run.Do("press Slash");
                Assert.Equal("PlayerAttack1", anim.currentState);

                run.Do("press Shoot");
                // Each shot costs one star and hides its icon. Once all three are spent, another
                // Shoot fires NothingToDo.
                Assert.Equal(2, player.AMMO_STARS);
                Assert.Null(run.Find("TCKCANVAS/Star3"));
                Assert.NotNull(run.Find("StarBullet(Clone)"));
                run.Do("press Shoot");
                run.Do("press Shoot");
                run.Wait(0.5f);
                run.Do("press Shoot");
                Assert.Contains("NothingToDo", anim.triggers);
            }
        }

        [Fact]
        public void PauseFreezesTheLevelUntilResumed()
        {
            using (GameRun run = GameRun.AtLevel(13))
            {
                run.Do("key Escape");
                run.Wait(0.3f);
                // Level 13's pause panel reads Cemetery - Level 3. Pause stops time and hides
                // TCKCANVAS, Resume restores both, and PauseOption pauses again.
                Assert.Equal("Cemetery - Level 3", run.Text("PanelMenuOption/textLEVEL"));
                Assert.Equal(0f, Time.timeScale);
                Assert.Null(run.Find("TCKCANVAS"));
                run.Tap("ResumeOption");
                run.Wait(0.3f);
                Assert.Equal(1f, Time.timeScale);
                Assert.Null(run.Find("PanelMenuOption"));
                Assert.NotNull(run.Find("TCKCANVAS"));
                run.Tap("PauseOption");
                run.Wait(0.3f);
                Assert.Equal(0f, Time.timeScale);
            }
        }

        [Fact]
        public void HitsLowerHealthUntilThePlayerDies()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                PlayerHealth health = run.Player.GetComponent<PlayerHealth>();
                float before = health.ActualHealth;
                health.Hurt(30, 900, true, 1);
                // A 30 hit takes 30 less armour defense, pushes the player right faster than 10
                // and leaves it invulnerable. The identical second hit therefore changes nothing,
                // and invul clears within a second.
                Assert.Equal(before - (30 - health.totalArmoursDefense), health.ActualHealth, 3);
                Assert.Equal(health.ActualHealth, health.healthBarSlider.value, 3);
                Assert.True(run.Player.GetComponent<Rigidbody2D>().velocity.x > 10);
                Assert.True(health.invul);
                health.Hurt(30, 900, true, 1);
                Assert.Equal(before - (30 - health.totalArmoursDefense), health.ActualHealth, 3);
                run.Wait(1);
                Assert.False(health.invul);
                // A 1000 hit kills: the player is destroyed, the tomb and PanelDIE appear, and
                // LoadMainMenu returns to scene 0.
                health.Hurt(1000, 900, false, 1);
                run.Wait(1);
                Assert.True(run.Player == null);
                Assert.NotNull(run.Find("DiePlayerTomb(Clone)"));
                Assert.NotNull(run.Find("PanelDIE"));
                run.Tap("PanelDIE/LoadMainMenu");
                run.Wait(2);
                Assert.Equal(0, run.Scene);
            }
        }

        [Fact]
        public void RestartRollsBackAndQuitSavesToTheMenu()
        {
            using (GameRun run = GameRun.AtLevel(4))
            {
                ExecutorSingleton.Instance.addScore(350);
                // Restart reloads scene 4 with the score back to 0. Quitting after another 350
                // goes to the menu, and the saved score is still 0.
                Assert.Equal("350", run.Text("HUD/Score"));
                run.Do("key Escape");
                run.Wait(0.3f);
                run.Tap("PanelMenuOption/ReLoadScene");
                run.Wait(2);
                Assert.Equal(4, run.Scene);
                Assert.Equal(0f, DataGameNinjaKnight.Instance.Score);
                Assert.Equal("0", run.Text("HUD/Score"));
                Assert.NotNull(run.Player);

                ExecutorSingleton.Instance.addScore(350);
                run.Do("key Escape");
                run.Wait(0.3f);
                run.Tap("PanelMenuOption/Quit");
                run.Wait(3);
                Assert.Equal(0, run.Scene);
                Assert.True(run.Player == null);
                Assert.Equal(0f, run.SavedData.Score);
            }
        }
    }
}
