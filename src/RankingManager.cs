/*
 * Each time the object is enabled, it asks OnlineManager to post and fetch scores and passes
 * ShowRanking as the callback. ShowRanking then fills one text with a numbered ranking and another
 * with the player's rank. A static helper estimates that rank without going online, from the
 * percentage table.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingManager : MonoBehaviour
{
    public GameObject rankingText;
    public GameObject myRankText;

    private void OnEnable()
    {
        OnlineManager.instance.PostAndGetScore(ShowRanking);
    }

    private void ShowRanking()
    {
        string list = string.Empty;
        if (OnlineManager.instance.id != null)
        {
            // Ranks are counted from 1, so the first line reads like "1  abc  500". Each score is
            // read at the same index as its id.
            for (int i = 0; i < OnlineManager.instance.id.Length; i++)
            {
                list += (i + 1) + "  " + OnlineManager.instance.id[i] + "  " + OnlineManager.instance.score[i] + "\n";
            }
        }

        rankingText.GetComponent<Text>().text = list;
        myRankText.GetComponent<Text>().text = OnlineManager.instance.myRank;
    }

    /// <summary>
    /// The percentile of highestDrilLevel in the last percentage table downloaded, found the way
    /// OnlineManager finds it; empty while no table is held.
    /// </summary>
    public static string GetMyRankFromOfflineTable()
    {
        if (OnlineManager.instance == null || OnlineManager.instance.percentScore == null || OnlineManager.instance.percentScore.Length == 0)
        {
            return string.Empty;
        }

        int[] percentScore = OnlineManager.instance.percentScore;
        int percentRank = 0;
        // Stops at the first entry the level reaches, with the index capped at 99. For example,
        // with entries 50, 40, 30 and a level of 35, it stops at index 2 and returns "2%".
        while (percentRank < 99)
        {
            if (PlayerData.highestDrilLevel >= percentScore[percentRank])
                break;
            percentRank++;
        }
        return percentRank.ToString() + "%";
    }
}
