/*
 * Drives the game through one shared Scene and matches the state lines it prints. The constructor
 * zeroes both stored records and presses open main menu and then play before each test. Do
 * captures everything printed during one command: the state line and any URL or Android call the
 * stub prints.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Each job through the start's scene; one serves all, as events and PlayerPrefs are shared.
/// </summary>
public class GameTests
{
    static readonly Scene scene = new Scene();
    /// <summary>
    /// Holds the state printed right after construction, before any test's presses.
    /// </summary>
    static readonly string start = scene.State();

    public GameTests()
    {
        PlayerPrefs.SetInt("score_record", 0);
        PlayerPrefs.SetInt("distance_record", 0);
        Do("OpenMainMenuButtonOnClick");
        Do("PlayButtonOnClick");
    }

    static string Do(string command)
    {
        StringWriter output = new StringWriter();
        // Console output is redirected for each command, so the returned text holds only what this
        // command printed.
        Console.SetOut(output);
        scene.Do(command);
        return output.ToString();
    }

    [Fact]
    public void ColourIsPickedOnStartAndRestartAndAnEmptyListLeavesIt()
    {
        Assert.Matches("colour=(1,0,0|0,0,1) ", start);
        RandomColor random = scene.runner.GetComponent<RandomColor>();
        random.colors = new[] { new Color(0, 1, 0) };
        // With one colour in the list, a restart must pick it; with an empty list, the colour
        // stays.
        Assert.Contains("colour=0,1,0 ", Do("RestartButtonOnClick"));
        random.colors = new Color[0];
        Assert.Contains("colour=0,1,0 ", Do("RestartButtonOnClick"));
    }

    [Fact]
    public void ScoreIsHiddenAtZeroAndWhilePausedAndPauseShowsTheResult()
    {
        // A distance of 0.5 truncates to 0, and the score text is then expected to be empty.
        Assert.Contains("score= ", Do("run 0.5"));
        Assert.Contains("score=3 ", Do("run 3"));
        string paused = Do("PlayPauseEntryAnimation");
        Assert.Contains("pauseDialogAnimator.Pause", paused);
        Assert.Contains("pause: Score 3, distance 3 m |", paused);
        // While paused, the score stays hidden, and leaving the pause clears every Pause flag.
        Assert.Contains("score= ", Do("run 4.5"));
        Assert.DoesNotContain("Animator.Pause", Do("PlayPauseExitAnimation"));
    }

    [Fact]
    public void GameOverStoresBeatenRecordsAndTheNextRunsNoticeFiresOnceOnPassingThem()
    {
        Do("run 6");
        Assert.Contains("gameOverDialogAnimator.Start | over: Score 6, distance 6 m |", Do("gameover"));
        Assert.DoesNotContain("gameOverDialogAnimator", Do("RestartButtonOnClick"));
        scene.manager.newHighScoreAnimator.SetBool("Activate", false);
        // After the game over the record is 6, so reaching 6 does not beat it but 7.5 (distance 7)
        // does. Once the flag is cleared, going on to 9 in the same run must not raise it again.
        Assert.DoesNotContain("Activate", Do("run 6"));
        Assert.Contains("Activate", Do("run 7.5"));
        scene.manager.newHighScoreAnimator.SetBool("Activate", false);
        Assert.DoesNotContain("Activate", Do("run 9"));
        Do("gameover");
        Do("RestartButtonOnClick");
        // This game over comes right after a restart, so its zeroed run leaves both records at 9.
        Do("gameover");
        Assert.Equal(9, PlayerPrefs.GetInt("score_record"));
        Assert.Equal(9, PlayerPrefs.GetInt("distance_record"));
    }

    [Fact]
    public void MainMenuIsOpenAtStartPlayClosesItOpeningItResumesAPausedGameAndAboutOpensAndCloses()
    {
        Assert.Contains("mainMenuAnimator.Active", start);
        Assert.DoesNotContain("mainMenuAnimator", Do("PlayButtonOnClick"));
        Do("PlayPauseEntryAnimation");
        // The lookahead fails on a Pause flag anywhere in the line, so opening the menu must end
        // the pause as well as show the menu.
        Assert.Matches("^(?!.*Animator.Pause).*mainMenuAnimator.Active", Do("OpenMainMenuButtonOnClick"));
        Assert.Contains("aboutAnimator.Active", Do("AboutAnimationSetState true"));
        Assert.DoesNotContain("aboutAnimator", Do("AboutAnimationSetState false"));
    }

    [Fact]
    public void RateOpensTheStoreAndMailAddressesAndShareStartsAnIntentWithScoreAndDistance()
    {
        Assert.StartsWith("open market://details?id=com.example.runner\n", Do("RateGoodButtonOnClick"));
        Assert.Matches(@"^open mailto:feedback@mail\.example\?subject=\w+%20\w+%20Feedback\n", Do("RateBadButtonOnClick"));
        Do("run 4.5");
        // 4.5 truncates to 4, giving 4 points and 4 m. The intent's setup calls appear in its
        // printed text because the stub's Call<T> records each call.
        Assert.Matches(@"startActivity .*ACTION_SEND.*I scored 4 points and ran 4 m!", Do("ShareButtonOnClick"));
    }

    [Fact]
    public void RecordMarkerAppearsOnceARunWithItsLabelEvenWhereFramesStepOverTheRecord()
    {
        int markers = scene.records.children.Count;
        Do("run 6");
        PlayerPrefs.SetInt("distance_record", 5);
        Do("RestartButtonOnClick");
        // Frames at 4.5 and 6 step over the record of 5, and the marker's label is the last record
        // text before the sound part.
        Assert.EndsWith("Record 5 m", Do("run 9").Split(" | sound")[0]);
        Do("RestartButtonOnClick");
        Do("run 6");
        // Passing 5 again in the next run adds a second marker, one per run.
        Assert.Equal(markers + 2, scene.records.children.Count);
    }

    [Fact]
    public void SoundButtonTurnsSoundOffThenOnAgain()
    {
        Assert.EndsWith("sound off volume 0\n", Do("SoundButtonOnClick"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.EndsWith("sound on volume 1\n", Do("SoundButtonOnClick"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
    }

    [Fact]
    public void ContinueAfterAViewedAdResumesAndWithNoVideoTheGameOverDialogStays()
    {
        int resumed = 0;
        EventManager.GameResumed.Subscribe( () => resumed++ );
        Do("gameover");
        Assert.DoesNotMatch("gameOverDialog|Loading", Do("ButtonContinueOnClick"));
        Assert.Equal(1, resumed);
        Advertisement.videoReady = false;
        Do("gameover");
        Assert.Matches("gameOverDialogAnimator.Start (?!.*Loading)", Do("ButtonContinueOnClick"));
        // videoReady is static, so it is set back for the other tests.
        Advertisement.videoReady = true;
    }
}
