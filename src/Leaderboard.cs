/*
 * Connects to Google Play Games for the leaderboard. Start activates the platform, and LogIn
 * authenticates behind a loading indicator. On success it submits GameControl.maxScore and opens
 * the leaderboard UI, and on failure it shows the connection-failed object.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Leaderboard : MonoBehaviour
{
    string leaderboard = "YOUR_LEADERBOARD_ID";
    public GameObject connectionFailed, loading;

    private void Start()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public void LogIn()
    {
        SoundControl.PlaySound("click");
        connectionFailed.SetActive(false);
        loading.SetActive(true);
        Social.localUser.Authenticate(success => 
        {
            if(success)
            {
                connectionFailed.SetActive(false);
                OnAddScoreToLeaderBorad();
                OnShowLeaderBoard();
                loading.SetActive(false);
            }
            else
            {
                loading.SetActive(false);
                connectionFailed.SetActive(true);
            }  
        });
    }



    public void OnShowLeaderBoard()
    {

        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
    }

    public void OnAddScoreToLeaderBorad()
    {
        // Skips reporting when no user is signed in. Results go only to the debug log.
        if(Social.localUser.authenticated)
        {
            // Submits the best as loaded by GameControl.Start, since only Start assigns maxScore,
            // so a best set in the current round is not included.
            Social.ReportScore(GameControl.maxScore, leaderboard, success =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }

    public void OnLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

}
