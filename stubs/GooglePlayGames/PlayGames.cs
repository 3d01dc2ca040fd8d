// Stand-in for the Google Play Games plug-in (a sign-in and cloud service): one local user who is
// signed in unless the host starts signed out; achievements and leaderboard scores are recorded in a
// file under the data folder and the "UIs" print them; saved games are files in a folder under the
// data folder; the real-time match has one peer that sends back, under its own id, each message it
// gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesUserProfile : IUserProfile
    {
        public PlayGamesUserProfile(string displayName, string playerId, string avatarUrl) { userName = displayName; id = playerId; }
        public string userName { get; private set; }
        public string id { get; private set; }
    }

    public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
    {
        internal PlayGamesLocalUser() : base("Player", "player_1", null) { }
        public bool authenticated { get; internal set; }
        public void Authenticate(Action<bool> callback) { Authenticate((ok, msg) => callback(ok)); }
        /// <summary>The answer comes in the next frame, as the service's callback does.</summary>
        public void Authenticate(Action<bool, string> callback)
        {
            bool ok = !PlayGamesPlatform.StartSignedOut || authenticated;
            Engine.Later(() => { authenticated = ok; callback(ok, ok ? "" : "Not signed in"); });
        }
    }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            readonly PlayGamesClientConfiguration c = new PlayGamesClientConfiguration();
            /// <summary>
            /// EnableSavedGames sets nothing in this stub, so Build returns the same configuration
            /// without it; in the plug-in, only a client built with it can use saved games.
            /// </summary>
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return c; }
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        /// <summary>The host's --signed-out: the first sign-in fails.</summary>
        public static bool StartSignedOut;
        public static bool DebugLogEnabled;
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        /// <summary>What the game reported: achievement steps (100 = unlocked) and leaderboard scores, kept in a file under the data folder.</summary>
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly HashSet<string> Unlocked = new HashSet<string>();
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        static string RecordsFile { get { return Path.Combine(Application.persistentDataPath, "playgames-records.json"); } }

        PlayGamesPlatform()
        {
            if (!File.Exists(RecordsFile)) return;
            JsonElement records = JsonDocument.Parse(File.ReadAllText(RecordsFile)).RootElement;
            Achievements = records.GetProperty("Achievements").Deserialize<Dictionary<string, double>>();
            Unlocked = records.GetProperty("Unlocked").Deserialize<HashSet<string>>();
            Scores = records.GetProperty("Scores").Deserialize<Dictionary<string, long>>();
        }
        void Record(Action<bool> callback)
        {
            File.WriteAllText(RecordsFile, JsonSerializer.Serialize(new { Achievements, Unlocked, Scores }));
            callback?.Invoke(true);
        }

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
        /// <summary>
        /// The configuration is ignored here, while the plug-in builds its client from it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config) { }
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }
        public static void Reset() { instance = null; StartSignedOut = false; Social.Active = null; }

        public ILocalUser localUser { get { return user; } }
        public ISavedGameClient SavedGame { get { return new FileSavedGameClient(this); } }
        public IRealTimeMultiplayerClient RealTime { get { return realTime ?? (realTime = new EchoRealTimeClient()); } }
        EchoRealTimeClient realTime;
        public void Authenticate(Action<bool> callback) { user.Authenticate(callback); }
        /// <summary>
        /// After SignOut, every later Authenticate fails in this stub, since StartSignedOut stays
        /// set and the user is not authenticated; the plug-in lets the user sign in again.
        /// </summary>
        public void SignOut() { user.authenticated = false; StartSignedOut = true; }

        public GooglePlayGames.BasicApi.Achievement GetAchievement(string id)
        {
            return new GooglePlayGames.BasicApi.Achievement { IsUnlocked = Unlocked.Contains(id) };
        }
        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            if (!user.authenticated) { callback?.Invoke(false); return; }
            Achievements[id] = Math.Max(progress, Achievements.ContainsKey(id) ? Achievements[id] : 0);
            if (progress >= 100) Unlocked.Add(id);
            Record(callback);
        }
        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            if (!user.authenticated) { callback?.Invoke(false); return; }
            // Steps are added with no total, so an increment never unlocks the achievement here,
            // whereas the service unlocks an incremental achievement once its steps reach the
            // total.
            Achievements[id] = (Achievements.ContainsKey(id) ? Achievements[id] : 0) + steps;
            Record(callback);
        }
        public void SetStepsAtLeast(string id, int steps, Action<bool> callback)
        {
            if (!user.authenticated) { callback?.Invoke(false); return; }
            Achievements[id] = Math.Max(steps, Achievements.ContainsKey(id) ? Achievements[id] : 0);
            Record(callback);
        }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback?.Invoke(false); return; }
            // The last score reported replaces the board's score even when it is lower, unlike the
            // service, which keeps the player's best.
            Scores[board] = score;
            Record(callback);
        }
        public void ShowAchievementsUI()
        {
            Console.WriteLine("achievements:" + (Achievements.Count == 0 ? " none" : ""));
            foreach (KeyValuePair<string, double> a in Achievements)
                Console.WriteLine("  " + a.Key + " " + a.Value + (Unlocked.Contains(a.Key) ? " unlocked" : ""));
        }
        public void ShowLeaderboardUI() { ShowLeaderboardUI(null); }
        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("leaderboard " + board + ":");
            foreach (KeyValuePair<string, long> s in Scores)
                if (board == null || s.Key == board) Console.WriteLine("  " + s.Key + " " + user.userName + " " + s.Value);
        }

        /// <summary>Saved games as files NAME.save (data) and NAME.meta (played seconds) in a folder under the data folder.</summary>
        class FileSavedGameClient : ISavedGameClient
        {
            readonly PlayGamesPlatform p;
            public FileSavedGameClient(PlayGamesPlatform p) { this.p = p; }
            static string Folder { get { string d = Path.Combine(Application.persistentDataPath, "playgames-saves"); Directory.CreateDirectory(d); return d; } }
            static Metadata Meta(string name)
            {
                string m = Path.Combine(Folder, name + ".meta");
                double secs = File.Exists(m) ? double.Parse(File.ReadAllText(m), System.Globalization.CultureInfo.InvariantCulture) : 0;
                return new Metadata { Filename = name, TotalTimePlayed = TimeSpan.FromSeconds(secs) };
            }
            /// <summary>
            /// No picker is shown: the most recently written save is chosen, and an empty folder
            /// answers as if the user closed the UI.
            /// </summary>
            public void ShowSelectSavedGameUI(string title, uint maxDisplayed, bool allowCreate, bool allowDelete, Action<SelectUIStatus, ISavedGameMetadata> callback)
            {
                if (!p.user.authenticated) { callback(SelectUIStatus.AuthenticationError, null); return; }
                FileInfo newest = new DirectoryInfo(Folder).GetFiles("*.save").OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault();
                if (newest == null) { callback(SelectUIStatus.UserClosedUI, null); return; }
                callback(SelectUIStatus.SavedGameSelected, Meta(Path.GetFileNameWithoutExtension(newest.Name)));
            }
            /// <summary>
            /// The data source and the conflict strategy are ignored, and the open always succeeds
            /// for a signed-in user.
            /// </summary>
            public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolution, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                if (!p.user.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
                callback(SavedGameRequestStatus.Success, Meta(filename));
            }
            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                if (!p.user.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
                File.WriteAllBytes(Path.Combine(Folder, metadata.Filename + ".save"), data);
                File.WriteAllText(Path.Combine(Folder, metadata.Filename + ".meta"), update.PlayedTime.TotalSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
                callback(SavedGameRequestStatus.Success, Meta(metadata.Filename));
            }
            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback)
            {
                if (!p.user.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
                string f = Path.Combine(Folder, metadata.Filename + ".save");
                callback(SavedGameRequestStatus.Success, File.Exists(f) ? File.ReadAllBytes(f) : null);
            }
        }

        class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
            public TimeSpan TotalTimePlayed { get; set; }
        }

        /// <summary>One peer, which sends back under its own id each message it gets.</summary>
        class EchoRealTimeClient : IRealTimeMultiplayerClient
        {
            RealTimeMultiplayerListener listener;
            readonly Participant self = new Participant("p_1");
            readonly Participant peer = new Participant("p_2");
            readonly Queue<Tuple<bool, byte[]>> inbox = new Queue<Tuple<bool, byte[]>>();
            bool delivering;
            /// <summary>
            /// The opponent counts and the variant are ignored: the room always gets the one
            /// echoing peer, and the listener is called at once rather than later as in the
            /// service.
            /// </summary>
            public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener l)
            {
                listener = l;
                if (!Instance.user.authenticated) { l.OnRoomConnected(false); return; }
                l.OnRoomSetupProgress(20);
                l.OnPeersConnected(new[] { peer.ParticipantId });
                l.OnRoomConnected(true);
            }
            /// <summary>
            /// Empty here: no waiting room is shown.
            /// </summary>
            public void ShowWaitingRoomUI() { }
            public Participant GetSelf() { return self; }
            public void SendMessageToAll(bool reliable, byte[] data)
            {
                if (listener == null) return;
                inbox.Enqueue(Tuple.Create(reliable, data));
                if (delivering) return;
                delivering = true;
                try { while (inbox.Count > 0) { var m = inbox.Dequeue(); listener.OnRealTimeMessageReceived(m.Item1, peer.ParticipantId, m.Item2); } }
                finally { delivering = false; }
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork }
    public enum ConflictResolutionStrategy { UseLongestPlaytime }
    public class Achievement
    {
        public bool IsUnlocked;
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, AuthenticationError = -3 }
    public enum SelectUIStatus { SavedGameSelected = 1, UserClosedUI = 2, AuthenticationError = -3 }
    public interface ISavedGameMetadata
    {
        string Filename { get; }
        TimeSpan TotalTimePlayed { get; }
    }
    public struct SavedGameMetadataUpdate
    {
        internal TimeSpan PlayedTime;
        public class Builder
        {
            SavedGameMetadataUpdate u;
            public Builder WithUpdatedPlayedTime(TimeSpan t) { u.PlayedTime = t; return this; }
            /// <summary>
            /// The description and the cover image are dropped here; only the played time reaches
            /// the .meta file.
            /// </summary>
            public Builder WithUpdatedDescription(string d) { return this; }
            public Builder WithUpdatedPngCoverImage(byte[] png) { return this; }
            public SavedGameMetadataUpdate Build() { return u; }
        }
    }
    public interface ISavedGameClient
    {
        void ShowSelectSavedGameUI(string title, uint maxDisplayed, bool allowCreate, bool allowDelete, Action<SelectUIStatus, ISavedGameMetadata> callback);
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolution, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback);
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Participant
    {
        public Participant(string id) { ParticipantId = id; }
        public string ParticipantId { get; private set; }
    }
    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnParticipantLeft(Participant participant);
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }
    public interface IRealTimeMultiplayerClient
    {
        void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);
        void ShowWaitingRoomUI();
        Participant GetSelf();
        void SendMessageToAll(bool reliable, byte[] data);
    }
}
