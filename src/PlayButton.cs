/*
 * Switches the play button between a playable state and an out-of-lives state that shows a
 * two-hour countdown and the video option. The deadline is stored as text under 'futureTime' in
 * PlayerPrefs so it survives restarts, and the string 'null' means no deadline. When the deadline
 * passes while lives are still zero, 10 lives are granted and the button returns to play.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayButton : MonoBehaviour
{
    public Text countDownText;
    public GameObject playIcon, outOfLivesHolder;

    bool outOfLives;

    float savedTime;
    public GM gm;

    private System.DateTime currentDate, oldDate, futureDate;


    public GameObject videoHolder;

    public Text mainMenuLivesText;
    // Use this for initialization
    void Start()
    {
        WelvaLor._Adcolony_didFinishVideo += GotsLives;

        CheckLives();
    }

    public void CheckLives()
    {
        if (gm.livesActual < 1) OutOfLives();
        else GotsLives();
    }

    public void Eyeroll()
    {
        mainMenuLivesText.text = "x10";
    }

    public void Play()
    {
        CheckLives();

        // Play is ignored while WelvaLor reports an interstitial on screen.
        if (!outOfLives && !WelvaLor.showingInterstitial)
        {
            WelvaLor.GoogleAnalytics_LogClick("Play Button");
            gm.PlayGame();
        }
    }

    void OutOfLives()
    {
        GrabTime();

        playIcon.SetActive(false);
        outOfLivesHolder.SetActive(true);

        videoHolder.SetActive(true);

        CountDown();

        outOfLives = true;
    }

    void GrabTime()
    {
        currentDate = System.DateTime.Now;

        // The first out-of-lives check sets a deadline two hours ahead; later checks reuse the
        // stored one.
        if (PlayerPrefs.GetString("futureTime", "null") == "null")
        {
            print("things");
            futureDate = currentDate + new System.TimeSpan(2, 0, 0);
            PlayerPrefs.SetString("futureTime", futureDate.ToString());
        }
        else {
            print(" not things");
            futureDate = System.DateTime.Parse(PlayerPrefs.GetString("futureTime"));
        }
    }

    public void GotsLives()
    {
        playIcon.SetActive(true);
        outOfLivesHolder.SetActive(false);

        videoHolder.SetActive(false);

        outOfLives = false;

        // Having lives clears the deadline, so the next time lives run out a fresh two hours
        // starts.
        PlayerPrefs.SetString("futureTime", "null");
    }

    string returnActualTime()
    {
        TimeSpan dt = futureDate.Subtract(System.DateTime.Now);

        // All three components at or below zero means the deadline has passed; with 30 seconds
        // left, Seconds is 30, so no lives are granted yet.
        if (dt.Hours <= 0 && dt.Minutes <= 0 && dt.Seconds <= 0 && gm.livesActual < 1)
        {
            print("times up, giving lives");
            gm.livesActual = 10;
            PlayerPrefs.SetString("futureTime", null);
            GotsLives();
            gm.Save();
        }

        string s = string.Format("{0:00} : {1:00} : {2:00}", dt.Hours, dt.Minutes, dt.Seconds);

        if (gm.livesActual > 0) CheckLives();

        return s;
    }

    // Update is called once per frame
    void Update()
    {
        if (outOfLives)
        {
            CountDown();
        }
    }

    void OnDisable()
    {
        if (gm.livesActual < 1) SaveTime();
    }

    void SaveTime()
    {
        // Writes only when no deadline is stored, so an existing deadline is never pushed back.
        if(PlayerPrefs.GetString("futureTime", "null") == "null") 
        PlayerPrefs.SetString("futureTime", System.DateTime.Now.ToString());
    }

    void CountDown()
    {
        countDownText.text = returnActualTime();

        SaveTime();
    }
}
