/*
 * Drives the main menu through GameRun, tapping named objects and reading back sprites, texts,
 * scene indexes and the saved data to check world unlocking, level lists, scene loading, coin
 * purchases and the quit prompt. Each test disposes its GameRun at the end of a using block.
 * Progress is set on DataGameNinjaKnight.Instance before tapping tapSTART, and the menu opened
 * afterwards shows those values. A coin purchase credits gold only when
 * StandInStore.CompletePurchase reports the store result, not when the buy button is tapped.
 */
using CalveLin;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void WorldsUnlockBySavedLevel()
        {
            using (GameRun run = GameRun.AtMenu())
            {
                // A fresh run has no saved progress, so world 2 keeps its locked sprite and hidden
                // label and tapping it opens no panel. Closing the world panel goes back to the
                // front screen, which is why FrontLogo is found again.
                run.Tap("tapSTART");
                Assert.Null(run.Find("FrontLogo"));
                Assert.Equal("World2locked", run.Get<Image>("BlockWorld2").sprite.name);
                Assert.False(run.Get<Text>("TextWorld2").enabled);
                run.Tap("openLevelsWORLD2");
                Assert.Null(run.Find("PanelWorld2"));
                run.Tap("closePanelSelectWorld");
                Assert.NotNull(run.Find("FrontLogo"));

                // Level 10 is enough to open world 2 while world 3 stays locked. Tapping tapSTART
                // again rebuilds the panel from these values, so a score of 5 shows as "5".
                DataGameNinjaKnight.Instance.Level = 10;
                DataGameNinjaKnight.Instance.Score = 5;
                run.Tap("tapSTART");
                Assert.Equal("5", run.Text("GoldTEXTSCORE"));
                Assert.Equal("World2", run.Get<Image>("BlockWorld2").sprite.name);
                Assert.True(run.Get<Text>("TextWorld2").enabled);
                Assert.Equal("World3locked", run.Get<Image>("BlockWorld3").sprite.name);
                run.Tap("openLevelsWORLD2");
                Assert.NotNull(run.Find("PanelWorld2"));
            }
        }

        [Fact]
        public void AWorldListsItsLevelsUpToTheSavedOne()
        {
            using (GameRun run = GameRun.AtMenu())
            {
                // With saved level 3, entries 1 to 3 count as passed and entry 4 is the current
                // one: entry 3 shows unLocked, entry 4 actualUnLocked, and entry 5 locked with its
                // number hidden. Setting prison2 on WORLDS[1] lights only the second prisoner icon
                // on entry 2, and entry 10 uses the BossLocked sprite instead of the plain locked
                // one.
                DataGameNinjaKnight.Instance.Level = 3;
                DataGameNinjaKnight.Instance.WORLDS[1].prison2 = true;
                run.Tap("tapSTART");
                run.Tap("openLevelsWORLD1");
                // Only numbers 1 to 4 are read, because the number on the first locked entry is
                // disabled.
                for (int i = 1; i <= 4; i++) Assert.Equal(i.ToString(), run.Text("loadScene#" + i + "/number"));
                Assert.Equal("unLocked", run.Get<Image>("loadScene#3").sprite.name);
                Assert.Equal("actualUnLocked", run.Get<Image>("loadScene#4").sprite.name);
                Assert.Equal("locked", run.Get<Image>("loadScene#5").sprite.name);
                Assert.False(run.Get<Text>("loadScene#5/number").enabled);
                Assert.True(run.Get<Image>("loadScene#2/prisoner2").enabled);
                Assert.False(run.Get<Image>("loadScene#2/prisoner1").enabled);
                Assert.Equal("BossLocked", run.Get<Image>("loadScene#10").sprite.name);
            }
        }

        [Fact]
        public void ALevelTapLoadsItsSceneAndLevelOneGoesThroughTheIntro()
        {
            using (GameRun run = GameRun.AtMenu())
            {
                DataGameNinjaKnight.Instance.Level = 1;
                run.Tap("tapSTART");
                run.Tap("openLevelsWORLD1");
                run.Tap("loadScene#2");
                // After 0.04 seconds the loading overlay is up with its slider above zero, but the
                // active scene is still 0. After two more seconds scene 2 is active and the
                // overlay is gone.
                run.Wait(0.04f);
                Assert.NotNull(run.Find("loadingUI"));
                Assert.True(run.Get<Slider>("loadingUI/slider").value > 0);
                Assert.Equal(0, run.Scene);
                run.Wait(2);
                Assert.Equal(2, run.Scene);
                Assert.Null(run.Find("loadingUI"));
            }
            // Level 1 is run twice, once skipping the intro with onSkipAndGo and once waiting the
            // full GameHost.Scenes.IntroSeconds. In both cases INTRO_SCENE comes first and scene 1
            // is reached after a further two-second wait.
            foreach (bool skip in new[] { true, false })
                using (GameRun run = GameRun.AtMenu())
                {
                    run.Tap("tapSTART");
                    run.Tap("openLevelsWORLD1");
                    run.Tap("loadScene#1");
                    run.Wait(2);
                    Assert.Equal("INTRO_SCENE", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                    if (skip) run.Tap("onSkipAndGo");
                    else run.Wait(GameHost.Scenes.IntroSeconds);
                    run.Wait(2);
                    Assert.Equal(1, run.Scene);
                }
        }

        [Fact]
        public void AnAdditiveLoadKeepsTheOpenScene()
        {
            using (GameRun run = GameRun.AtMenu())
            {
                // LoadAddOnClick(31) loads additively. After 0.1 seconds the scene index is still
                // 0, ControllMain from the menu remains, and CreditsController is also found.
                new GameObject("LoadAdditive").AddComponent<LoadAdditive>().LoadAddOnClick(31);
                run.Wait(0.1f);
                Assert.Equal(0, run.Scene);
                Assert.NotNull(run.Find("ControllMain"));
                Assert.NotNull(run.Find("CreditsController"));
            }
        }

        [Fact]
        public void ACoinPackIsPaidOnlyWhenTheStoreSaysSo()
        {
            using (GameRun run = GameRun.AtMenu())
            {
                // Tapping buyCoinsPack1 only starts the purchase, so the score stays 0 and no
                // PanelAcquired appears. CompletePurchase with packIds[1] must return true, and
                // then packGold[1] is credited both in memory and in the save file. The same tap
                // shows the pack2 child and not pack1.
                run.Tap("tapSTART");
                run.Tap("openPanelPurchase");
                run.Tap("buyCoinsPack1");
                Assert.Equal(0f, DataGameNinjaKnight.Instance.Score);
                Assert.Null(run.Find("PanelAcquired"));

                Assert.True(StandInStore.CompletePurchase(PurchaseScript.packIds[1]));
                Assert.Equal(PurchaseScript.packGold[1], DataGameNinjaKnight.Instance.Score);
                Assert.Equal(PurchaseScript.packGold[1], run.SavedData.Score);
                Assert.NotNull(run.Find("PanelAcquired/pack2"));
                Assert.Null(run.Find("PanelAcquired/pack1"));
                // The acquired gold is shown with a leading plus and thousands separators.
                Assert.Equal("+300,000", run.Text("textGold"));
                run.Tap("closePanelAcquired");
                run.Tap("closePanelPurchase");
                Assert.Null(run.Find("panelPurchase"));
            }
        }

        [Fact]
        public void MoneyPlusAddsGoldAndOpensTheSecondWorld()
        {
            using (GameRun run = GameRun.AtMenu())
            {
                run.Tap("tapSTART");
                // A single moneyPLUS tap writes level 12 and score 350000 to the save, and the
                // gold counter shows "350,000".
                run.Tap("moneyPLUS");
                Assert.Equal("350,000", run.Text("GoldTEXTSCORE"));
                Assert.Equal(12, run.SavedData.Level);
                Assert.Equal(350000f, run.SavedData.Score);
            }
        }

        [Fact]
        public void TheBackKeyAsksBeforeQuitting()
        {
            using (GameRun run = GameRun.AtMenu())
            {
                // Escape opens PANEL_QUIT and pauses the game with timeScale 0, and closing the
                // panel restores 1. Engine.QuitRequested is checked only after onQUITApplication
                // is tapped on the reopened prompt.
                run.Do("key Escape");
                Assert.NotNull(run.Find("PANEL_QUIT"));
                Assert.Equal(0f, Time.timeScale);
                run.Tap("closePanelQUIT");
                Assert.Null(run.Find("PANEL_QUIT"));
                Assert.Equal(1f, Time.timeScale);
                run.Do("key Escape");
                run.Tap("onQUITApplication");
                Assert.True(Engine.QuitRequested);
            }
        }
    }
}
