using UnityEngine;
using System;

/// <summary>
/// Posts scores to the game's leaderboard and shows it, signing the player in first when needed.
/// </summary>
public class Tq_Leaderboard : MonoBehaviour
{
    public void postToLeaderboard(int score)
    {
        signIn(() => Social.ReportScore(score, saveManager.leaderboardID, success => Debug.Log("score posted: " + success)));
    }

    public void showLeaderboard(int score)
    {
        signIn(() =>
        {
            Social.ReportScore(score, saveManager.leaderboardID, success => { });
            Social.ShowLeaderboardUI();
        });
    }

    void signIn(Action then)
    {
        if (Social.localUser.authenticated)
        {
            then();
            return;
        }
        Social.localUser.Authenticate(success => { if (success) then(); });
    }
}
