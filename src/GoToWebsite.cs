/*
 * Plays the click sound, opens the given site through the parent SocialLinks component, then logs
 * the visit.
 */
using UnityEngine;

public class GoToWebsite : MonoBehaviour
{
    public AudioManagement audioManager;

    public void VisitWebpage(string site)
    {
        SocialLinks s = GetComponentInParent<SocialLinks>();

        audioManager.ButtonClick();
        s.VisitWebpage(site);

        WelvaLor.GoogleAnalytics_LogClick(site + " Opened");
    }
    
}
