/*
 * Runs one gameplay round and its screens. Start clears the crash count, activates the level
 * chosen in PlayerPrefs and shows the objective. OK_ButtonPressed starts a real-time countdown
 * that then shows the controls, starts the timer and enables the level's enemy cars. When
 * Collider_Script ends the round, generateCrashReport animates the GameConstants stats, computes
 * the payout, credits coins and opens the complete or failed screen. Other handlers cover pause,
 * restart, navigation, rating and a rotating interstitial ad.
 */
using System.Collections;
using System.Collections.Generic;
using ArbazTools.SoundManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



// **************************************************IMPORTANT**************************************************
// ***********************************THIS SCRIPT CAN ONLY WORK WITH ADS INITIALIZER*********************************

public class GamePlayScript : MonoBehaviour
{

    #region CANVAS VARIABLES
    [Header("Canvas Stuff")]
    public GameObject gpButtons;
    public GameObject levelfailScreen;
    public GameObject levelcompleteScreen, pauseScreen, objectiveScreen, rateScreen, Coins, Timer,countDown,CrashResults;
    #endregion

    #region SOUNDS

    [Header("Sounds Stuff")]
    public AudioClip buttonclickSound;
    public AudioClip levelfailedSound;
    public AudioClip levelcompleteSound;
    public AudioClip pauseSound;
    public AudioClip gpSound;
    #endregion

    #region LEVELSVARIABLES

    [Header("Levels Stuff")]
    public GameObject[] Levels;
    public int selectedLevelPlayerPrefs;
    public int unlockedLevelPlayerPrefs;
    #endregion

    /// <summary>
    /// Set in Awake so level and car scripts can reach this object from their own Start and
    /// collision handlers.
    /// </summary>
    public static GamePlayScript _instance;
    #region LEVELCOMPLETEANDFAIL
    public bool levelcompleteTest = false;
    public bool levelfailTest = false;
    bool levelcompletefail;
    #endregion

    [Header("Advertisement Stuff")]
    public bool showBannerAd;

    private void Awake()
    {
        _instance = this;

    }
    public void generateCrashReport()
    {
        StartCoroutine(showNum());
    }

    IEnumerator showNum()
    {
        // This first wait uses scaled time, unlike the real-time waits that follow.
        yield return new WaitForSeconds(10);
        // The lookups by name expect TimeTaken, CarsCrashed, Collision, MoneyRequired and
        // MoneyEarned children under CrashResults, each with its Text on its first child.
        CrashResults.SetActive(true);
        // Each counter counts up in fixed real-time steps and then writes the exact value, so a
        // fractional part dropped by the int cast still shows at the end.
        for (int i = 1; i <= (int)GameConstants.timeVal; i++)
        {
            yield return new WaitForSecondsRealtime(0.01f);
            CrashResults.transform.Find("TimeTaken").transform.GetChild(0).GetComponent<Text>().text = i.ToString();
        }
        CrashResults.transform.Find("TimeTaken").transform.GetChild(0).GetComponent<Text>().text = GameConstants.timeVal.ToString();
        yield return new WaitForSeconds(0.2f);
        // This loop starts at 0 and includes the total, so zero crashed cars still displays 0.
        for (int i = 0; i <= GameConstants.totalCarsCrashed; i++)
        {
            yield return new WaitForSecondsRealtime(0.2f);
            CrashResults.transform.Find("CarsCrashed").transform.GetChild(0).GetComponent<Text>().text = i.ToString();
        }
        CrashResults.transform.Find("CarsCrashed").transform.GetChild(0).GetComponent<Text>().text = GameConstants.totalCarsCrashed.ToString();
        yield return new WaitForSecondsRealtime(0.2f);
        for (int i = 0; i <= (int)GameConstants.maxCollisionMagnitude; i++)
        {
            yield return new WaitForSecondsRealtime(0.05f);
            CrashResults.transform.Find("Collision").transform.GetChild(0).GetComponent<Text>().text = i.ToString();
        }
        CrashResults.transform.Find("Collision").transform.GetChild(0).GetComponent<Text>().text = GameConstants.maxCollisionMagnitude.ToString();
        yield return new WaitForSecondsRealtime(0.2f);
        CrashResults.transform.Find("MoneyRequired").transform.GetChild(0).GetComponent<Text>().text = GameConstants.moneyRequired.ToString();
        yield return new WaitForSecondsRealtime(0.5f);
        // Shows the inputs of the formula before they are replaced by the computed total.
        CrashResults.transform.Find("MoneyEarned").transform.GetChild(0).GetComponent<Text>().text = GameConstants.timeVal.ToString() + "*" + GameConstants.totalCarsCrashed.ToString() + "*" + GameConstants.maxCollisionMagnitude.ToString() + "+" + GameConstants.totalMoneyEarned;
        // The payout is time times magnitude times cars, plus the level's starting crash money,
        // with time and magnitude truncated to ints. For time 12, magnitude 5.7, 3 cars and 500,
        // it is 12*5*3+500 = 680, and the shared field is overwritten with that total.
        int totalEarned = ((int)GameConstants.timeVal) * ((int)GameConstants.maxCollisionMagnitude) * GameConstants.totalCarsCrashed + GameConstants.totalMoneyEarned;
        Debug.Log("The value of a is : " + totalEarned);
        GameConstants.totalMoneyEarned = totalEarned;
        yield return new WaitForSecondsRealtime(0.2f);
        CrashResults.transform.Find("MoneyEarned").transform.GetChild(0).GetComponent<Text>().text = GameConstants.totalMoneyEarned.ToString();
        // A pass credits only the surplus over the requirement. With 1000 stored coins, 1300
        // earned and 1000 required, the new balance is 1300.
        if (GameConstants.totalMoneyEarned >= GameConstants.moneyRequired)
        {
            PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS", GameConstants._TotalCoins) + GameConstants.totalMoneyEarned - GameConstants.moneyRequired);
            resetCoins();
            CrashResults.transform.Find("MoneyEarned").transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.green;
            // Blinks the green total five times, one real-time second per blink, before the
            // complete screen opens.
            for (int i = 0; i < 5; i++)
            {
                CrashResults.transform.Find("MoneyEarned").transform.GetChild(0).gameObject.SetActive(false);
                yield return new WaitForSecondsRealtime(0.5f);
                CrashResults.transform.Find("MoneyEarned").transform.GetChild(0).gameObject.SetActive(true);
                yield return new WaitForSecondsRealtime(0.5f);
            }
            yield return new WaitForSecondsRealtime(2f);
            CrashResults.SetActive(false);
            LevelComplete();
        }
        else
        {
            CrashResults.transform.Find("MoneyEarned").transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.red;
            yield return new WaitForSecondsRealtime(2f);
            CrashResults.SetActive(false);
            LevelFailed();
        }
    }

