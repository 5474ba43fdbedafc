/*
 * Plays the game end to end through Play's helpers and checks what the player would see and what
 * gets saved. Pref saves a value and resets Engine, so every Pref must come before Start, which
 * restarts the app and runs frames past the splash. Each test then drives the game with Press,
 * Program.Command("tap"), Game and Engine.Run, whose frames last 1/60 s each. It checks texts,
 * which objects are active, saved PlayerPrefs and lines in Engine.log. Engine's state is static
 * and shared by all tests, and Play's assembly attribute keeps them from running in parallel;
 * Dispose fails any test whose log holds an exception.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void SplashGivesWayToTheGameAndWelvaLorSurvives()
    {
        // Run rounds seconds to frames, so 1.9 s is 114 frames, and the 12 frames of Run(0.2f)
        // reach the 126 of the default 2.1 s; the splash is therefore expected to give way between
        // the two.
        Start(1.9f);
        WelvaLor plugin = Find<WelvaLor>();
        Assert.NotNull(Find<SkipScene>());
        Assert.Null(Find<GM>());
        Engine.Run(0.2f);
        Assert.Null(Find<SkipScene>());
        Assert.NotNull(gm);
        // The same WelvaLor instance must outlive the scene change.
        Assert.Same(plugin, Find<WelvaLor>());
        // Both sides go through Object's bool conversion, so a destroyed plugin, or a
        // GoogleAnalyticsV4 that is missing or destroyed, fails the check.
        Assert.True(plugin && plugin.GetComponent<GoogleAnalyticsV4>());
    }

    [Fact]
    public void StartUpShowsWhatWasSaved()
    {
        Pref("Lives", 7);
        Pref("bestBlocksHit", 4);
        Pref("bestBlocksTotal", 5);
        Pref("bestPercentage", 80f);
        Pref("languageIndex", 2);
        Pref("advertCounter", 1);
        Start();
        Assert.Equal("x7", Text("lives"));
        Assert.Equal("4", Text("best hits"));
        // A saved best of 4 hits out of 5 is expected to show 5 − 4 = 1 miss.
        Assert.Equal("1", Text("best misses"));
        // ToString("0.0") uses the current culture, so the expected text follows the machine's
        // decimal separator.
        Assert.Equal(80f.ToString("0.0") + " %", Text("best percentage"));
        Assert.Equal("Jouer", Text("play icon label"));
        Assert.Equal(1, Logged("music plays menu music from 0.00 s"));
        Assert.True(AppLovinManager.instance.bannerShown);
        // With advertCounter saved as 1, a single further game is expected to bring the
        // interstitial.
        Game(1, 1);
        Assert.Equal(1, Logged("AppLovin: interstitial shown"));
    }

    [Fact]
    public void PlayUsesALifeAndSendsBoxes()
    {
        Start();
        gm.bombChance = 0;
        Press("play");
        Assert.Equal(9, PlayerPrefs.GetInt("Lives", 0));
        Assert.False(On("menu canvas"));
        Assert.Equal("0", Text("score"));
        Assert.Equal("0", Text("miss"));
        Assert.Equal(1, Logged("music plays play music"));
        Assert.All(gm.scrollers, s => Assert.True(s.alive));
        // 66 frames after play no block moves yet, after 12 more (1.3 s) one does, and a second
        // later two do, so blocks are expected to go out about a second apart.
        Engine.Run(1.1f);
        Assert.DoesNotContain(gm.blocksArray, b => b.moving);
        Engine.Run(0.2f);
        Assert.Single(gm.blocksArray, b => b.moving);
        Engine.Run(1f);
        Assert.Equal(2, gm.blocksArray.Count(b => b.moving));
        // From here on only bombs are sent, so the next send is expected to be a bomb.
        gm.bombChance = 100;
        Engine.Run(1f);
        Assert.Single(gm.bombsArray, b => b.moving);
    }

    [Fact]
    public void ThePoolsLastBoxIsSentToo()
    {
        Start();
        gm.bombChance = 100;
        // Only the element at index 4 is kept, so the send has to reach that entry of the pool.
        gm.bombsArray = new[] { gm.bombsArray[4] };
        Press("play");
        Engine.Run(1.3f);
        Assert.True(gm.bombsArray[0].moving);

        // A second start in the same test uses a single block, which after 198 frames must have
        // been sent and scored once.
        Start();
        gm.bombChance = 0;
        gm.blocksArray = new[] { gm.blocksArray[0] };
        Press("play");
        Engine.Run(3.3f);
        Assert.Equal("1", Text("score"));
        Assert.True(gm.blocksArray[0].moving);
    }

    [Fact]
    public void PlayWithNoLivesStartsNothing()
    {
        Pref("Lives", 0);
        Start();
        // Press still succeeds with no lives saved, but no game starts and nothing moves.
        Press("play");
        Engine.Run(2);
        Assert.False(gm.inGame);
        Assert.True(On("menu canvas"));
        Assert.DoesNotContain(gm.blocksArray.Concat(gm.bombsArray), b => b.moving);
    }

    [Fact]
    public void TapJumpsOnceAndFallsBackToTheFloor()
    {
        Start();
        Transform character = Find<PcMovement>().transform;
        float floor = character.position.y;
        // The first tap puts the character 8 above the floor. A second tap is expected to leave it
        // at 7.5 rather than jump again, and 30 frames bring it back to the floor.
        Program.Command("tap");
        Assert.Equal(floor + 8, character.position.y);
        Assert.Equal(1, Logged("body plays one shot jump whoosh"));
        Program.Command("tap");
        Assert.Equal(floor + 7.5f, character.position.y);
        Engine.Run(0.5f);
        Assert.Equal(floor, character.position.y);
        Assert.Equal(2, Logged("body plays one shot run step"));
    }

    [Fact]
    public void JumpClearsABomb()
    {
        Start();
        gm.bombChance = 100;
        Press("play");
        // 143/60 s rounds to exactly 143 frames, which places the tap on the frame chosen for the
        // first bomb.
        Engine.Run(143 / 60f);
        Program.Command("tap");
        Engine.Run(1);
        Assert.True(gm.inGame);
        Assert.True(gm.bombsArray[0].transform.position.x < -0.5f);
    }

    [Fact]
    public void BlockTouchedScoresAndBlockPassedIsAMiss()
    {
        Start();
        gm.bombChance = 0;
        Press("play");
        // 2.6 s is 156 frames, by which time the first block is expected to have hit the
        // character, scored and gone back to x = 8.
        Engine.Run(2.6f);
        Assert.Equal("1", Text("score"));
        Assert.Equal(1, Logged("block 0 particles emits 10 particles"));
        Assert.Equal(1, Logged("character plays one shot block hit"));
        Assert.Equal(8, gm.blocksArray[0].transform.position.x);
        // After 47 more frames, a tap is expected to jump over the next block, so that block
        // counts as a miss and not as a hit.
        Engine.Run(47 / 60f);
        Program.Command("tap");
        Engine.Run(0.9f);
        Assert.Equal("1", Text("score"));
        Assert.Equal("1", Text("miss"));
    }

    [Fact]
    public void BombEndsTheGameAndBringsTheMenuBack()
    {
        Start();
        gm.bombChance = 100;
        Press("play");
        // After the same 156 frames, a bomb is expected to have ended the game.
        Engine.Run(2.6f);
        Assert.Equal(1, Logged("character plays one shot bomb hit"));
        Assert.False(gm.inGame);
        Assert.True(On("flash") && On("menu canvas") && !On("in-game canvas"));
        Assert.DoesNotContain(gm.bombsArray, b => b.moving);
        Assert.All(gm.scrollers, s => Assert.False(s.alive));
        Assert.Equal(2, Logged("music plays menu music"));
        Assert.True(On("best best mark") && On("ticker tape") && On("sharing panel"));
        Assert.Equal(100, PlayerPrefs.GetFloat("lastPercentage", 0));
        Engine.Run(2);
        Assert.False(On("flash"));
    }

    [Fact]
    public void BestGoesByPercentageThenHits()
    {
        Start();
        // Percentage decides first. 5/10 is 50% and 3/5 is 60%, so 3 becomes the best hits. 6/10
        // ties at 60% with more hits and wins. A later 3/5 ties with fewer hits and loses, so
        // neither best mark shows.
        Game(5, 10);
        Game(3, 5);
        Assert.Equal("3", Text("best hits"));
        Game(6, 10);
        Assert.Equal("6", Text("best hits"));
        Game(3, 5);
        Assert.Equal("6", Text("best hits"));
        Assert.Equal("3", Text("last hits"));
        Assert.False(On("best best mark") || On("last best mark"));
    }

    [Fact]
    public void HighestGoesByHitsAndShowsAfterARestart()
    {
        Start();
        // Highest goes by hits alone: 3 does not beat 5, but 7 out of 20 does. After a restart its
        // misses show as 20 − 7 = 13, and the three games played leave x7 lives.
        Game(5, 10);
        Game(3, 3);
        Assert.Equal("5", Text("highest hits"));
        Game(7, 20);
        Assert.True(On("highest best mark") && On("ticker tape"));
        Start();
        Assert.Equal("7", Text("highest hits"));
        Assert.Equal("13", Text("highest misses"));
        Assert.Equal("x7", Text("lives"));
    }

    [Fact]
    public void SharingPanelComesOnlyForABestAtFullPercentage()
    {
        Start();
        // 9/10 is a new best, shown by the ticker tape, but only the 10/10 best brings the sharing
        // panel.
        Game(9, 10);
        Assert.True(On("ticker tape"));
        Assert.False(On("sharing panel"));
        Game(10, 10);
        Assert.True(On("sharing panel"));
    }

    [Fact]
    public void InterstitialOnEveryEighthGameNeverWithAdsRemoved()
    {
        Start();
        // Seven games bring no interstitial, and the eighth brings one.
        for (int i = 0; i < 7; i++) Game(1, 2);
        Assert.Equal(0, Logged("interstitial shown"));
        Game(1, 2);
        Assert.Equal(1, Logged("interstitial shown"));
        // Pref resets Engine, which clears Engine.log, so the count below covers only the games
        // played with ads removed.
        Pref("RemoveAds", 1);
        Start();
        Assert.False(AppLovinManager.instance.bannerShown);
        Assert.False(On("noads"));
        for (int i = 0; i < 8; i++) Game(1, 2);
        Assert.Equal(0, Logged("interstitial shown"));
    }

    [Fact]
    public void OutOfLivesShowsTheCountdownAndTheVideoButton()
    {
        Pref("Lives", 1);
        Start();
        // Game(0, 0) spends the last saved life. The countdown is expected to be just under two
        // hours, with the last seconds digit left free for the frames already run.
        Game(0, 0);
        Assert.False(On("play icon"));
        Assert.True(On("out of lives holder") && On("video"));
        Assert.Matches(@"^01 : 59 : 5\d$", Text("countdown"));
        Assert.Equal(0, gm.livesActual);
    }

    [Fact]
    public void CountdownThatHasEndedRefillsLives()
    {
        Pref("Lives", 0);
        // This futureTime lies one second in the past, written in the current culture's DateTime
        // format, so at start it counts as an ended countdown and the lives refill to 10.
        Pref("futureTime", DateTime.Now.AddSeconds(-1).ToString());
        Start();
        Assert.Equal(10, PlayerPrefs.GetInt("Lives", 0));
        Assert.Equal("x10", Text("lives"));
        Assert.True(On("play icon"));
        Assert.False(On("out of lives holder"));
    }

    [Fact]
    public void LanguageButtonSwitchesEveryLabelAndIsSaved()
    {
        Start();
        // With no saved index, one press is expected to switch to Spanish and save index 1.
        Press("language");
        Assert.Equal("Spanish flag", Find<LocalisationManager>().languageButtonImage.sprite.name);
        Assert.Equal("Jugar", Text("play icon label"));
        Assert.Equal("Mejor", Text("best label"));
        Assert.Equal(1, PlayerPrefs.GetInt("languageIndex", 0));
    }

    [Fact]
    public void LanguageWrapsToTheFirst()
    {
        // Index 2 is the last language, since one press from it wraps to English.
        Pref("languageIndex", 2);
        Start();
        Press("language");
        Assert.Equal("English flag", Find<LocalisationManager>().languageButtonImage.sprite.name);
        Assert.Equal("Highest", Text("highest label"));
    }

    [Fact]
    public void TitlesPanelShowsTheTitleForTheHighestHits()
    {
        // A highest of 30 hits is expected to give the title Sprinter, and a second press of the
        // same button hides the panel.
        Pref("highestBlocksHit", 30);
        Start();
        Press("titles");
        Assert.Equal("Sprinter", Text("title"));
        Assert.Equal("30", Text("highest score"));
        Press("titles");
        Assert.False(On("titles panel"));
    }

    [Fact]
    public void MusicResumesWhereItStopped()
    {
        // Start(5) leaves about 3 s of menu music after the roughly 2 s splash, and 156 frames of
        // play give 2.6 s, so each track is expected to resume near where it stopped.
        Start(5);
        gm.bombChance = 100;
        Press("play");
        Engine.Run(2.6f);
        Assert.InRange(From("menu music"), 2.9f, 3.1f);
        Press("play");
        Assert.InRange(From("play music"), 2.4f, 2.6f);
        // One button click is logged for each press.
        Assert.Equal(2, Logged("sfx plays one shot button click"));
    }

    static float From(string clip)
    {
        // Takes the last log line for the clip and parses the seconds after "from" with the
        // invariant culture, which matches the dot in the pattern.
        string line = Engine.log.Last(l => l.Contains("plays " + clip + " from"));
        return float.Parse(Regex.Match(line, @"from ([\d.]+) s").Groups[1].Value, CultureInfo.InvariantCulture);
    }

    [Fact]
    public void TimerCountsAndShowsMinutesSecondsHundredths()
    {
        Start();
        Press("play");
        TimerCounting timer = Find<TimerCounting>();
        // Before any frame the timer text uses dots. After 73 frames (73/60 = 1.2167 s) it shows 1
        // second and 21 hundredths with spaced colons. After DeActive, a further second must leave
        // the counter unchanged.
        timer.Activate();
        Assert.Equal("00.00.00", Text("timer"));
        Engine.Run(73 / 60f);
        Assert.Equal("00 : 01 : 21", Text("timer"));
        Assert.Equal(Text("timer"), timer.ReturnFormatedTime());
        timer.DeActive();
        Engine.Run(1);
        Assert.Equal(73 / 60f, timer.ReturnCounter(), 3);
    }

    [Fact]
    public void ScrollersWrapPastOneAndTheImageIsDirtiedEachFrame()
    {
        Start();
        Press("play");
        Material ground = gm.scrollers[1].GetComponent<Renderer>().material;
        // One frame takes the offset from 0.985 to 0.995, a step of 0.01. The next frame would
        // pass 1, and the offset is expected to wrap to exactly 0 rather than 0.005.
        ground.mainTextureOffset = new Vector2(0.985f, 0);
        Engine.Frame();
        Assert.Equal(0.995f, ground.mainTextureOffset.x, 4);
        Engine.Frame();
        Assert.Equal(0, ground.mainTextureOffset.x);
        // The image's vertices are dirtied once per frame, so 10 frames add 10.
        Image image = Find<dirty>().GetComponent<Image>();
        int dirtied = image.verticesDirtied;
        Engine.Run(10 / 60f);
        Assert.Equal(dirtied + 10, image.verticesDirtied);
    }
}
