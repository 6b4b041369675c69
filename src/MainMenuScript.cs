/*
 * Runs the main menu. Start plays the menu music, shows one interstitial ad, displays the saved
 * coin total and restores the saved sound setting. The button handlers switch between the main
 * menu, a second menu panel and the level selection panel, and each plays a click sound first.
 * Level selection enables only the unlocked level cards, and playLevel records the chosen level
 * before loading the gameplay scene. Settings and progress persist across scenes through the
 * PlayerPrefs keys "Sound", "COINS", "UnlockedLevels", "SelectedLevel" and "Ads".
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{

    #region Variables
    public GameObject _MMobject, _LSSobject, _COINSobject, _SSobject;
    public GameObject[] _LEVELcards;
    
    public AudioClip mmSound;
    public AudioClip buttonClick;
    
    bool inLevelSelection;
    int totalCoins;

    public GameObject Sound_On_Button;
    public GameObject Sound_Off_Button;
    public GameObject MM_Stuff;
    public GameObject SS_Stuff;
    #endregion

    void Start() 
    {
		AllevanTools.SoundManager.SoundManager.PlayMusic(mmSound);
		showAds();

        initializeCoins();

        // The default of 1 means sound starts on when nothing is saved, and any stored value other
        // than 0 counts as on.
        if(PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            disableSound();
        }
        else
        {
            enableSound();
        }

    }

    public void disableSound()
    {
		AllevanTools.SoundManager.SoundManager.globalVolume = 0;

        Sound_Off_Button.SetActive(true);
        Sound_On_Button.SetActive(false);
        // Saving 0 makes the next Start mute the sound again.
        PlayerPrefs.SetInt("Sound",0);
    }

    public void enableSound()
    {
		AllevanTools.SoundManager.SoundManager.globalVolume = 1;

        Sound_Off_Button.SetActive(false);
        Sound_On_Button.SetActive(true);
        PlayerPrefs.SetInt("Sound",1);
    }



    public void SS_Select()
    {

        inLevelSelection = false;
		AllevanTools.SoundManager.SoundManager.PlayUISound(buttonClick);       

        _LSSobject.SetActive(false);

        _SSobject.SetActive(true);
        
        SS_Stuff.SetActive(true);

    }


	#region Initializing Coins
	public void initializeCoins()
	{
		_COINSobject.SetActive(true);

		// GameConstants._TotalCoins is used only when no coin total has been saved yet.
		totalCoins = PlayerPrefs.GetInt("COINS", GameConstants._TotalCoins);

		// The coin label must be the first child of the coin object and carry a Text component.
		_COINSobject.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalCoins.ToString();

	}
	#endregion


	#region Initializing Level Selection Scene
	public void initializeLevelSelection()
	{   
		GameConstants._TotalLevels = _LEVELcards.Length;

		// The default of 1 keeps the first level playable on a new install.
		unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels", 1);


		for(int i=0;i<_LEVELcards.Length;i++)
		{
			// For example, with unlockedLevels at 3, cards 0, 1 and 2 can be clicked and all later
			// cards are disabled.
			if(i < unlockedLevels)
			{
				_LEVELcards[i].gameObject.GetComponent<Button>().interactable = true;
			}
			else
			{
				_LEVELcards[i].gameObject.GetComponent<Button>().interactable = false;
			}
		}
	}
	#endregion



	#region Playing Level Selection
	public void playLevelSelection()
	{
        SS_Stuff.SetActive(false);
        _SSobject.SetActive(false);

        MM_Stuff.SetActive(false);

        inLevelSelection = true;
        
		AllevanTools.SoundManager.SoundManager.PlayUISound(buttonClick);       

		_MMobject.SetActive(false);
			
		_LSSobject.SetActive(true);
			
		// This runs each time the panel opens, so the card states follow any newly unlocked
		// levels.
		initializeLevelSelection();
		

	}
	#endregion



	#region More Apps functionality
	public void moreApps()
	{
		AllevanTools.SoundManager.SoundManager.PlayUISound(buttonClick);       

		Application.OpenURL(GameConstants._MoreApps);
	}
	#endregion

	#region Rate Us functionality
	public void rateUs()
	{
		AllevanTools.SoundManager.SoundManager.PlayUISound(buttonClick);       

		Application.OpenURL(GameConstants._RateUs);
	}
	#endregion

	#region Privacy Policy functionality
	public void privacyPolicy()
	{
		AllevanTools.SoundManager.SoundManager.PlayUISound(buttonClick);       

		Application.OpenURL(GameConstants._PrivacyPolicy);
	}
	#endregion

	#region shows Ads on scene load
	public void showAds()
	{
		// The stored value cycles 0, 1, 2, 0 across calls, so each menu load shows the next of
		// three ad types. A stored value outside 0 to 2 matches no case, so no ad is shown and the
		// value never changes.
		switch (PlayerPrefs.GetInt("Ads",0))
		{
		case 0:
			{
				Debug.Log("Unity Ad shown");
				AdsInitializerMainScript.showUnityAds();
				PlayerPrefs.SetInt("Ads",1);
				
			}
			break;
		case 1:
			{
				Debug.Log ("Admob Ad shown");
				AdsInitializerMainScript.showAdmobInter();
				PlayerPrefs.SetInt("Ads",2);
			}
			break;

		case 2:
			{
			
				AdsInitializerMainScript.showChartBoostInterstitial();
	
				Debug.Log ("Chartboost Ad shown");
				PlayerPrefs.SetInt("Ads",0);
			}
			break;
		}
	}
	#endregion


	#region Back button functionality
	public void backtoMM()
	{
        MM_Stuff.SetActive(true);
        inLevelSelection = false;
		AllevanTools.SoundManager.SoundManager.PlayUISound(buttonClick);       
        

        _LSSobject.SetActive(false);

        _MMobject.SetActive(true);

	}

	#endregion

	public void playLevel(int i)
	{
        
		AllevanTools.SoundManager.SoundManager.PlayUISound(buttonClick);		

		// The gameplay scene reads this key to learn which level was picked.
		PlayerPrefs.SetInt("SelectedLevel",i);

        DPLoadScreen.Instance.LoadLevel("_GamePlay", false, "LoadScreen");

	}

    /// <summary>
    /// This starts at 1 and is overwritten from PlayerPrefs whenever level selection opens.
    /// </summary>
    private int unlockedLevels = 1;


    // Update is called once per frame
	void Update() 
    {
		
	}
}
