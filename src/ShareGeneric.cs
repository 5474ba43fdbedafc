/*
 * Builds share text from the hit count of the best-percentage record and posts it to Twitter or
 * Facebook through WelvaLor, logging the click first.
 */
using UnityEngine;

public class ShareGeneric : MonoBehaviour
{
    GM gm;
    string copy;

    void Start()
    {
        gm = FindObjectOfType<GM>();
    }

    public void Share(bool twitter)
    {
        // The text states 100% and uses bestBlocksHit, the best-percentage record's hits, not the
        // latest run's.
        copy = "I just got " + gm.bestBlocksHit + " with 100% on HHH! Can you beat my highscore? ";

        if (twitter)
        {
            Twitter();
        }
        else {
            Facebook();
        }
    }

    void Twitter()
    {
        WelvaLor.GoogleAnalytics_LogClick("Twitter Share Button");

        if (WelvaLor.AmazonPlatform)
        {
            WelvaLor.Share_GameToTwitter(copy + " LINK");
        }
        else {
            WelvaLor.Share_GameToTwitter(copy + " LINK");
        }
    }

    void Facebook()
    {
        WelvaLor.GoogleAnalytics_LogClick("FB Share Button");

        if (WelvaLor.AmazonPlatform)
        {
            WelvaLor.Share_GameToFaceBook(copy + " LINK");
        }
        else {
            WelvaLor.Share_GameToFaceBook(copy + " LINK");
        }
    }
}
