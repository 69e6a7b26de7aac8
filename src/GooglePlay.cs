#if UNITY_ANDROID

using UnityEngine;

using GooglePlayGames;

using GooglePlayGames.BasicApi;

public class GooglePlay : MonoBehaviour
{
    private static GooglePlay _instance;
    public static GooglePlay Instance{
		get{
			 if(_instance == null){
                 _instance = FindObjectOfType<GooglePlay>();
             }
			return _instance;
		}
	}

    public static string leaderboardMaxScoreEasyID = "LEADERBOARD_MAX_SCORE_EASY_ID";
    public static string leaderboardMaxScoreNormalID = "LEADERBOARD_MAX_SCORE_NORMAL_ID";
    public static string leaderboardMaxScoreHardID = "LEADERBOARD_MAX_SCORE_HARD_ID";

    public static string achievementJustStarted = "ACHIEVEMENT_JUST_STARTED_ID";
    public static string achievementIThinkIllPlayAFewMore = "ACHIEVEMENT_I_THINK_ILL_PLAY_A_FEW_MORE_ID";
    public static string achievementFirst10 = "ACHIEVEMENT_FIRST_10_ID";
    public static string achievementWellThatWasEasy = "ACHIEVEMENT_WELL_THAT_WAS_EASY_ID";
    public static string achievementIAmActuallyGettingTheHangOfIt = "ACHIEVEMENT_GETTING_THE_HANG_OF_IT_ID";
    public static string achievementGettingBetterAndBetter = "ACHIEVEMENT_GETTING_BETTER_AND_BETTER_ID";
    public static string achievementPieceOfCake = "ACHIEVEMENT_PIECE_OF_CAKE_ID";
    public static string achievementLegend = "ACHIEVEMENT_LEGEND_ID";
    
    private static bool triedToLogIn = false;

    void Start()
    {
        
        if(triedToLogIn) return;
        triedToLogIn = true;
        signIn();
    }

    public static void signIn(){
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool Success) =>
        {
            if(Success){
                Debug.LogError("Success Google Play Games");
                Instance.checkForBetterScores();
            }else{
                Debug.LogError("Not Success Google Play Games");
                Instance.StartCoroutine(MessagePopup.ShowMessage("YOU NEED TO BE CONNECTED TO THE INTERNET TO ACCESS GOOGLE PLAY SERVICES"));
            }
        });
    }

    public static void postLeaderBoardScore(string leaderBoardID, int value){
        if(Social.localUser.authenticated){
            Social.ReportScore (value, leaderBoardID, success =>{ });
        }
    }

    public static void postIncrementAchievementScore(string achievementID, int steps){
        if(Social.localUser.authenticated){
            ((PlayGamesPlatform)Social.Active).IncrementAchievement(achievementID, steps, success =>{ });
        }
    }

    public static void postUnlockAchievementScore(string achievementID){
        if(Social.localUser.authenticated){
            Social.ReportProgress (achievementID, 100.0, success => { });
        }
    }

    public void checkForBetterScores(){ //when player registers, update the scores on the leaderbord if the ones posted in this device are better than the ones on google play
        ((PlayGamesPlatform)Social.Active).LoadScores(leaderboardMaxScoreEasyID, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, data =>{
            if(PersistentData.maxScoreEasy > (data.PlayerScore?.value ?? 0)){
                postLeaderBoardScore(leaderboardMaxScoreEasyID, PersistentData.maxScoreEasy);
            }
        });
        ((PlayGamesPlatform)Social.Active).LoadScores(leaderboardMaxScoreNormalID, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, data =>{
            if(PersistentData.maxScoreNormal > (data.PlayerScore?.value ?? 0)){
                postLeaderBoardScore(leaderboardMaxScoreNormalID, PersistentData.maxScoreNormal);
            }
        });
        ((PlayGamesPlatform)Social.Active).LoadScores(leaderboardMaxScoreHardID, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, data =>{
            if(PersistentData.maxScoreHard > (data.PlayerScore?.value ?? 0)){
                postLeaderBoardScore(leaderboardMaxScoreHardID, PersistentData.maxScoreHard);
            }
        });
    }
}
#endif
