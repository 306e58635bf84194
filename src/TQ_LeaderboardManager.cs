/*
 * Keeps a static instance that adds a Tq_Leaderboard component at Start and passes score posts and
 * leaderboard display requests on to it.
 */
using UnityEngine;

public class TQ_LeaderboardManager : MonoBehaviour
{
    //============singleton class===============
    public static TQ_LeaderboardManager instance { get; private set; }
    private void Awake()
    {
        // Each Awake overwrites instance, so the last manager to wake is the one callers reach.
        instance = this;
    }
    //===========end singleton===================
    private void Start()
    {
        gameObject.AddComponent<Tq_Leaderboard>();      
    }
    public void postScore(int score)
    {
        // Needs Start to have run first, or GetComponent may find no Tq_Leaderboard.
        GetComponent<Tq_Leaderboard>().postToLeaderboard(score);
    }
    public void showLeaderboard(int score)
    {
        GetComponent<Tq_Leaderboard>().showLeaderboard(score);
    }  

}
