/*
 * Checks parts outside normal play: the credits scene on its own and reached from level 30, the
 * two-peer real-time match scene, JsonHelper's array parsing, and the scrolling background and
 * props of level 2. Each scene check opens its own GameRun, whose Dispose fails the test if the
 * engine logged errors.
 */
using CalveLin;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ExtrasTests
    {
        [Fact]
        public void TheCreditsPoseThePlayerCarriedFromTheLastLevel()
        {
            using (GameRun run = new GameRun("CREDITS"))
            {
                // Started directly, the credits scene must leave PLAYER2D unset on the singleton
                // and still contain a CreditsController.
                run.Wait(0.5f);
                Assert.Null(ExecutorSingleton.Instance.PLAYER2D);
                Assert.NotNull(run.Find("CreditsController"));
            }
            using (GameRun run = GameRun.AtLevel(30))
            {
                GameObject player = run.Player;
                // The player is posed at x 265 facing left, so the credits scene must be seen
                // moving it to the origin and turning it to face right.
                player.transform.position = new Vector3(265, 0, 0);
                player.transform.localScale = new Vector3(-1, 1, 1);
                // This is the same loading call AtLevel makes. The player object built in level 30
                // must be the one standing in scene 31.
                ExecutorSingleton.Instance.loadingSCRIPT.onProgress(31, false);
                run.Wait(2);
                Assert.Equal(31, run.Scene);
                Assert.Same(player, run.Player);
                Assert.Equal(0f, player.transform.position.x, 1);
                Assert.Equal(0f, player.transform.position.y, 1);
                Assert.Equal(1f, player.transform.localScale.x);
                Assert.Equal("idle3", player.GetComponent<Animator>().currentState);
                PlayerManager manager = player.GetComponent<PlayerManager>();
                // In the credits, the head sprite becomes creditsHEAD, the eyes are hidden, and
                // the touch canvas and loading button are gone.
                Assert.Equal("creditsHEAD", manager.HEAD.sprite.name);
                Assert.False(manager.EYES.activeSelf);
                Assert.Null(run.Find("TCKCANVAS"));
                Assert.Null(run.Find("LoadOnClick"));
            }
        }

        [Fact]
        public void TheRealTimeMatchMakesThePeersCopy()
        {
            using (GameRun run = new GameRun("REALTIME_MATCH"))
            {
                run.Wait(0.5f);
                GameObject mine = run.Find("p_1");
                GameObject peer = run.Find("p_2");
                Assert.NotNull(mine);
                Assert.NotNull(peer);
                // The test treats p_1 as its own player and p_2 as the peer. The first grandchild
                // of each must be active only on p_1.
                Assert.True(mine.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
                Assert.False(peer.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
            }
        }

        [Fact]
        public void JsonHelperReadsATopLevelArray()
        {
            // The second object carries STATE while the first leaves it out. The parsed array must
            // keep both in order with their own fields.
            ItemSet[] items = JsonHelper.getJsonArray<ItemSet>("[{\"Name\":\"A001_ninja_character_7\",\"Type\":1,\"Price\":0},{\"Name\":\"Z001_0\",\"Type\":8,\"STATE\":true}]");
            Assert.Equal(2, items.Length);
            Assert.Equal("A001_ninja_character_7", items[0].Name);
            Assert.Equal(8, items[1].Type);
            Assert.True(items[1].STATE);
        }

        [Fact]
        public void TheBackgroundFollowsTheCamera()
        {
            using (GameRun run = GameRun.AtLevel(2))
            {
                MeshRenderer far = run.Get<MeshRenderer>("Background/far");
                Assert.Equal(0f, far.material.mainTextureOffset.x);
                // One second of walking right must scroll far's texture offset and near's by more
                // than twice as much.
                run.Do("pad 1");
                run.Wait(1);
                Assert.True(far.material.mainTextureOffset.x > 0);
                Assert.True(run.Get<MeshRenderer>("Background/near").material.mainTextureOffset.x > 2 * far.material.mainTextureOffset.x);
                // The same run checks the FPS text is green, the sky has scrolled, and
                // RotateObject has turned.
                Assert.Equal(Color.green, run.Get<UnityEngine.UI.Text>("HUD/FPSMonitor").color);
                Assert.True(run.Get<MeshRenderer>("Sky").material.mainTextureOffset.x != 0);
                Assert.NotEqual(0f, run.Find("RotateObject").transform.rotation.eulerAngles.z);
                Assert.Equal(0, run.Find("RandomObject").transform.childCount);
                // RandomObject must be left with no children, and the ^ demands exactly one of a
                // barrel or a crate. GameRun seeds Random with 7, so the choice repeats across
                // runs.
                Assert.True(run.Find("barrel(Clone)") != null ^ run.Find("crate(Clone)") != null);
            }
        }
    }
}
