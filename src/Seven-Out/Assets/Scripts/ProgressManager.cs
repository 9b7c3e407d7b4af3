/*
 * Wraps Unity's Social API for sign-in, achievements and leaderboards. SignIn authenticates the
 * local user and on success pushes the saved high score and seven-out total from DataManager. Each
 * other call checks authentication first: the UI openers fall back to SignIn, and the achievement
 * calls do nothing when signed out.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

using UnityEngine;

public static class ProgressManager
{
    public const string HighScoreLeaderboardId = "LEADERBOARD_ID_HIGH_SCORES";
    public const string SevensLeaderboardId = "LEADERBOARD_ID_TOTAL_SEVEN_OUTS";

    public static void SignIn()
    {
        try
        {
            Social.localUser.Authenticate((bool success) => 
                          {
                if (success)
                {
                    GameData gameData = DataManager.GetGameData();

                    // Both scores are sent only when a high score above zero is saved, so a fresh
                    // profile reports nothing.
                    if(gameData.Highscore > 0)
                    {
                        Social.ReportScore(gameData.Highscore, HighScoreLeaderboardId, (bool ok) => { });
                        Social.ReportScore(gameData.TotalSevenOuts, SevensLeaderboardId, (bool ok) => { });
                    }

                } else {
                    Debug.Log("Fail to sign in");
                }
            });
        }catch(System.NullReferenceException e)
        {
            if(e != null)
                Debug.Log("Unable to authenticate local user, can't sign in to google play games, missing " + e.ToString());
        }
        
    }

    public static void OpenAchievements()
    {
        if(Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }else
        {
            // When signed out, this only starts sign-in and opens no UI, so the player must tap
            // again afterwards.
            SignIn();
        }
    }

    public static void OpenLeaderboards()
    {
        if(Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }else
        {
            SignIn();
        }
    }

    public static void IncrementAchievement(string achievement)
    {
        // Casts Social.Active to PlayGamesPlatform, so the cast throws if another social platform
        // is active. Each call adds one step.
        if(Social.localUser.authenticated)
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement(achievement, 1, (bool success) => { if(!success) Debug.Log("Something went wrong with incremental achievement " + achievement); } );
        }
    }

    public static void CompleteAchievement(string achievement)
    {
        if(Social.localUser.authenticated)
        {
            // A progress of 100 marks the achievement as fully unlocked.
            Social.ReportProgress(achievement, 100.0f, (bool success) => { if(!success) Debug.Log("Something went wrong " + achievement);} );
        }
    }

    public static void ReportScore(int score, string leaderboard)
    {
        if(Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboard, (bool success) => { if(!success) Debug.Log("Score upload fail " + leaderboard); });
        }else
        {
            // When signed out, the given score is dropped. After sign-in succeeds, the saved high
            // score and seven-out total are reported through the signed-in branch instead.
            Social.localUser.Authenticate((bool success) => 
            {
                if (success)
                {
                    GameData gameData = DataManager.GetGameData();

                    ReportScore(gameData.Highscore, HighScoreLeaderboardId);
                    ReportScore(gameData.TotalSevenOuts, SevensLeaderboardId);
                } else {
                    Debug.Log("Fail to sign in");
                }
            });
        }
    }

	public static void SignOut()
	{
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
	}
}
