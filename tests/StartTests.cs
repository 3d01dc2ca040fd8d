/*
 * Starts the game on an empty data folder, checks the save it writes, then edits that file on disk
 * and starts again to see the edit read back. The second test writes WORLDS in the older layout
 * built by WorldLevelsController.getFirstDataLevels. It expects the next start to turn those keys
 * into per-world flags and drop them from the file.
 */
using System.IO;
using CalveLin;
using SimpleJSON;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartWritesTheSaveAndTheNextStartReadsItBack()
        {
            string data = GameRun.NewDataFolder();
            using (GameRun run = GameRun.AtMenu(data))
            {
                Assert.Null(run.Find("CanvasControllerMain"));
                Assert.NotNull(run.Find("ControllMain"));
                DataGameNinjaKnight saved = run.SavedData;
                // A first start writes 30 worlds and 6 owned items, where ITEMS[0] is the worn
                // helm and ITEMS[4] the worn weapon.
                Assert.Equal(30, saved.WORLDS.Count);
                Assert.Equal(6, saved.ITEMS.Count);
                Assert.All(saved.ITEMS, i => Assert.True(i.STATE));
                Assert.Equal(saved.ITEMS[0].Name, PlayerPerson.Instance.getHelm().Name);
                Assert.Equal(saved.ITEMS[4].Name, PlayerPerson.Instance.getWeapon().Name);
                // The plain string replace expects the file to hold "Score":0 with no spacing, and
                // sets the score to 4321 for the next run to load.
                string text = File.ReadAllText(run.SavePath).Replace("\"Score\":0", "\"Score\":4321");
                File.WriteAllText(run.SavePath, text);
            }
            using (GameRun again = GameRun.AtMenu(data))
            {
                Assert.Equal(4321f, DataGameNinjaKnight.Instance.Score);
                Assert.Equal(4321f, again.SavedData.Score);
                Assert.NotNull(again.Find("ControllMain"));
                Directory.Delete(data, true);
            }
        }

        [Fact]
        public void ASaveInTheOldLayoutIsConverted()
        {
            string data = GameRun.NewDataFolder();
            // The empty using block only starts and disposes a run, which leaves the save file
            // behind.
            using (GameRun run = GameRun.AtMenu(data)) { }
            string path = Path.Combine(data, GameRun.SaveName);
            JSONNode old = JSONNode.Parse(File.ReadAllText(path));
            JSONArray worlds = WorldLevelsController.getFirstDataLevels();
            // In the old layout, key "2" on world 0 becomes prison2 and "Boss1" on entry 9 becomes
            // Boss. After conversion prison1 stays false and no "1": key remains in the file.
            worlds[0]["2"] = "true";
            worlds[9]["Boss1"] = "true";
            old["WORLDS"] = worlds;
            File.WriteAllText(path, old.ToString());
            using (GameRun run = GameRun.AtMenu(data))
            {
                DataGameNinjaKnight saved = run.SavedData;
                Assert.Equal(30, saved.WORLDS.Count);
                Assert.True(saved.WORLDS[0].prison2);
                Assert.False(saved.WORLDS[0].prison1);
                Assert.True(saved.WORLDS[9].Boss);
                Assert.Equal("false", WorldLevelsController.updateDataLevelsFromOldSession()[29]["Boss3"].Value);
                Assert.DoesNotContain("\"1\":", File.ReadAllText(path));
                Assert.NotNull(run.Find("ControllMain"));
                Directory.Delete(data, true);
            }
        }
    }
}
