/*
 * Runs each game and keeps the persistent stats. PlayGame spends a life, resets the boxes, UI and
 * player, then starts a self-rescheduling Send loop that launches an idle bomb or block at
 * intervals. Blocks call back Score or Miss, and a bomb calls Death. Death stops the loop and all
 * boxes, returns to the menu, compares the run against the highest-hits and best-percentage
 * records, saves, and two seconds later advances an interstitial ad count. Stats, lives, language
 * and ad state persist through PlayerPrefs via Save and Load.
 */
using UnityEngine;
using UnityEngine.UI;

public class GM : MonoBehaviour
{
    public PcMovement pcMove;
    /// <summary>
    /// Finished games left before the next interstitial; OnCheckInterstitial counts it down, and it
    /// is saved so the count carries across sessions.
    /// </summary>
    private int advertCounter = 8;

    /// <summary>
    /// removeAds is 1 once remove-ads is owned and is saved under 'RemoveAds'.
    /// </summary>
    [Header ("Stats")]
    public int removeAds;

    public int livesActual;

    /// <summary>
    /// blocksTotal counts hits and misses, so misses are blocksTotal minus blocksHit.
    /// </summary>
    public int blocksHit, blocksTotal;
    public float percentage;

    /// <summary>
    /// Run with the best hit percentage, ties broken by more hits.
    /// </summary>
    public int bestBlocksHit, bestBlocksTotal;
    public float bestPercentage;

    public int lastBlocksHit, lastBlocksTotal;
    public float lastPercentage;

    /// <summary>
    /// Run with the most blocks hit.
    /// </summary>
    public int highestBlocksHit, highestBlocksTotal;
    public float highestPercentage;

    [Header ("In Game")]
    public bool inGame;
    public MaterialScroller[] scrollers;

    [Header("Box Array")]
    public BoxController[] blocksArray;
    public BoxController[] bombsArray;

    /// <summary>
    /// invokeSpeed is the seconds between launches, globalSpeed the per-frame step given to each
    /// box, and bombChance the percent chance that a launch is a bomb.
    /// </summary>
    public float invokeSpeed = 1.0f, globalSpeed = 0.3f, bombChance = 40;

    [Header("UI")]
    public GameObject menuCanvas, inGameCanvas;
    public Text scoreInGameText, missInGameText;
    public LivesCounter mainMenuLivesText;
    public GameObject flashObj, sharingPanel, tickerTape, titlesPanel;

    [Header("Score Text")]
    public ScoreGenericTextHolder bestText;
    public ScoreGenericTextHolder lastText, highestText;

    public AudioManagement AM;
    public PlayButton playButton;

    public string currentTimer = string.Empty;
    public bool showingAd;

    public int languageIndex;

    private void Awake()
    {
        // Loading in Awake puts saved values in place before any component's Start reads them,
        // such as IAPs checking removeAds.
        Load();
    }

    private void Start()
    {
        DetectAds();
    }

