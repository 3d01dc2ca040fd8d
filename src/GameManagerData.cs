/*
 * Wraps the Google Play Games platform for a Unity game: it activates the platform and signs the
 * player in when first built, then reports achievements and leaderboard scores and saves or loads
 * a cloud save game. Callers reach the shared instance through getInstance. Saving and loading
 * share the SavedGameSelected and SavedGameOpened callbacks, and the mSaving flag, set by saveFile
 * or LoadFromCloud before the request starts, decides whether an opened game is written or read.
 * The SettingsMono passed to those two calls supplies the loading and message panels that each
 * step updates. Achievement and leaderboard calls catch every exception, so a failure there never
 * reaches the caller.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

public class GameManagerData
{

	/// <summary>
	/// Cloud file name used by saveFile and as the key for the local string that gets uploaded;
	/// after a successful load it is replaced by the loaded game's file name, so later saves go to
	/// that file.
	/// </summary>
	private string mSaveName = "CHhTR1p4V0jhQUIDEQgBPQ88UNNJKNTqgPSxBLu0A2Q87NjKtnD1L82L3.png";
	/// <summary>
	/// Stays null until saveFile or LoadFromCloud supplies it, so every UI update checks for null
	/// and is skipped before then, including a login failure during construction.
	/// </summary>
	private SettingsMono settingsMono;
	private Texture2D mScreenImage = null;
	/// <summary>
	/// True while a save is in flight and false for a load; the shared callbacks read it to pick
	/// the write or read branch, so it must be set before the request starts.
	/// </summary>
	private bool mSaving = false;
	private static GameManagerData sInstance;
	private System.DateTime mLoadedTime;
	private System.TimeSpan mPlayingTime;
	/// <summary>
	/// Receiver handed to the game data when cloud data arrives; only LoadFromCloud sets it.
	/// </summary>
	private DataReaderInterface mDataReaderInterface;

    public GameManagerData()
    {

        // Saved games must be enabled in the configuration, or the SavedGame client used by the
        // save and load paths is not available.
        PlayGamesClientConfiguration config = new
          PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();

        // The configuration has to be installed before Activate, since Activate makes this
        // platform Social.Active, which every later cast to PlayGamesPlatform relies on.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = false;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // initialize our "playtime" counters
        mPlayingTime = new System.TimeSpan(0);
        // Start of this session (and later of the last cloud save); TotalPlayingTime measures from here.
        mLoadedTime = DateTime.Now;
        // Sign-in starts at once but finishes in a callback, so Authenticated may still be false
        // right after construction.
        onLogin();
    }

    /// <summary>
    /// Lazily creates the shared instance on first call; each construction repeats platform setup
    /// and sign-in, so other code should go through here rather than the public constructor.
    /// </summary>
    public static GameManagerData getInstance()
    {
        if (sInstance == null)
        {
            sInstance = new GameManagerData();
        }
        return sInstance;
    }

    /// <summary>
    /// Starts asynchronous authentication; the result only logs, plus a message panel on failure
    /// when a SettingsMono is known, and nothing retries automatically.
    /// </summary>
    public void onLogin()
    {
        Social.localUser.Authenticate((bool success, string message) => {
            if (success)
            {
                Debug.Log("################## I'm logged in");
            }
            else
            {
                Debug.Log("#################### Not Logged");
                if (settingsMono != null)
                {
                    settingsMono.openPanelDescription("Not logged in");
                }
            }
        });
    }

    
    /// <summary>
    /// Unlocks by reporting 100 percent progress, and only when the achievement is not already
    /// unlocked. If Social.Active is not a PlayGamesPlatform the cast gives null, and the resulting
    /// exception is caught here like any other.
    /// </summary>
    public void unlockAchievement30prisonersrescued()
    {

        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_PRISON_KEYS").IsUnlocked)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_PRISON_KEYS", 100.0, (bool success) =>
                {
            });

            }
        }
        catch (Exception) { }

    }

    public void unlockAchievementALLprisonersrescued()
    {

        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_SALVATOR").IsUnlocked)
            { 
                Social.ReportProgress("ACHIEVEMENT_ID_SALVATOR", 100.0, (bool success) =>
                {
            });

            }
        }
        catch (Exception) { }
    }

    public void unlockAchievementBestNinja()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_BEST_NINJA").IsUnlocked)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_BEST_NINJA", 100.0, (bool success) =>
                    {
            });

            }
        }
        catch (Exception) { }

    }

    public void unlockAchievementSpectralKnight()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_SPECTRAL_KNIGHT").IsUnlocked)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_SPECTRAL_KNIGHT", 100.0, (bool success) =>
                    {
            });

            }
        }
        catch (Exception) { }

    }

    public void unlockAchievementMetalKnight()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_METAL_KNIGHT").IsUnlocked)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_METAL_KNIGHT", 100.0, (bool success) =>
                {
            });

            }
        }
        catch (Exception) { }

    }

    public void unlockAchievementWinterPrincess()
    {
        try
        {
            // Goes by the id actually reported, ACHIEVEMENT_ID_SNOW_PRINCESS, whatever the method
            // name says.
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_SNOW_PRINCESS").IsUnlocked)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_SNOW_PRINCESS", 100.0, (bool success) =>
                    {
            });

            }
        }
        catch (Exception) { }

    }

    public void unlockAchievementPrepareToDie()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_PREPARE_TO_DIE").IsUnlocked)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_PREPARE_TO_DIE", 100.0, (bool success) =>
                    {
            });

            }
        }
        catch (Exception) { }

    }

    public void unlockAchievementWelcomeDead()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_WELCOME_DEAD").IsUnlocked)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_WELCOME_DEAD", 100.0, (bool success) =>
                    {
            });
            }
        }
        catch (Exception) { }

    }

    public void unlockAchievementDarkKnight()
    {
        try
        {
            // The id reported is ACHIEVEMENT_ID_SHADOW_MASTER.
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_SHADOW_MASTER").IsUnlocked)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_SHADOW_MASTER", 100.0, (bool success) =>
                    {
                });

            }
        }
        catch (Exception) { }

    }

    /// <summary>
    /// Sets the incremental achievement's steps to at least level. The step count is raised to that
    /// value and not lowered, so the same level can be passed more than once, for example 3 when
    /// the server already holds 5 leaves 5.
    /// </summary>
    public void onIncrementalForest(int level)
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_FOREST_ENEMIES").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).SetStepsAtLeast("ACHIEVEMENT_ID_FOREST_ENEMIES", level, (bool success) =>
                    {
            });
            }

        }
        catch (Exception) { }

    }

    public void onIncrementalCemetery(int level)
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_CEMETERY_ENEMIES").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).SetStepsAtLeast("ACHIEVEMENT_ID_CEMETERY_ENEMIES", level, (bool success) =>
                    {
                });
            }
        }
        catch (Exception) { }
    }

    public void onIncrementalWinter(int level)
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_WINTER_ENEMIES").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).SetStepsAtLeast("ACHIEVEMENT_ID_WINTER_ENEMIES", level, (bool success) =>
                    {
                });
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Adds one step per call, unlike the forest, cemetery and winter methods, which set an
    /// absolute step count.
    /// </summary>
    public void onIncrementalMarket()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_COINS_COLLECTOR").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_COINS_COLLECTOR", 1, (bool success) =>
                    {
                });
            }
        }
        catch (Exception) { }

    }
    public void onIncrementalStarShoot()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_STAR_SHOOTER").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_STAR_SHOOTER", 1, (bool success) =>
                    {
                });
            }
        }
        catch (Exception) { }

    }

    /// <summary>
    /// Each call adds one step to two achievements at once. Each is checked separately, so the
    /// second keeps counting after the first unlocks.
    /// </summary>
    public void onIncrementalEnemies()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_NINJA_SLASHER").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_NINJA_SLASHER", 1, (bool success) =>
                    {
                    Debug.Log("onIncrementalEnemies ++");
                });
            }

            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_NINJA_SLASHER_MASTER").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_NINJA_SLASHER_MASTER", 1, (bool success) =>
                    {
                    Debug.Log("onIncrementalEnemies MASTER ++");
                });
            }
        }
        catch (Exception) { }

    }
    /// <summary>
    /// Same two-tier pattern as onIncrementalEnemies: one step each for the regular and master
    /// achievements.
    /// </summary>
    public void onIncrementalVases()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_VASES_BREAKER").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_VASES_BREAKER", 1, (bool success) =>
                    {
                    Debug.Log("onIncrementalVases ++");
                });
            }

            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_MASTER_BREAKER").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_MASTER_BREAKER", 1, (bool success) =>
                    {
                    Debug.Log("onIncrementalVases MASTER ++");
                });

            }
        }
        catch (Exception) { }

    }

    public void onIncrementalSushiEater()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_SUSHI_EATER_FANATIC").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_SUSHI_EATER_FANATIC", 1, (bool success) =>
                    {
                });
            }
        }
        catch (Exception) { }

    }
    /// <summary>
    /// One purchase adds a step to all three buyer tiers. The controllIncremental methods below
    /// bring a tier up to the saved purchase count when the counts may differ.
    /// </summary>
    public void onIncrementalItems()
    {
        try
        {
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_ITEM_BUYER_BRONZE").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_ITEM_BUYER_BRONZE", 1, (bool success) =>
                    {
                });
            }
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_ITEM_BUYER_SILVER").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_ITEM_BUYER_SILVER", 1, (bool success) =>
                    {
                });
            }
            if (!(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_ITEM_BUYER_GOLD").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).IncrementAchievement("ACHIEVEMENT_ID_ITEM_BUYER_GOLD", 1, (bool success) =>
                    {
                });
            }
        }
        catch (Exception) { }

    }

    /// <summary>
    /// Syncs the bronze tier from the local ITEMS_BOUGHT count. It writes the tier's fixed
    /// threshold, not the count, so 12 purchases set the steps to 10; below 10 nothing is sent.
    /// </summary>
    public void controllIncremental_Bronze()
    {
        try
        {
            if (DataGameNinjaKnight.Instance.ITEMS_BOUGHT >= 10 && !(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_ITEM_BUYER_BRONZE").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).SetStepsAtLeast("ACHIEVEMENT_ID_ITEM_BUYER_BRONZE", 10, (bool success) =>
                    {
                });
            }
        }
        catch (Exception) { }

    }

    /// <summary>
    /// Same as the bronze check with a threshold of 25, for example 30 purchases set the steps to
    /// 25.
    /// </summary>
    public void controllIncremental_Silver()
    {
        try
        {
            if (DataGameNinjaKnight.Instance.ITEMS_BOUGHT >= 25 && !(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_ITEM_BUYER_SILVER").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).SetStepsAtLeast("ACHIEVEMENT_ID_ITEM_BUYER_SILVER", 25, (bool success) =>
                    {
                });
            }
        }
        catch (Exception) { }

    }

    /// <summary>
    /// Same as the bronze check with a threshold of 50.
    /// </summary>
    public void controllIncremental_Gold()
    {
        try
        {
            if (DataGameNinjaKnight.Instance.ITEMS_BOUGHT >= 50 && !(Social.Active as PlayGamesPlatform).GetAchievement("ACHIEVEMENT_ID_ITEM_BUYER_GOLD").IsUnlocked)
            {
                (Social.Active as PlayGamesPlatform).SetStepsAtLeast("ACHIEVEMENT_ID_ITEM_BUYER_GOLD", 50, (bool success) =>
                    {
                });
            }
        }
        catch (Exception) { }

    }

    /// <summary>
    /// Submits the locally stored N_ENEMIES value as the score on the global leaderboard; the
    /// result callback does nothing.
    /// </summary>
    public void onLeaderboardSuccess()
    {
        try
        {
            Social.ReportScore(DataGameNinjaKnight.Instance.N_ENEMIES, "LEADERBOARD_ID_GLOBAL", (bool success) =>
                {
            });
        }
        catch (Exception) { }

    }

    /// <summary>
    /// Submits the given kill count to the multiplayer leaderboard.
    /// </summary>
    public void onLeaderboardSuccessMultiplayer(long KILLS)
    {
        try
        {
            Social.ReportScore(KILLS, "LEADERBOARD_ID_MULTIPLAYER", (bool success) =>
                {
            });
        }
        catch (Exception) { }

    }

    public void showLeaderboard()
    {
        try
        {
            // Opens the global board through PlayGamesPlatform.Instance, while
            // showSpecificLeaderboard opens the same id through the Social.Active cast.
            PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_GLOBAL");
        }
        catch (Exception){ }

    }
    public void showLeaderboardMultiplayer()
    {
        try
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_MULTIPLAYER");
        }
        catch (Exception e) { Debug.Log("excep--- " + e.Message); }

    }

    public void showSpecificLeaderboard()
    {
        try
        {
            (Social.Active as PlayGamesPlatform).ShowLeaderboardUI("LEADERBOARD_ID_GLOBAL");
        }
        catch (Exception) { }

    }

    /// <summary>
    /// When not signed in, it shows a message and restarts sign-in instead of the UI. The player
    /// must ask again once login completes.
    /// </summary>
    public void showAchievementUI()
    {
        if (Authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            if (settingsMono != null)
            {
                settingsMono.openPanelDescription("Not Logged");
            }
            try
            {
                onLogin();
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Has no try block, so a failed cast to PlayGamesPlatform reaches the caller.
    /// </summary>
    public void SignOUT()
    {
        (Social.Active as PlayGamesPlatform).SignOut();
    }

    /// <summary>
    /// The loading panel on SettingsMono is the only progress indicator; both helpers do nothing
    /// until a SettingsMono has been supplied.
    /// </summary>
    public void cancelPopUP()
    {
        if (settingsMono != null)
        {
            settingsMono.panelLoading.SetActive(false);
        }
    }

    public void openPopUP()
    {
        if (settingsMono != null)
        {
            settingsMono.panelLoading.SetActive(true);
        }
    }

	/// <summary>
	/// Entry point for saving. It keeps the SettingsMono for later callbacks and shows the loading
	/// panel, which the callback chain hides again, then saves under the current mSaveName.
	/// </summary>
	public void saveFile(SettingsMono settingsMono)
	{
         this.settingsMono = settingsMono;
         openPopUP();
         SaveToCloud(mSaveName);
	}

    /// <summary>
    /// A null filename lets the player pick or create a slot (up to 4 shown, create and delete
    /// allowed). A name opens that file directly with longest-playtime conflict resolution, and
    /// both routes end in SavedGameOpened.
    /// </summary>
    private void SaveToCloud(string filename)
    {
        if (Authenticated)
        {
            mSaving = true;
            if(filename == null)
            {
                (Social.Active as PlayGamesPlatform).SavedGame.ShowSelectSavedGameUI("Save game progress",
                                             4, true, true, SavedGameSelected);
            }
            else
            {
                (Social.Active as PlayGamesPlatform).SavedGame.OpenWithAutomaticConflictResolution(filename,
                                             DataSource.ReadCacheOrNetwork,
                                             ConflictResolutionStrategy.UseLongestPlaytime,
                                             SavedGameOpened);
            }
        }
        else
        {
            // When not signed in, the save is dropped rather than queued; the loading panel is
            // hidden, a message shown and sign-in restarted, so saveFile must be called again
            // afterwards.
            cancelPopUP();
            if (settingsMono != null)
            {
                settingsMono.openPanelDescription("Not Logged");
            }
            try
            {
                onLogin();
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Entry point for loading. mSaving is cleared before the picker opens so SavedGameOpened takes
    /// the read branch, and the picker allows neither creating nor deleting slots. The picker is
    /// requested before the sign-in check, and sign-in restarts only when not authenticated.
    /// </summary>
    public void LoadFromCloud(SettingsMono settingMono, DataReaderInterface mDataReaderInterface)
    {
        this.mDataReaderInterface = mDataReaderInterface;
        this.settingsMono = settingMono;
        openPopUP();
        mSaving = false;
        try
        {
            (Social.Active as PlayGamesPlatform).SavedGame.ShowSelectSavedGameUI("Select saved game to load",
                                         4, false, false, SavedGameSelected);
        }
        catch (Exception e)
        {
            // A failed picker request would otherwise leave the loading panel showing.
            cancelPopUP();
        }

        if (!Authenticated)
        {
            try
            {
                onLogin();
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Callback from the slot picker for both saving and loading; a chosen slot is opened, which
    /// continues in SavedGameOpened.
    /// </summary>
    public void SavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
    {
        if (status == SelectUIStatus.SavedGameSelected)
        {
            // handle selected game save
            string filename = game.Filename;

            if (mSaving && filename == null || filename.Length == 0)
            {
                // mutate a file name for a new save
                // this is just to come up with a unique save file
                // name
                filename = "save" + System.DateTime.Now.ToBinary();
            }

            // Open the saved game using automatic resolution
            (Social.Active as PlayGamesPlatform).SavedGame.OpenWithAutomaticConflictResolution(filename,
                                            DataSource.ReadCacheOrNetwork,
                                            ConflictResolutionStrategy.UseLongestPlaytime,
                                            SavedGameOpened);
        }
        else
        {
            // Only an authentication error gets a message; any other status, such as the player
            // closing the picker, just hides the loading panel.
            if (status == SelectUIStatus.AuthenticationError)
            {
                if (settingsMono != null)
                {
                    settingsMono.openPanelDescription("Error selecting save game: " + status);
                }
            }
            cancelPopUP();
        }
    }

    /// <summary>
    /// Runs after a file opens; on success it writes when mSaving is set and reads otherwise, and
    /// any failure status is shown and the loading panel hidden.
    /// </summary>
    public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            if (mSaving)
            {
                // if we have a screenshot, we'll use it
                byte[] pngData = mScreenImage != null ? mScreenImage.EncodeToPNG()
                                                      : null;
                // The payload is the string stored locally under mSaveName, converted with ToBytes
                // so FromBytes can reverse it on load.
                string data = CalveLin.GameControllerData.readStringFromFile (mSaveName);
				byte[] bytes = ToBytes(data);
                // Adds this session to the time already stored in the cloud. For example 120
                // minutes stored plus 15 minutes since mLoadedTime gives 135, so the
                // longest-playtime conflict rule favours the newest save.
                TimeSpan playedTime = this.TotalPlayingTime + game.TotalTimePlayed;
                // The session is counted from here on, so the next save adds only the time since.
                mLoadedTime = DateTime.Now;

				SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder()
					.WithUpdatedPlayedTime(playedTime)
					.WithUpdatedDescription("Saved Game at " + DateTime.Now);

                // A cover image is attached only when mScreenImage has been set; otherwise the
                // cover stays as it was.
                if (pngData != null) builder = builder.WithUpdatedPngCoverImage(pngData);

		        SavedGameMetadataUpdate updatedMetadata = builder.Build();

                (Social.Active as PlayGamesPlatform).SavedGame.CommitUpdate(game, updatedMetadata, bytes, SavedGameWritten);
                // The loading panel closes once the commit is issued, not when it completes;
                // SavedGameWritten then reports success or failure.
                cancelPopUP();
            }
            else
            {
                // Remembers the loaded file so the next saveFile writes back to it.
                mSaveName = game.Filename;
                (Social.Active as PlayGamesPlatform).SavedGame.ReadBinaryData(game, SavedGameLoaded);
            }
        }
        else
        {
            if (settingsMono != null)
            {
                settingsMono.openPanelDescription("Error opening game: " + status);
            }
            cancelPopUP();
        }
    }

    /// <summary>
    /// Hands successfully read bytes to ProcessCloudData, which hides the loading panel itself; on
    /// failure the panel is hidden here.
    /// </summary>
    public void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ProcessCloudData(data, settingsMono);
        }
        else
        {
            if (settingsMono != null)
            {
                settingsMono.openPanelDescription("Error reading game: " + status);
            }
            cancelPopUP();
        }
    }

    private void ProcessCloudData(byte[] cloudData, SettingsMono settingsMono)
    {
        // An empty cloud slot can come back as null, which is reported as nothing saved and skips
        // the update.
        if (cloudData == null)
        {
            if (settingsMono != null)
            {
                settingsMono.openPanelDescription("No data saved to the cloud yet...");
            }
            cancelPopUP();
            return;
        }
        string gameData = FromBytes(cloudData);
        // Passes the decoded string and the receiver stored by LoadFromCloud to the game data.
        DataGameNinjaKnight.Instance.updateStringDataFromCLOUD(gameData, mDataReaderInterface);
        cancelPopUP();
        if (settingsMono != null)
        {
            settingsMono.openPanelDescription("Data Loaded");
        }
    }

    /// <summary>
    /// Final step of a save: shows the outcome. The loading panel was already hidden in
    /// SavedGameOpened, so hiding it again on failure has no further effect.
    /// </summary>
    public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            if (settingsMono != null)
            {
                settingsMono.openPanelDescription("Game Saved");
            }
        }
        else
        {
            cancelPopUP();
            if (settingsMono != null)
            {
                settingsMono.openPanelDescription("Error saving game: " + status);
            }
        }
    }

	/// <summary>
	/// ToBytes and FromBytes must keep the same encoding, because data saved with one is read back
	/// with the other.
	/// </summary>
	public byte[] ToBytes(string mString)
    {
		return System.Text.Encoding.Default.GetBytes(mString);
    }

    public static string FromBytes(byte[] b)
    {
        return System.Text.Encoding.Default.GetString(b);
    }

    /// <summary>
    /// Reads the sign-in state from Social.Active each time, so it reflects the latest
    /// authentication result.
    /// </summary>
    public bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }

    /// <summary>
    /// Stored time plus time since construction or the last cloud save. For example, 0 stored and
    /// built 15 minutes ago gives 15 minutes.
    /// </summary>
    public System.TimeSpan TotalPlayingTime
    {
        get
        {
            System.TimeSpan sessionLength = System.DateTime.Now.Subtract(mLoadedTime);
            return mPlayingTime.Add(sessionLength);
        }
    }
}
