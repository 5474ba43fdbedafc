/*
 * Shows a confirmation panel for one entry of the parallel icons and titles arrays and, on
 * confirm, passes that entry's store identifiers to WelvaLor.CrossPromo_DownloadGame. Open records
 * the index and displays the panel, then Confirm, triggered later, uses the recorded index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDownload : MonoBehaviour
{
    public GameObject[] icons;
    public string[] titles;

    int currentIndex;

    public Text title;

    AudioManagement audioMan;

    // Use this for initialization
    void Start()
    {
        audioMan = FindObjectOfType<AudioManagement>();
    }

    public void Open(int i)
    {
        // Kept for Confirm, which runs later and receives no index.
        currentIndex = i;

        // Every icon is hidden first so only the chosen one is visible; icons and titles must both
        // have an entry at i.
        ClearIcons();

        icons[i].SetActive(true);
        title.text = titles[i];

        gameObject.SetActive(true);

        // The click is logged when the panel opens, whether or not the download is confirmed.
        WelvaLor.GoogleAnalytics_LogClick(titles[i] + " Cross Promo Button");
    }

    void ClearIcons()
    {
        foreach (GameObject obj in icons)
        {
            obj.SetActive(false);
        }
    }

    public void Confirm()
    {
        audioMan.ButtonClick();

        gameObject.SetActive(false);

        // Any index outside 0 to 5 matches no case, so the panel just closes.
        switch (currentIndex)
        {
            case 0:
                //boom bunny
                WelvaLor.CrossPromo_DownloadGame("BOOM_BUNNY_IOS_APP_ID", "com.example.BoomBunny", "com.example.BoomBunny.underground");
                break;

            case 1:
                //headbutt hero
                WelvaLor.CrossPromo_DownloadGame("HEADBUTT_HERO_IOS_APP_ID", "com.example.GTT3", "com.example.HeadbuttHero.underground");
                break;

            case 2:
                //kickball legend
                WelvaLor.CrossPromo_DownloadGame("KICKBALL_LEGEND_IOS_APP_ID", "com.example.KickballLegend", "com.example.KickballLegend.underground");
                break;

            case 3:
                //hophop ninja
                WelvaLor.CrossPromo_DownloadGame("HOPHOP_NINJA_IOS_APP_ID", "com.example.HopHopNinja", "com.example.HopHopNinja.underground");
                break;

            case 4:
                //dizzy dodo
                WelvaLor.CrossPromo_DownloadGame("DIZZY_DODO_IOS_APP_ID", "com.example.DizzyDodo", "com.example.DizzyDodo.underground");
                break;

            case 5:
                //rasher rush
                WelvaLor.CrossPromo_DownloadGame("RASHER_RUSH_IOS_APP_ID", "com.example.RasherRush", "com.example.RasherRush.underground");
                break;
        }
    }

}