    public void DetectAds()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            AppLovinManager.instance.ShowBannerAd();
        }
       
    }

    public void DeActivateAds()
    {
        AppLovinManager.instance.HideBannerAd();
    }

    void ShowBannerAd()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            AppLovinManager.instance.ShowBannerAd();
        }
    }

    public void PlayGame()
    {
        // With no lives nothing happens, and PlayButton keeps its countdown state.
        if (livesActual > 0)
        {
            ResetAll();

            AM.ChangeMusic();
            AM.ButtonClick();

            // The life is spent and saved at game start, so leaving mid-run still costs it.
            livesActual--;
            Save();

            inGame = true;

            FlipScrollers();
            // The first launch follows after 1.2 seconds; Send then reschedules itself.
            Invoke("Send", 1.2f);
            bestText.Refresh();
        }
    }

    void Reset()
    {
        lastText.Refresh();
       
        TickerTape(false);

        menuCanvas.SetActive(false);

        ResetUI();
        ResetScore();

        inGameCanvas.SetActive(true);

        pcMove.Reset();

        lastText.Refresh();

        playButton.CheckLives();
    }

    void ResetScore()
    {
        blocksHit = 0;
        blocksTotal = 0;
        percentage = 0;
    }

    void ResetUI()
    {
        scoreInGameText.text = "0";
        missInGameText.text = "0";
    }

    public void ChangeLanguage(int index)
    {
        languageIndex = index; Save();

        // Every entry in the static list refreshes its string for the new index.
        for (int i = 0; i < LocalisedText.localisedTextStaticList.Count; i++)
        {
            LocalisedText.localisedTextStaticList[i].UpdateString();
        }
    }

    public void AnalMoreGames()
    {
        WelvaLor.GoogleAnalytics_LogClick("More Games Button");
    }

    public void AnalIAPButton()
    {
        WelvaLor.GoogleAnalytics_LogClick("IAP Button");
    }

    void FlipScrollers()
    {
        foreach (MaterialScroller scroll in scrollers)
        {
            scroll.alive = inGame;
        }
    }

    void Send()
    {
        if (Chance(bombChance))
        {
            var obj = WhichObject(bombsArray);

            if (obj != null) obj.Send(globalSpeed);
        }
        else {
            var obj = WhichObject(blocksArray);

            if (obj != null) obj.Send(globalSpeed);
        }

        // Send reschedules itself whether or not an object was free; only CancelInvoke in Death
        // ends the loop.
        Invoke("Send", invokeSpeed);
    }

    bool Chance(float amount)
    {
        // Random.Range with int arguments returns 0 to 99, so an amount of 40 is greater for 40 of
        // the 100 values, a 40% chance.
        return amount > Random.Range(0, 100);
    }

    BoxController WhichObject(BoxController[] list)
    {
        // Takes the first idle entry in array order; when all are moving it returns null, and Send
        // skips that launch.
        for (int i = 0; i < list.Length; i++)
        {
            if (!list[i].moving)
            {
                return list[i];
            }
        }
        return null;
    }

    public void Death()
    {
        // Cancels both the Send loop and any Flash still pending.
        CancelInvoke();

        // Switching off first makes the flash re-enable even if it is still active.
        flashObj.SetActive(false);
        flashObj.SetActive(true);

        StopAll();
        inGame = false;
        AM.ChangeMusic();

        FlipScrollers();

        ReinstateMenu();

        // Two seconds later, Flash hides the flash and advances the interstitial count.
        Invoke("Flash", 2.0f);
    }

    void OnCheckInterstitial()
    {
		if (removeAds == 1) return;

        advertCounter--;

        // Starting from 8, the ad shows after every eighth game, and then the count restarts at 8.
        if (advertCounter <= 0)
        {
            OnShowInterstitial();

            advertCounter = 8;
        }

        Save();
    }

    void OnShowInterstitial()
    {
        print("showing interstitial");
        showingAd = true;

        AppLovinManager.instance.ShowInterstitial();
    }

    void Flash()
    {
        flashObj.SetActive(false);

        OnCheckInterstitial();
    }

    void ReinstateMenu()
    {
        inGameCanvas.SetActive(false);
        menuCanvas.SetActive(true);

        AfterGame();
    }

    void StopAll()
    {
        foreach (BoxController x in blocksArray)
        {
            x.moving = false;
        }

        foreach (BoxController x in bombsArray)
        {
            x.moving = false;
        }
    }

    void ResetAll()
    {
        foreach (BoxController x in blocksArray)
        {
            x.Reset();
        }

        foreach (BoxController x in bombsArray)
        {
            x.Reset();
        }

        Reset();
    }

    public void Score()
    {
        blocksHit++;
        blocksTotal++;

        scoreInGameText.text = blocksHit.ToString("0");
    }

    public void Miss()
    {
        blocksTotal++;

        // For example, 5 hits with 7 total shows 2 misses.
        missInGameText.text = (blocksTotal - blocksHit).ToString("0");
    }

    void CheckScore()
    {
        // The panel is hidden first so that only EnableCelebration can reopen it for this run.
        sharingPanel.SetActive(false);

        // This runs before the percentage check, and the order matters: a marker set here by
        // UpdateLast(true) stays on when that check later calls UpdateLast(false), because
        // UpdateLast(false) never clears it.
        CheckHighestBlocks();

        CheckHighestPercentage();
        playButton.CheckLives();
    }

    float CalculatePercentage(int x, int y)
    {
        // A run with no blocks counts as 100%, so it can tie or beat the best percentage.
        if (y < 1)
        {
            return 100;
        }
        else {
            // Casting before dividing avoids integer division: 7 of 10 gives 70 rather than 0.
            return (float)x / y * 100;
        }
    }

    void CheckHighestBlocks()
    {
        if (blocksHit > highestBlocksHit)
        {
            UpdateHighest(true);
            UpdateLast(true);
        }
    }

    void CheckHighestPercentage()
    {
        percentage = CalculatePercentage(blocksHit, blocksTotal);

        // Equal percentages need more hits to replace the best. Against a best of 100% with 5
        // hits, a 100% run with 8 hits wins, while one with 3 hits only updates last.
        if (percentage >= bestPercentage)
        {
            if (percentage == bestPercentage)
            {
                if (blocksHit > bestBlocksHit)
                {
                    //new best
                    UpdateBest(true);
                    UpdateLast(true);
                }
                else {
                    UpdateLast(false);
                }
            }
            else {
                //new best
                UpdateBest(true);
                UpdateLast(true);
            }
        }
        else {
            UpdateLast(false);
        }
    }

    void UpdateHighest(bool newBest)
    {
        highestPercentage = CalculatePercentage(blocksHit, blocksTotal);

        highestBlocksHit = blocksHit;
        highestBlocksTotal = blocksTotal;

        highestText.UpdateScore(blocksHit, blocksTotal, highestPercentage, newBest);

        if (newBest) EnableCelebration();
    }

    void UpdateBest(bool newBest)
    {
        bestPercentage = CalculatePercentage(blocksHit, blocksTotal);

        bestBlocksHit = blocksHit;
        bestBlocksTotal = blocksTotal;

        bestText.UpdateScore(blocksHit, blocksTotal, bestPercentage, newBest);

        if (newBest) EnableCelebration();
    }

    void UpdateLast(bool best)
    {
        lastBlocksHit = blocksHit;
        lastBlocksTotal = blocksTotal;

        lastPercentage = CalculatePercentage(blocksHit, blocksTotal);

        lastText.UpdateScore(blocksHit, blocksTotal, lastPercentage, best);
    }

    void EnableCelebration()
    {
        TickerTape(true);

        // Needs above 99%: 100 of 100 or 199 of 200 (99.5%) qualify, but 99 of 100 does not.
        if (percentage > 99) sharingPanel.SetActive(true);
    }

    void AfterGame()
    {
        CheckScore();
        Save();
    }

    void TickerTape(bool active)
    {
        tickerTape.SetActive(active);
    }

    public void Save()
    {
        PlayerPrefs.SetInt("languageIndex", languageIndex);
        
        PlayerPrefs.SetInt("bestBlocksHit", bestBlocksHit);
        PlayerPrefs.SetInt("bestBlocksTotal", bestBlocksTotal);
        PlayerPrefs.SetFloat("bestPercentage", bestPercentage);

        PlayerPrefs.SetInt("lastBlocksHit", lastBlocksHit);
        PlayerPrefs.SetInt("lastBlocksTotal", lastBlocksTotal);
        PlayerPrefs.SetFloat("lastPercentage", lastPercentage);

        PlayerPrefs.SetInt("highestBlocksHit", highestBlocksHit);
        PlayerPrefs.SetInt("highestBlocksTotal", highestBlocksTotal);
        PlayerPrefs.SetFloat("highestPercentage", highestPercentage);

        PlayerPrefs.SetInt("Lives", livesActual);
        PlayerPrefs.SetInt("RemoveAds", removeAds);
        PlayerPrefs.SetInt("advertCounter", advertCounter);
        // Each save also refreshes the menu lives label.
        mainMenuLivesText.Display();
    }

    void Load()
    {
        languageIndex = PlayerPrefs.GetInt("languageIndex", 0);

        highestBlocksHit = PlayerPrefs.GetInt("highestBlocksHit", 0);
        highestBlocksTotal = PlayerPrefs.GetInt("highestBlocksTotal", 0);
        highestPercentage = PlayerPrefs.GetFloat("highestPercentage", 0);

        bestBlocksHit = PlayerPrefs.GetInt("bestBlocksHit", 0);
        bestBlocksTotal = PlayerPrefs.GetInt("bestBlocksTotal", 0);
        bestPercentage = PlayerPrefs.GetFloat("bestPercentage", 0);

        lastBlocksHit = PlayerPrefs.GetInt("lastBlocksHit", 0);
        lastBlocksTotal = PlayerPrefs.GetInt("lastBlocksTotal", 0);
        lastPercentage = PlayerPrefs.GetFloat("lastPercentage", 0);

        // On first launch, lives default to 10 and the ad count to 8.
        livesActual = PlayerPrefs.GetInt("Lives", 10);

        removeAds = PlayerPrefs.GetInt("RemoveAds", 0);

        advertCounter = PlayerPrefs.GetInt("advertCounter", 8);

        // ChangeLanguage calls Save, which writes every field, so all values must be loaded before
        // this call or defaults would overwrite the stored stats.
        ChangeLanguage(languageIndex);

        bestText.UpdateScore(bestBlocksHit, bestBlocksTotal, bestPercentage, false);
        lastText.UpdateScore(lastBlocksHit, lastBlocksTotal, lastPercentage, false);
        highestText.UpdateScore(highestBlocksHit, highestBlocksTotal, highestPercentage, false);

        playButton.CheckLives();

        mainMenuLivesText.Display();
    }
}
