/*
 * Opens the settings panel through GameRun and checks how the sound toggles, info links, progress
 * deletion, achievements and cloud save act on the screen, the console and the save file. Several
 * tests pass one folder from GameRun.NewDataFolder to successive runs, so each later run starts
 * from what the earlier one saved, and they delete that folder at the end. Printed captures what a
 * tap writes to the console, which is how opened links and achievement or leaderboard output are
 * observed. The signedOut flag starts a run without sign-in, which is used to reach the "Not
 * Logged" paths.
 */
using System;
using System.IO;
using System.Linq;
using CalveLin;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Shared setup that builds a menu run, then taps tapSTART and openSettings in that order.
        /// The caller owns the returned run and disposes it.
        /// </summary>
        static GameRun AtSettings(string data = null, bool signedOut = false)
        {
            GameRun run = GameRun.AtMenu(data, signedOut);
            run.Tap("tapSTART");
            run.Tap("openSettings");
            return run;
        }

        /// <summary>
        /// Swaps Console.Out for a StringWriter while act runs and restores the previous writer in
        /// finally, so a tap that throws still leaves the console as it was. Returns everything
        /// written during the call.
        /// </summary>
        static string Printed(Action act)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { act(); } finally { Console.SetOut(console); }
            return output.ToString();
        }

        [Fact]
        public void MusicAndSoundAreSavedAndReadBack()
        {
            // Three runs share this folder. The first turns music and sound off, the second checks
            // that both come back off and turns music on again, and the third opens level 2.
            // There, every active AudioSource without a MusicScript must be muted, because the
            // sound setting was saved off.
            string data = GameRun.NewDataFolder();
            using (GameRun run = AtSettings(data))
            {
                run.Tap("onMusicEnabed");
                run.Tap("onSoundsEnabed");
                Assert.Equal("Music OFF", run.Text("onMusicEnabed/onMusicEnabedLabel"));
                Assert.Equal("Sound FX OFF", run.Text("onSoundsEnabed/onSoundsEnabedLabel"));
                Assert.Equal("InactiveMusic", run.Get<UnityEngine.UI.Image>("BackgroundMusic").sprite.name);
                Assert.True(run.Get<AudioSource>("MusicTheme").mute);
                // The canvas audio source is checked only after closeSettings. At that point the
                // saved data already holds both flags as false.
                run.Tap("closeSettings");
                Assert.True(run.Get<AudioSource>("MainManagerCanvas").mute);
                Assert.False(run.SavedData.MUSIC);
                Assert.False(run.SavedData.SOUNDFX);
            }
            using (GameRun run = AtSettings(data))
            {
                Assert.Equal("Music OFF", run.Text("onMusicEnabed/onMusicEnabedLabel"));
                Assert.Equal("Sound FX OFF", run.Text("onSoundsEnabed/onSoundsEnabedLabel"));
                Assert.False(SettingsController.Instance.isMusicEnabled());
                Assert.False(run.Get<UnityEngine.UI.Toggle>("onSoundsEnabed").isOn);
                Assert.True(run.Get<AudioSource>("MusicTheme").mute);
                run.Tap("onMusicEnabed");
                Assert.Equal("Music ON", run.Text("onMusicEnabed/onMusicEnabedLabel"));
                Assert.False(run.Get<AudioSource>("MusicTheme").mute);
            }
            using (GameRun run = GameRun.AtLevel(2, data))
                Assert.All(Engine.AllActive().SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.GetComponent<MusicScript>() == null), a => Assert.True(a.mute, a.name));
            Directory.Delete(data, true);
        }

        [Fact]
        public void InfoOpensItsLinks()
        {
            using (GameRun run = AtSettings())
            {
                run.Tap("openInfo");
                // The link is checked through the "open URL:" line that the tap prints, which
                // Printed captures.
                Assert.Contains("open URL: https://plus.google.com/u/0/+SampleDeveloper", Printed(() => run.Tap("WELVERA")));
                run.Tap("closeInfo");
                Assert.Null(run.Find("PanelINFO"));
                Assert.Contains("open URL: http://facebook.com/samplestudio", Printed(() => run.Tap("goToFacebookPage")));
            }
        }

        [Fact]
        public void DeletingProgressStartsTheGameAfresh()
        {
            using (GameRun run = AtSettings())
            {
                // The progress is first written with LoadOnClick.saveAllData so a save file
                // exists. dismissPopUp keeps the file and only okDeleteNow removes it. Nine
                // seconds later the game is back in scene 0, with a new save that holds zero
                // score, level and prisoners and a reset in-memory score.
                DataGameNinjaKnight.Instance.Score = 5000;
                DataGameNinjaKnight.Instance.Level = 5;
                DataGameNinjaKnight.Instance.PRISONERS = 2;
                run.Get<LoadOnClick>("LoadOnClick").saveAllData();
                run.Tap("onDeleteFile");
                run.Tap("dismissPopUp");
                Assert.True(File.Exists(run.SavePath));
                run.Tap("onDeleteFile");
                run.Tap("okDeleteNow");
                Assert.False(File.Exists(run.SavePath));
                run.Wait(9);
                Assert.Equal(0, run.Scene);
                Assert.NotNull(run.Find("ControllMain"));
                Assert.Equal(0f, run.SavedData.Score);
                Assert.Equal(0, run.SavedData.Level);
                Assert.Equal(0, run.SavedData.PRISONERS);
                Assert.Equal(0f, DataGameNinjaKnight.Instance.Score);
            }
        }

        [Fact]
        public void AchievementsNeedTheSignIn()
        {
            using (GameRun run = AtSettings(signedOut: true))
            {
                run.Tap("onShowAchievement");
                Assert.Equal("Not Logged", run.Text("descriptionText"));
                run.Tap("onShowLeaderboard");
                Assert.Equal("Not Logged", run.Text("descriptionText"));
            }
            // A new data folder is used so the achievement starts from nothing. Opening and
            // closing the market once makes COINS_COLLECTOR print with progress 1, and the
            // leaderboard prints Player 0. A later run on the same folder still prints the
            // achievement, so its progress outlasts the run. When signed in, no descriptionText
            // appears.
            string data = GameRun.NewDataFolder();
            using (GameRun run = GameRun.AtMenu(data))
            {
                run.Tap("tapSTART");
                run.Tap("OpenMARKET");
                run.Tap("closePanelMarket");
                run.Tap("openSettings");
                string shown = Printed(() => run.Tap("onShowAchievement"));
                Assert.Contains("ACHIEVEMENT_ID_COINS_COLLECTOR 1", shown);
                Assert.Contains("LEADERBOARD_ID_GLOBAL Player 0", Printed(() => run.Tap("onShowLeaderboard")));
                Assert.Null(run.Find("descriptionText"));
            }
            using (GameRun run = AtSettings(data))
                Assert.Contains("ACHIEVEMENT_ID_COINS_COLLECTOR 1", Printed(() => run.Tap("onShowAchievement")));
            Directory.Delete(data, true);
        }

        [Fact]
        public void TheCloudSaveBringsTheSavedScoreBack()
        {
            using (GameRun run = AtSettings())
            {
                // A download before any upload shows neither a loading panel nor a message.
                // Because updateStringData is called after both score changes, the download has to
                // bring back the uploaded 1234 instead of keeping 9. One second after "Data
                // Loaded", memory, the save file and the gold counter (shown as "1,234") all
                // agree, and the settings panel is closed.
                run.Tap("onDownloadDataFromCloud");
                Assert.Null(run.Find("panelLoading"));
                Assert.Null(run.Find("descriptionText"));

                DataGameNinjaKnight.Instance.Score = 1234;
                DataGameNinjaKnight.Instance.updateStringData();
                run.Tap("onUploadDataToCloud");
                Assert.Equal("Game Saved", run.Text("descriptionText"));
                DataGameNinjaKnight.Instance.Score = 9;
                DataGameNinjaKnight.Instance.updateStringData();

                run.Tap("onDownloadDataFromCloud");
                Assert.Equal("Data Loaded", run.Text("descriptionText"));
                run.Wait(1);
                Assert.Equal(1234f, DataGameNinjaKnight.Instance.Score);
                Assert.Equal(1234f, run.SavedData.Score);
                Assert.Equal("1,234", ControllerGOLD.Instance().GoldTEXTSCORE.text);
                Assert.Null(run.Find("PanelSettings"));
            }
            using (GameRun run = AtSettings(signedOut: true))
            {
                // While signed out the buttons are pressed directly. Upload reports "Not Logged"
                // and writes no file into playgames-saves under run.Data. Download shows the
                // AuthenticationError text first, then "Not logged in" 0.02 seconds later.
                run.Get<UnityEngine.UI.Button>("onUploadDataToCloud").Press();
                Assert.Equal("Not Logged", run.Text("descriptionText"));
                Assert.False(File.Exists(Path.Combine(run.Data, "playgames-saves")) && Directory.GetFiles(Path.Combine(run.Data, "playgames-saves")).Length > 0);
                run.Get<UnityEngine.UI.Button>("onDownloadDataFromCloud").Press();
                Assert.Equal("Error selecting save game: AuthenticationError", run.Text("descriptionText"));
                run.Wait(0.02f);
                Assert.Equal("Not logged in", run.Text("descriptionText"));
            }
        }
    }
}