    // SPAWNS SELECTED LEVEL
    public void startLevel()
    {
        // Defaults to 1, and the stored number is used directly as the array index.
        selectedLevelPlayerPrefs = PlayerPrefs.GetInt("SelectedLevel", 1);

        // Deactivates every level first so only the selected one stays active. Activating it lets
        // its LevleHandler place the player car and push its settings.
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].SetActive(false);
        }

        Levels[selectedLevelPlayerPrefs].SetActive(true);

    }


    // Use this for initialization
    void Start()
    {
        // The crash count is static and survives scene reloads, so each round clears it here.
        GameConstants.totalCarsCrashed = 0;
        startLevel();
        Time.timeScale = 1f;
        // Level 1 gets a tutorial objective; every other level gets a generic one.
        if (selectedLevelPlayerPrefs == 1)
            showObjectiveScreen("Lets start! Your first task is to crash the car with your car.");
        else
            showObjectiveScreen("Crash the maximum cars you can. Have fun!");

        if (showBannerAd)
        {
            AdsInitializerMainScript.showAdmobBannerView();
        }
    }

    public void startLevelStuff()
    {
        // Called only after the countdown, so enemy cars stay inactive while the objective and the
        // countdown are on screen.
        Levels[selectedLevelPlayerPrefs].gameObject.GetComponent<LevleHandler>().enableEnemyCars();
    }

    // Playing timer
    public void playTimer()
    {
        gameObject.GetComponent<Timer>().stop = false;
    }
    // Stopping Timer
    public void stopTimer()
    {
        gameObject.GetComponent<Timer>().stop = true;
    }
    // Getting Time Value
    public float getTime()
    {
        // Rounded to a whole number; this is the time the crash report stores and displays.
        return Mathf.Round(gameObject.GetComponent<Timer>().time);
    }
    public void setTimer(float f)
    {
        gameObject.GetComponent<Timer>().time = f;
    }
    // Update is called once per frame
    void Update()
    {
        // levelcompletefail makes LevelComplete or LevelFailed run only once for the test flags.
        if (levelcompleteTest && !levelcompletefail)
        {
            LevelComplete();
            levelcompletefail = true;
        }
        if (levelfailTest && !levelcompletefail)
        {
            LevelFailed();
            levelcompletefail = true;
        }
    }

    public void Pause()
    {
        SoundManager.PauseAllMusic();
        // Slows time nearly to zero instead of setting it to 0, and stops the timer; Resume
        // restores both.
        Time.timeScale = 0.0001f;
        SoundManager.PlaySound(pauseSound);
        Debug.Log("GamePaused");
        stopTimer();
       
        pauseScreen.SetActive(true);
        showAds();
    }

    public void Restart()
    {
        SoundManager.PlayUISound(buttonclickSound);
        DPLoadScreen.Instance.LoadLevel("_GamePlay", false, "LoadScreen");
    }

    public void Resume()
    {  
        playTimer();
        SoundManager.PlayUISound(buttonclickSound);
        SoundManager.StopAllSounds();
        SoundManager.ResumeAllMusic();
        Time.timeScale = 1f;
        pauseScreen.SetActive(false);
    }
    public void Home()
    {
        SoundManager.PlayUISound(buttonclickSound);
        DPLoadScreen.Instance.LoadLevel("_MainMenu", false, "LoadScreen");
    }
    public void NextLevel()
    {
        SoundManager.PlayUISound(buttonclickSound);
        // Stores the incremented level first. The check below uses the field read at Start, so
        // finishing level 7 of 7 returns to the main menu, while finishing level 3 reloads
        // gameplay for level 4.
        PlayerPrefs.SetInt("SelectedLevel", PlayerPrefs.GetInt("SelectedLevel", 1) + 1);

        if (GameConstants._TotalLevels <= selectedLevelPlayerPrefs)
        {

            DPLoadScreen.Instance.LoadLevel("_MainMenu", false, "LoadScreen");
        }
        else
        {

            DPLoadScreen.Instance.LoadLevel("_GamePlay", false, "LoadScreen");
        }

    }

    public void LevelComplete()
    {
      
        SoundManager.StopAllMusic();
        SoundManager.PlaySound(levelcompleteSound);
        unlockedLevelPlayerPrefs = PlayerPrefs.GetInt("UnlockedLevels");
        // Raises the unlocked count only when the furthest unlocked level is being played, so
        // replaying an earlier level unlocks nothing; with unlocked 3 and selected 3 the count
        // becomes 4.
        if (unlockedLevelPlayerPrefs <= selectedLevelPlayerPrefs)
        {
            PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 1) + 1);
        }
        levelcompleteScreen.SetActive(true);
        showAds();
    }

    public void LevelFailed()
    {
        stopTimer();
        SoundManager.StopAllMusic();
        SoundManager.PlaySound(levelfailedSound);
        levelfailScreen.SetActive(true);
        showAds();
    }

    public void hideGPButtons()
    {
        gpButtons.SetActive(false);
    }
    public void showGPButtons()
    {
        gpButtons.SetActive(true);
    }

    /// <summary>
    /// Disables Coins now and re-enables it after a brief real-time wait, so CoinsText.OnEnable
    /// runs again and counts up to the new stored balance.
    /// </summary>
    public void resetCoins()
    {
        Coins.SetActive(false);
        StartCoroutine(delayCoins());

    }

    IEnumerator delayCoins()
    {
        yield return new WaitForSecondsRealtime(0.01f);
        Coins.SetActive(true);

    }
    public void showObjectiveScreen(string s)
    {
        hideGPButtons();
        // Expects the message Text on the first child of objectiveScreen's first child.
        objectiveScreen.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = s;
        objectiveScreen.SetActive(true);
    }
    public void showObjectiveScreen()
    {
        hideGPButtons();
        objectiveScreen.SetActive(true);

    }
    public void OK_ButtonPressed()
    {
        SoundManager.PlayMusic(gpSound);
        SoundManager.PlayUISound(buttonclickSound);
        objectiveScreen.SetActive(false);
        StartCoroutine(startCountDownTimer(3));
        Coins.SetActive(true);
    }

    IEnumerator startCountDownTimer(int time)
    {
        countDown.SetActive(true);
        countDown.GetComponent<Text>().text = "On Your Mark!";
        yield return new WaitForSecondsRealtime(1f);
        countDown.GetComponent<Text>().text = "3";
        yield return new WaitForSecondsRealtime(1f);
        countDown.GetComponent<Text>().text = "2";
        yield return new WaitForSecondsRealtime(1f);
        countDown.GetComponent<Text>().text = "1";
        yield return new WaitForSecondsRealtime(1f);
        countDown.GetComponent<Text>().text = "Start";
        yield return new WaitForSecondsRealtime(1f);
        // The order matters: controls and timer return only after "Start" has shown, and then the
        // enemy cars are released.
        showGPButtons();
        countDown.SetActive(false);
        playTimer();
        startLevelStuff();
    }
    public void showRateScreen()
    {
        SoundManager.PauseAllMusic();
        SoundManager.PlaySound(levelcompleteSound);
        rateScreen.SetActive(true);
    }
    public void Rate()
    {
        SoundManager.PlayUISound(buttonclickSound);
        Application.OpenURL(GameConstants._RateUs);
        rateScreen.SetActive(false);
    }
    public void NotNow()
    {
        SoundManager.PlayUISound(buttonclickSound);
        rateScreen.SetActive(false);
    }
    public void showAds()
    {
        // The stored Ads value cycles 0, 1, 2 through three interstitial providers and persists
        // across sessions. Any other stored value shows no ad and is left unchanged.
        switch (PlayerPrefs.GetInt("Ads", 0))
        {
            case 0:
                {
                    Debug.Log("Unity Ad shown");
                    AdsInitializerMainScript.showUnityAds();
                    PlayerPrefs.SetInt("Ads", 1);
                    break;
                }
            case 1:
                {
                    Debug.Log("Admob Ad shown");
                    AdsInitializerMainScript.showAdmobInter();
                    PlayerPrefs.SetInt("Ads", 2);
                    break;
                }
            case 2:
                {
                    AdsInitializerMainScript.showChartBoostInterstitial();
                    Debug.Log("Chartboost Ad shown");
                    PlayerPrefs.SetInt("Ads", 0);
                    break;
                }
        }

    }
}
