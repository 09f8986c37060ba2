/*
 * Drives the main menu. It signs in through Google Play Games, shows the stored high score, and
 * swaps between the main, instruction, settings and quit panels. It also keeps the BtnSound and
 * BGMusic PlayerPrefs flags in step with the sound and music objects and their toggle buttons. The
 * gameplay script reads BtnSound to mute its audio, where 0 means off. The UserAuth flag stores
 * the last sign-in result, so the leaderboard and achievement buttons can skip a second sign-in.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
public class MainMenuScript : MonoBehaviour {
	
	public GameObject MusicON,MusicOFF,SoundON,SoundOFF,QuitPanel,MainPanel,inst_btn;
    public GameObject Sound,Music;
    public Text HighScoreText;
    public GameObject LoadingText, InstructionPanel;
	bool instCheck;
    
    void Awake()
    {
        // Time may still be frozen from a pause or an Escape press during gameplay.
        Time.timeScale = 1f;
		AdmobAd.Instance().LoadInterstitialAd(true);
		// Both flags are set to 1 on every menu load, so sound and music start switched on
		// whenever this scene opens.
		PlayerPrefs.SetInt("BtnSound", 1);
        PlayerPrefs.SetInt("BGMusic", 1);
    }
    void Start()
    {
		PlayGamesPlatform.Activate();
		// Time.time counts from app start, so the automatic sign-in only happens when the menu
		// opens within the first 10 seconds; later visits to the menu skip it.
		if(Time.time < 10.0f){
			Social.localUser.Authenticate((bool success) => {
				if(success){
					PlayerPrefs.SetInt("UserAuth", 1);
				}
				else{
					PlayerPrefs.SetInt("UserAuth", 0);
				}
			});
		}
		if(GoogleAnalytics.instance){ 
			GoogleAnalytics.instance.LogScreen("Main Menu"); 
		}
		HighScoreText.text = PlayerPrefs.GetInt("HighScore").ToString();
		// instCheck starts true, so the first Setting_Fnc call shows the settings toggles.
		instCheck = true;
	}
    void Update()
    {
		if(Input.GetKey(KeyCode.Escape)){
			MainPanel.SetActive(false);
			InstructionPanel.SetActive(false);
			QuitPanel.SetActive(true);
		}//if
    }
	
	public void Start_GamePlay_Fnc()
	{
        HighScoreText.enabled = false;
        LoadingText.SetActive(true);
        Application.LoadLevel("Scene1");
	}
	
	public void MusicON_Fnc()
	{
        // Writing 0 here turns background music off; MusicOFF_Fnc writes 1 and reverses each of
        // these changes.
        PlayerPrefs.SetInt("BGMusic", 0);
        Music.SetActive(false);
		MusicON.SetActive(false);
		MusicOFF.SetActive(true);
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void MusicOFF_Fnc()
	{
        PlayerPrefs.SetInt("BGMusic", 1);
        Music.SetActive(true);
		MusicOFF.SetActive(false);
		MusicON.SetActive(true);
	}
	
	public void SoundON_Fnc()
	{
        PlayerPrefs.SetInt("BtnSound", 0);
        Sound.SetActive(false);
		SoundON.SetActive(false);
		SoundOFF.SetActive(true);
	}
	
	public void SoundOFF_Fnc()
	{      
        PlayerPrefs.SetInt("BtnSound", 1);
		Sound.SetActive(true);
        SoundOFF.SetActive(false);
		SoundON.SetActive(true);
	}
	
	public void Instruction_Fnc()
	{
        MainPanel.SetActive(false);
        InstructionPanel.SetActive(true);
	}
	
	public void BackfromInstr_Fnc()
	{
        InstructionPanel.SetActive(false);
        MainPanel.SetActive(true);
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void Yes_Fnc()
	{
        Application.Quit();
	}
	
	public void No_Fnc()
	{
		QuitPanel.SetActive(false);
		MainPanel.SetActive(true);
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void RateUs_Fnc()
	{
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bikerider");
	}
	
	public void MoreGames()
	{
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

    public void Setting_Fnc()
	{
       
        // Each call flips instCheck. One call shows the toggles that match the stored flags, plus
        // inst_btn; the next call hides all four toggles and inst_btn.
        if (instCheck)
        {
            if (PlayerPrefs.GetInt("BtnSound") == 0)
            {
                SoundON.SetActive(false);
                SoundOFF.SetActive(true);
                Sound.SetActive(false);
            }
            else
            {
                SoundOFF.SetActive(false);
                SoundON.SetActive(true);
                Sound.SetActive(true);
            }
            if (PlayerPrefs.GetInt("BGMusic") == 0)
            {
                MusicON.SetActive(false);
                MusicOFF.SetActive(true);
                Music.SetActive(false);
            }
            else
            {
                MusicOFF.SetActive(false);
                MusicON.SetActive(true);
                Music.SetActive(true);
            }
            inst_btn.SetActive(true);
            instCheck = false;
        }
        else
        {
            MusicON.SetActive(false);
            MusicOFF.SetActive(false);
            SoundON.SetActive(false);
            SoundOFF.SetActive(false);
            inst_btn.SetActive(false); 
            instCheck = true;
        }
	}
    #region GPGS Code
	public void LeadBoard_Fnc()
	{
		// A cached 1 skips sign-in. Otherwise sign-in is attempted, the leaderboard opens only on
		// success, and the result is cached either way.
		if(PlayerPrefs.GetInt("UserAuth") == 1){
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
		}else{
			Social.localUser.Authenticate((bool success) => {
				if(success){
					PlayerPrefs.SetInt("UserAuth", 1);
					GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
				}
				else{
					PlayerPrefs.SetInt("UserAuth", 0);
				}
			});
		}
	}
	
	public void Achievements_Fnc()
	{
        if (PlayerPrefs.GetInt("UserAuth") == 1) {
            Social.ShowAchievementsUI();
		}else{
			Social.localUser.Authenticate((bool success) => {
				if(success){
					PlayerPrefs.SetInt("UserAuth", 1);
					Social.ShowAchievementsUI();
				}else{
					PlayerPrefs.SetInt("UserAuth", 0);
				}
			});
		}
	}
    #endregion
}
