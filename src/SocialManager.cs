using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GaldaBex.MVC;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using System.Text;

public class SocialManager : MonoBehaviour
{
    GooglePlayGames.BasicApi.PlayGamesClientConfiguration playGameConfig;

    private static System.Action<bool> _authenticationStartedCallback;
    private static System.Action<bool> _authenticationFinishedCallback;
    private static System.Action<bool> _hiscoreReportStartedCallback;


    string bestScoreId = string.Empty;

    public void Initialize(ConfigurationData configurationData)
    {

        // Assign Bestscore Id
        bestScoreId = configurationData.bestScorePlayStoreId;

        // Build Config
        playGameConfig = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
                .Build();

        // Init Playgame
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(playGameConfig);
        				// Show Play Game Ui
				GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
				GooglePlayGames.PlayGamesPlatform.Activate();

        /// Test : Output User information : 
        Debug.Log("[SnapFit][SocialManager] Authenticated : " + Social.localUser.authenticated);

        Social.localUser.Authenticate(
            (success) =>
            {
                if (success)
                {
                    Debug.Log("[SnapFit][SocialManager] Authentication succeed.");

                    Debug.Log("[SnapFit][SocialManager] user id : " + Social.localUser.id);
                    Debug.Log("[SnapFit][SocialManager] username : " + Social.localUser.userName);
                }
                else
                {
                    Debug.LogError("[SnapFit][SocialManager] Authentication failed.");
                }
            }
        );

    }

    #region Buttons

    #endregion

    #region FaceBook & Instagram

    public void OpenFaceBook()
    {
    #if (UNITY_ANDROID) && (!UNITY_EDITOR)

        AndroidJavaClass jUtilities = new AndroidJavaClass("com.eldetec.utilities.Utilities");
        jUtilities.CallStatic("OpenFaceBook");

    #elif UNITY_IOS && (!UNITY_EDITOR)
            NativeIOSUtilities.TestCallUnityNatvieOpenUrlMethod();
    #endif

    }

    public void OpenInstaGram()
    {
        Application.OpenURL(GameController.Instance.dataManager.configurationData.instagramLink);

    }

    #endregion

    #region LeaderBoard

    public void ShowLeaderBoard()
    {
        if (!Social.localUser.authenticated)
        {
            Debug.LogError("[SnapFit][SocialManager] Failed to show achievements. not authenticated.");
            return;
        }

        Debug.Log("[SnapFit][SocialManager] Show Leaderboard UI");

        // Show Leaderboard
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(bestScoreId);
    }


    public void ReportBestscore(int score)
    {
        if (!Social.localUser.authenticated)
        {
            Debug.LogError("[SnapFit][SocialManager] Failed to report bestscore. not authenticated.");
            return;
        }

        Debug.Log("[SnapFit][SocialManager] Report bestscore to : " + bestScoreId);

        Social.ReportScore(score, bestScoreId, (success) =>
             {
                 if (success)
                 {
                     Debug.Log("[SnapFit][SocialManager] Report hiscore succeed.");
                 }
                 else
                 {
                     Debug.LogError("[SnapFit][SocialManager] Report hiscore failed.");
                 }
             }
        );
    }

    #endregion

    #region Achieements

    public void ShowAchievements()
    {
        if (!Social.localUser.authenticated)
        {
            Debug.LogError("[SnapFit][SocialManager] Failed to show achievements. not authenticated.");
            return;
        }

        Debug.Log("[SnapFit][SocialManager] Show Achievements.");

        // Show Achievement
        Social.ShowAchievementsUI();
    }

    public void UnlockAchievements()
    {
        if (!Social.localUser.authenticated)
        {
            Debug.LogError("[SnapFit][SocialManager] Failed to unlock achievements. not authenticated.");
            return;
        }

        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f, (success) =>
        {
            if (success)
            {
                Debug.Log(string.Format("[SnapFit][SocialManager] Achievement unlocked."));
            }
            else
            {
                Debug.LogError(string.Format("[SnapFit][SocialManager] Achievement unlock failed."));
            }
        }
        );
    }
    #endregion

    #region Saved Game

    public void LoadGame(PlayerData playerData, Action OnGameLoaded)
    {
        if (!Social.localUser.authenticated)
        {
            Debug.LogError("[SnapFit][SocialManager] Failed to Load Game. Not authenticated.");
            OnGameLoaded();
            return;
        }

        Debug.Log("[SnapFit][SocialManager] Load game started.");

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution("SnapFit", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseOriginal,
            (status1, metadata1) =>
            {
                if (status1 == SavedGameRequestStatus.Success)
                {
                    Debug.Log("[GPGSManager] opening save file has succeed.");
                    
                    savedGameClient.ReadBinaryData(metadata1, (status2, data) =>
                    {
                        if (status2 == SavedGameRequestStatus.Success)
                        {
                            // Loaded Data
                            JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(data), playerData);
                            Debug.Log("[GPGSManager] Load game succeed.");

                            // Dispatch Loaded Event
                            CommandManager.DispatchEvent(new GamePlayEvent("OnPlayerDataLoaded"));
                        }
                        else
                        {
                            Debug.LogError("[GPGSManager] Load game failed.");
                        }

                        OnGameLoaded();
                    });
                }
                else
                {
                    Debug.LogError("[GPGSManager] opening save file has failed.");
                    OnGameLoaded();
                }
            });
    }


    public void SaveGame(PlayerData playerData, Action OnGameSaved)
    {
        if (!Social.localUser.authenticated)
        {
            Debug.LogError("[SnapFit][SocialManager] Failed to show achievements. not authenticated.");
            OnGameSaved();
            return;
        }
        Debug.Log("[SnapFit][SocialManager] Save game started.");

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        savedGameClient.OpenWithAutomaticConflictResolution("SnapFit", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseOriginal,
                (status1, metadata1) =>
                {
                    if (status1 == SavedGameRequestStatus.Success)
                    {
                        Debug.Log("[GPGSManager] opening save file has succeed.");

                        // Create Update
                        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder()
                                                                    .WithUpdatedDescription("Saved game at " + UnbiasedTime.Instance.Now());

                        SavedGameMetadataUpdate updateForSavedGame = builder.Build();

                        // Commit Update

                        savedGameClient.CommitUpdate(metadata1, updateForSavedGame, Encoding.UTF8.GetBytes(playerData.ToJSON()),(status2, metadata2) =>
                            {
                                if (status2 == SavedGameRequestStatus.Success)
                                {
                                    Debug.Log("[GPGSManager] Save game succeed.");
                                }
                                else
                                {
                                    Debug.LogError("[GPGSManager] Save game failed.");
                                }

                                OnGameSaved();
                            });
                    }
                    else
                    {
                        Debug.LogError("[GPGSManager] opening save file has failed.");
                        OnGameSaved();
                    }
                });
    }

    #endregion


    public bool IsAuthenticated
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }
}
