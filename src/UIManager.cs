/*
 * Drives the game's UI panels through Animator parameters and turns button clicks into
 * EventManager events. Awake subscribes handlers: a restart resets the high-score check and hides
 * the game-over dialog, game over fills and shows that dialog, pause hides the score and fills the
 * pause text, and a viewed ad closes game over and resumes. Update shows the live score and fires
 * the new-high-score trigger once per run.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Animator pauseDialogAnimator;
    public Animator newHighScoreAnimator;
    public Animator gameOverDialogAnimator;
    public Animator mainMenuAnimator;
    public Animator aboutAnimator;
    public Animator buttonContinueAnimator;

    public Button buttonSoundPause;
    public Button buttonSoundMainMenu;

    public Texture textureSoundOn;
    public Texture textureSoundOff;

    public Text textScore;
    public Text gameOverTextResult;
    public Text pauseTextResult;

    private int scoreRecord;
    /// <summary>
    /// Set once the new-high-score animation has fired this run, so the trigger is not repeated
    /// each frame; Init clears it.
    /// </summary>
    private bool highScoreToggle;
    private bool gamePaused;
    
    void Awake()
    {
        Init();

        EventManager.GameRestarted.Subscribe( () =>
        {
            Init();
            PlayGameOverExitAnimation();
            ButtonContinueAnimationSetState(false);
        } );

        EventManager.GameOver.Subscribe( () =>
        {
            gameOverTextResult.text = GetResult();
            PlayGameOverEntryAnimation();
        } );

        EventManager.GamePaused.Subscribe( () =>
        {
            gamePaused = true;
            pauseTextResult.text = GetResult();
        } );
        EventManager.GameResumed.Subscribe( () => gamePaused = false );

        // Either ad outcome ends the Continue button's loading state that ButtonContinueOnClick
        // turned on.
        EventManager.AdvertisingFailedToLoad.Subscribe( () => ButtonContinueAnimationSetState(false) );

        EventManager.AdvertisingLoaded.Subscribe( () => ButtonContinueAnimationSetState(false) );

        // A viewed ad continues the run: the game-over dialog closes and GameResumed is published,
        // which also clears gamePaused through the handler above.
        EventManager.AdvertisingViewed.Subscribe( () =>
        {
            PlayGameOverExitAnimation();
            EventManager.GameResumed.Publish();
        } );

        // The default of 1 means sound counts as on when the key was never saved.
        int sound = PlayerPrefs.GetInt("sound", 1);
        SetSoundButtonTexture(sound == 1);

        OpenMainMenuButtonOnClick(); // menu is needed
    }

    void Init ()
    {
        // A missing key gives 0, which turns off the new-high-score check in Update.
        scoreRecord = PlayerPrefs.GetInt("score_record");
        highScoreToggle = false;
    }

    void Update ()
    {
        int score = ScoresManager.instance.GetTotalScore();
        
        // The score text is blank while paused or while the score is 0.
        textScore.text = score > 0 && !gamePaused ? score.ToString() : string.Empty;

        // Fires only when an earlier record exists and is strictly beaten; with a record of 50, a
        // score of 50 does nothing and 51 fires once.
        if (scoreRecord > 0 && scoreRecord < ScoresManager.instance.GetTotalScore() && !highScoreToggle)
        {
            highScoreToggle = true;
            newHighScoreAnimator.SetTrigger("Activate");
        }
    }

    public void PlayPauseEntryAnimation ()
    {
        // Publishing GamePaused reaches the Awake handler, which sets gamePaused and fills
        // pauseTextResult.
        EventManager.GamePaused.Publish();
        pauseDialogAnimator.SetBool("Pause", true);
    }

    public void PlayPauseExitAnimation ()
    {
        EventManager.GameResumed.Publish();
        pauseDialogAnimator.SetBool("Pause", false);
    }

    public void PlayGameOverEntryAnimation ()
    {
        gameOverDialogAnimator.SetBool("Start", true);
    }

    public void PlayGameOverExitAnimation ()
    {
        gameOverDialogAnimator.SetBool("Start", false);
    }

    public void PlayMainMenuEntryAnimation ()
    {
        mainMenuAnimator.SetBool("Active", true);
    }

    public void PlayMainMenuExitAnimation ()
    {
        mainMenuAnimator.SetBool("Active", false);
    }

    public void AboutAnimationSetState (bool toggle)
    {
        aboutAnimator.SetBool("Active", toggle);
    }

    public void ButtonContinueAnimationSetState (bool toggle)
    {
        buttonContinueAnimator.SetBool("Loading", toggle);
    }

    void SetSoundButtonTexture (bool isSoundEnabled)
    {
        buttonSoundPause.GetComponent<RawImage>().texture = isSoundEnabled ? textureSoundOn : textureSoundOff;
        buttonSoundMainMenu.GetComponent<RawImage>().texture = isSoundEnabled ? textureSoundOn : textureSoundOff;
    }

    string GetResult()
    {
        // Fills the localized result_descr template with MaxScore as argument 0 and Distance as
        // argument 1.
        return string.Format(
            LocalizationManager.Instance.GetLocalizedValue("result_descr"),
            ScoresManager.MaxScore,
            ScoresManager.Distance);
    }

    public void SoundButtonOnClick ()
    {
        // Only reads the stored value and publishes SoundOff or SoundOn; this method does not
        // write PlayerPrefs.
        int sound = PlayerPrefs.GetInt("sound", 1);
        if (sound == 1)
        {
            sound = 0;
            EventManager.SoundOff.Publish();
        }
        else
        {
            sound = 1;
            EventManager.SoundOn.Publish();
        }
        SetSoundButtonTexture(sound == 1);
    }

    public void RestartButtonOnClick ()
    {
        EventManager.GameRestarted.Publish();
    }

    public void OpenMainMenuButtonOnClick ()
    {
        // Leaving from the pause dialog first resumes, so GameResumed is published and the dialog
        // closes before the menu opens.
        if (pauseDialogAnimator.GetBool("Pause"))
        {
            PlayPauseExitAnimation();
        }

        EventManager.MainMenuOpened.Publish();

        PlayMainMenuEntryAnimation();
    }

    public void PlayButtonOnClick ()
    {
        // Starts a run through the same GameRestarted event as the restart button.
        EventManager.GameRestarted.Publish();
        PlayMainMenuExitAnimation();
    }

    public void RateGoodButtonOnClick()
    {
        Application.OpenURL("market://details?id=com.example.runner");
    }

    public void RateBadButtonOnClick()
    {
        string mailto = "feedback@mail.example";
        string subject = MyEscapeURL("Geometry Runner Feedback");

        Application.OpenURL("mailto:" + mailto + "?subject=" + subject);
    }

    private string MyEscapeURL(string url)
    {
        // EscapeURL turns spaces into '+' and a literal '+' into %2B, so this Replace affects only
        // spaces, which mailto subjects need as %20.
        return WWW.EscapeURL(url).Replace("+","%20");
    }

    public void ShareButtonOnClick()
    {
        // Builds an Android ACTION_SEND intent with the plain-text share content and starts it
        // from Unity's current activity; AndroidJavaClass needs an Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");        
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent"); 	
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), 
            string.Format(LocalizationManager.Instance.GetLocalizedValue("share_content"), ScoresManager.MaxScore, ScoresManager.Distance));     
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");     
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        
        currentActivity.Call("startActivity", intent);
    }

    public void ButtonContinueOnClick()
    {
        // The loading state stays on until an advertising event clears it.
        ButtonContinueAnimationSetState(true);
        EventManager.AdvertisingRequested.Publish();
    }
}
