/*
 * Plays the two-player duel against a remote peer. It covers spawning and the match clock, the
 * local sword killing the peer and the respawn that follows, the peer's copy firing and swinging,
 * and the match ending by time or by the peer leaving. Mine and Peer tell the two players apart by
 * PhotonView ownership, and KillThePeer repeats slashes until a kill counts.
 */
using System.Linq;
using CalveLin;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DuelTests
    {
        /// <summary>
        /// Reaches the duel from the main menu with two taps and a 5 s wait, and fails unless the
        /// MULTIPLAYER_SELECT scene is active.
        /// </summary>
        static GameRun AtDuel()
        {
            GameRun run = GameRun.AtMenu();
            run.Tap("tapSTART");
            run.Tap("loadDUELROOM");
            run.Wait(5);
            Assert.Equal("MULTIPLAYER_SELECT", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            return run;
        }

        /// <summary>
        /// Both helpers pick from the scores list of the scene's OnJoinedInstantiate, split by
        /// whether the player's PhotonView is mine; First throws when no player matches.
        /// </summary>
        static Controller2DMultiplayer Mine() { return Object.FindObjectOfType<OnJoinedInstantiate>().scores.Select(s => s.player).First(p => p.m_PhotonView.isMine); }
        static Controller2DMultiplayer Peer() { return Object.FindObjectOfType<OnJoinedInstantiate>().scores.Select(s => s.player).First(p => !p.m_PhotonView.isMine); }

        static void KillThePeer(GameRun run)
        {
            Controller2DMultiplayer peer = Peer();
            // Swings up to 60 times, 0.3 s apart (18 s at most), until the local kill count leaves
            // zero. Before each swing it places the local player 1.2 units left of the peer and
            // resets its scale to one.
            for (int i = 0; i < 60 && Mine().GetComponent<ScoreMultiplayerController>().scoreKills == 0; i++)
            {
                Mine().transform.position = peer.transform.position + new Vector3(-1.2f, 0, 0);
                Mine().transform.localScale = Vector3.one;
                run.Do("press Slash");
                run.Wait(0.3f);
            }
        }

        [Fact]
        public void BothPlayersSpawnAndTheClockRuns()
        {
            using (GameRun run = AtDuel())
            {
                Assert.Equal(2, GameObject.FindGameObjectsWithTag("Player").Length);
                // The local player spawns near x -8 and the peer near 8, compared to one decimal
                // place.
                Assert.Equal(-8f, Mine().transform.position.x, 1);
                Assert.Equal(8f, Peer().transform.position.x, 1);
                Assert.Equal("Peer", run.Text("oppositeNameShow"));
                // The clock shows 1:55 at first and 1:45 ten seconds later.
                Assert.Equal("1:55", run.Text("TIMER_MATCH"));
                run.Wait(10);
                Assert.Equal("1:45", run.Text("TIMER_MATCH"));
                Assert.Equal(Mine().GetComponent<PlayerManager>().SWORD_PARAMETERS.damage, Peer().GetComponent<PlayerManager>().SWORD_PARAMETERS.damage);
                run.Do("pad 1");
                run.Wait(0.5f);
                Assert.True(Mine().transform.position.x > -7);
                run.Do("pad 0");

                // Opening the pause panel does not stop the clock: after 5 s the text has changed.
                string clock = run.Text("TIMER_MATCH");
                run.Tap("PauseOption");
                run.Wait(5);
                Assert.NotNull(run.Find("PanelMenuOption"));
                Assert.NotEqual(clock, run.Text("TIMER_MATCH"));
                run.Tap("PanelMenuOption/Quit");
                run.Wait(3);
                Assert.Equal(0, run.Scene);
            }
        }

        [Fact]
        public void KillingThePeerCountsForTheLocalPlayer()
        {
            using (GameRun run = AtDuel())
            {
                PlayerHealthMultiplayer health = Peer().GetComponent<PlayerHealthMultiplayer>();
                Mine().transform.position = Peer().transform.position + new Vector3(-1.2f, 0, 0);
                run.Do("press Slash");
                run.Wait(0.1f);
                Assert.True(health.ActualHealth < health.MaxHealth);
                KillThePeer(run);
                Assert.Equal("1", run.Text("TextKILLS"));
                Assert.Equal("1", run.Text("respawnKill"));
                Assert.False(Peer().transform.GetChild(0).gameObject.activeSelf);
                run.Wait(5);
                Assert.True(Peer().transform.GetChild(0).gameObject.activeSelf);
                Assert.Equal(health.MaxHealth, health.ActualHealth);
                Assert.True(health.healthBarSlider.gameObject.activeInHierarchy);
                Assert.Equal(health.MaxHealth, health.healthBarSlider.value);

                // Tapping onLoadingMAIN here gives an empty reply and logs exactly one error, a
                // NullReferenceException. The list is emptied, and the menu scene still loads 3 s
                // later.
                Assert.Equal("", Program.Tap("onLoadingMAIN"));
                Assert.Contains("NullReferenceException", Assert.Single(Engine.Errors));
                Engine.Errors.Clear();
                run.Wait(3);
                Assert.Equal(0, run.Scene);
            }
        }

        [Fact]
        public void ThePeersCopyShootsAfterARefillAndLeavesItsSwordHitsToItsOwnClient()
        {
            using (GameRun run = AtDuel())
            {
                Controller2DMultiplayer peer = Peer();
                // Three shots, a refill through updateStar, then a fourth shot: each must set the
                // Fire trigger, four in all.
                for (int i = 0; i < 3; i++) peer.m_PhotonView.RPC("onShootBullet", PhotonTargets.All);
                peer.updateStar();
                peer.m_PhotonView.RPC("onShootBullet", PhotonTargets.All);
                Assert.Equal(4, peer.GetComponent<Animator>().triggers.FindAll(t => t == "Fire").Count);

                PlayerHealthMultiplayer health = Mine().GetComponent<PlayerHealthMultiplayer>();
                Mine().transform.position = peer.transform.position + new Vector3(-1.2f, 0, 0);
                // With the peer turned toward the local player 1.2 units away, its swing must
                // leave the local health full.
                peer.transform.localScale = new Vector3(-1, 1, 1);
                run.Wait(0.1f);
                peer.onAttackPRESS();
                run.Wait(0.3f);
                Assert.Equal(health.MaxHealth, health.ActualHealth);
            }
        }

        [Fact]
        public void AWonMatchPaysItsCoins()
        {
            using (GameRun run = AtDuel())
            {
                float before = DataGameNinjaKnight.Instance.Score;
                KillThePeer(run);
                // The 125 s wait outlasts the 1:55 clock, which is 115 s.
                run.Wait(125);
                // The peer's clock ends too and sends the same call.
                Object.FindObjectOfType<OnJoinedInstantiate>().m_PhotonView.RPC("OnFinishMATCH", PhotonTargets.All);
                Assert.Equal("VICTORY", run.Text("END_TITLE_TEXT"));
                Assert.Equal(1f, run.Get<CanvasGroup>("PanelEND").alpha);
                // Victory pays 275 coins, shown on the panel and added to the saved Score.
                Assert.Equal("+ 275!", run.Text("BONUS_COINS_1"));
                Assert.Equal(before + 275, run.SavedData.Score);
                run.Tap("onLoadingMAIN");
                run.Wait(3);
                Assert.Equal(0, run.Scene);
            }
        }

        [Fact]
        public void ThePeerLeavingEndsTheMatchWithNoBonus()
        {
            using (GameRun run = AtDuel())
            {
                float before = DataGameNinjaKnight.Instance.Score;
                // One second after the peer leaves, the end panel reports it and the saved Score
                // is unchanged.
                PhotonNetwork.PeerLeaves();
                run.Wait(1);
                Assert.Equal("Peer left the game!", run.Text("Text_Player_Left"));
                Assert.Equal("MATCH ENDED", run.Text("END_TITLE_TEXT"));
                Assert.Equal(before, run.SavedData.Score);
            }
        }
    }
}
