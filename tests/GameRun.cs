// One fresh run of the game for a test: every static the game and the stand-ins keep is reset,
// the data folder is the test's own, and the host starts the scene as a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public sealed class GameRun : IDisposable
    {
        public const string SaveName = "CHhTR1p4V0jhQUIDEQgBPQ88UNNJKNTqgPSxBLu0A2Q87NjKtnD1L82L3.png";
        public readonly string Data;
        readonly bool ownData;

        public GameRun(string scene = "0", string data = null, bool signedOut = false)
        {
            ResetStatics();
            ownData = data == null;
            Data = data ?? NewDataFolder();
            UnityEngine.Random.InitState(7);
            GooglePlayGames.PlayGamesPlatform.StartSignedOut = signedOut;
            Program.Start(Data, scene);
        }

        static Dictionary<FieldInfo, object> firstValues;

        /// <summary>Static fields back to their first values, as a new run of the engine has them.</summary>
        static void ResetStatics()
        {
            if (firstValues == null)
            {
                firstValues = new Dictionary<FieldInfo, object>();
                foreach (Type t in typeof(Engine).Assembly.GetTypes())
                    if (!t.ContainsGenericParameters)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = f.GetValue(null);
            }
            foreach (KeyValuePair<FieldInfo, object> f in firstValues) f.Key.SetValue(null, f.Value);
            Engine.Reset();
        }

        /// <summary>A data folder of the test's own, for runs that share it; the test deletes it.</summary>
        public static string NewDataFolder() { return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")); }

        public void Wait(float seconds) { Engine.Run(seconds); }
        public string Do(string command) { return Program.Command(command); }
        public void Tap(string target) { Assert.Equal("", Program.Tap(target)); }
        public GameObject Find(string target) { return Program.FindActive(target); }
        public T Get<T>(string target) { GameObject go = Find(target); Assert.NotNull(go); return go.GetComponent<T>(); }
        public string Text(string target) { return Get<UnityEngine.UI.Text>(target).text; }
        public int Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
        public string SavePath { get { return Path.Combine(Data, SaveName); } }
        public DataGameNinjaKnight SavedData { get { return JsonUtility.FromJson<DataGameNinjaKnight>(File.ReadAllText(SavePath)); } }

        /// <summary>Starts the game and waits until the menu is open.</summary>
        public static GameRun AtMenu(string data = null, bool signedOut = false)
        {
            GameRun run = new GameRun("0", data, signedOut);
            run.Wait(8);
            return run;
        }

        /// <summary>Starts the game and goes into a level through the loading screen, as the world map does.</summary>
        public static GameRun AtLevel(int level, string data = null)
        {
            GameRun run = AtMenu(data);
            CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.onProgress(level, false);
            run.Wait(2);
            Assert.Equal(level, run.Scene);
            return run;
        }

        public GameObject Player { get { return CalveLin.ExecutorSingleton.Instance.TARGET; } }

        public void Dispose()
        {
            Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
            if (ownData && Directory.Exists(Data)) Directory.Delete(Data, true);
        }
    }
}
