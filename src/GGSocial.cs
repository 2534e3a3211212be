/*
 * Signs the player in to Google Play Games and reports a running score total to a leaderboard.
 * loginUser configures and activates the platform, then stores the authentication result in the
 * static login flag. pushScore does nothing until that flag is true.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;

public class GGSocial
{
    private static System.Action<bool> loginCallback;
	public static bool login = false;
	public static void loginUser(ADownload handler)
	{
		// The flag turns true only on successful authentication, so after a failure the next call
		// configures and authenticates again.
		if (!login) {
			Debug.Log("call login ");
			PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().EnableSavedGames().RequireGooglePlus().Build();

			PlayGamesPlatform.InitializeInstance(configuration);
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();
			Social.localUser.Authenticate((bool success) =>
			                              {
				Debug.Log("call login" + success);
				login = success;
			});
		}
	}
	
	public static void pushScore(int mScore, ADownload handler)
	{
		if (login) {
			// The reported value is cumulative: stored 120 plus mScore 30 reports 150. The 150 is
			// saved only in the callback, after the report completes, whatever its outcome.
			int score = PlayerPrefs.GetInt("pushScore",0) + mScore;
			PlayGamesPlatform.Instance.ReportScore(score, "YOUR_LEADERBOARD_ID",(bool success) => {
				Debug.Log((success) ? "Reported score successfully" : "Failed to report score");
				PlayerPrefs.SetInt("pushScore",score);
			});
		}
	}
}
