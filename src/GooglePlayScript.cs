/*
 * Configures Google Play Games and activates it as the Social platform on start, then signs in.
 * The static helpers report a score to a leaderboard or open the leaderboard UI, and every
 * callback ignores the success result.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class GooglePlayScript : MonoBehaviour {

    private static System.Action<bool> signInCallback, logoutCallback;

	// Use this for initialization
	void Start () {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        SignIn();

	}
	
    void SignIn () {
        Social.localUser.Authenticate((bool success) => {
        });
    }

	public static void AddScoreToLeaderboard(string leaderboardId, long score) {
        Social.ReportScore(score, leaderboardId, (bool success) => {
        });
    }

	public static void ShowLeaderboardsUI() {
        Social.ShowLeaderboardUI();
    }

}
