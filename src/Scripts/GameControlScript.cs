/*
 * Runs the in-game pause, resume, restart and quit flow. It freezes or restores Time.timeScale,
 * swaps the pause, confirm and game-over panels, and toggles the touch controls and vehicle
 * sounds. Most transitions also show an interstitial ad and then request the next one. The static
 * checkforQuit and checkforPause flags are reset in Start. NO_Fnc reads checkforQuit, along with
 * collision.collideOnce, to choose what to restore when a confirm prompt is declined.
 */
using UnityEngine;

public class GameControlScript : MonoBehaviour {
 
	public GameObject bikeSound,policeCar,BikeStartSound;
    public GameObject sound;
	public GameObject EasyTouchBrake,EasyTouchAccl,EasyTouchWheelie,PausePanel,GameControl,
						RUSurePanel,GameOverPanel;
	
	public static bool checkforQuit,checkforPause;

    void Awake()
    {
        // Pause and Escape set the time scale to 0, and that value survives a scene load, so each
        // load of this scene restarts time here.
        Time.timeScale = 1f;
    }
	
	void Start () {
		if(GoogleAnalytics.instance){ 
			GoogleAnalytics.instance.LogScreen("Game Play"); 
		}
		checkforQuit = false;
		checkforPause = false;

        // A stored 0 means the player turned sounds off in the menu; GetInt also returns 0 when
        // the key is missing.
        if (PlayerPrefs.GetInt("BtnSound") == 0)
        {
            bikeSound.GetComponent<AudioSource>().enabled = false;
            policeCar.GetComponent<AudioSource>().enabled = false;
            BikeStartSound.GetComponent<AudioSource>().enabled = false;
            sound.SetActive(false);
        }

	}
	
	void Update () {
		// GetKey is true on every frame the key is held, so this block can run more than once
		// before the level change takes effect.
		if(Input.GetKey(KeyCode.Escape))
		{
			Time.timeScale = 0f;	
			checkforQuit = true;
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
            Application.LoadLevel("MainMenu");
		}
	}//Update
	
	public void GotoMainMenu_Fnc()
	{
        RUSurePanel.SetActive(true);
        PausePanel.SetActive(false);
        GameOverPanel.SetActive(false);
		AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void Pause_Fnc()
	{
		Time.timeScale = 0f;	
		checkforPause = true;
		PausePanel.SetActive(true);
		GameControl.SetActive(false);
		EasyTouchBrake.SetActive(false);
		EasyTouchAccl.SetActive(false);
		EasyTouchWheelie.SetActive(false);
        bikeSound.GetComponent<AudioSource>().Stop();
        policeCar.GetComponent<AudioSource>().Stop();
        BikeStartSound.GetComponent<AudioSource>().Stop();
		AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void Resume_Fnc()
	{
		Time.timeScale = 1f;
		checkforPause = false;
		PausePanel.SetActive(false);
		GameControl.SetActive(true);
		EasyTouchBrake.SetActive(true);
		EasyTouchAccl.SetActive(true);
		EasyTouchWheelie.SetActive(true);
        bikeSound.GetComponent<AudioSource>().Play();
        policeCar.GetComponent<AudioSource>().Play();
	}
	
	public void Restart_Fnc()
	{
		AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("Scene1");
	}
	
	public void Yes_Fnc()
	{
         Application.LoadLevel ("MainMenu");
	}
	
	public void NO_Fnc()
	{        
        // The first two checks choose the panel to return to: the pause panel while play is still
        // going, and the game-over panel after a crash.
        if (!collision.collideOnce && !checkforQuit)
        {
            PausePanel.SetActive(true);
        }
        if (collision.collideOnce)
        {
            GameOverPanel.SetActive(true);
        }
        // After a quit request, play is resumed in place: time, controls and the bike and police
        // sounds are restored, and the flag is cleared.
        if (checkforQuit)
        {
            Time.timeScale = 1f;
            GameControl.SetActive(true);
            EasyTouchAccl.SetActive(true);
            EasyTouchBrake.SetActive(true);
            EasyTouchWheelie.SetActive(true);
            bikeSound.GetComponent<AudioSource>().Play();
            policeCar.GetComponent<AudioSource>().Play();
            checkforQuit = false;
        }
        RUSurePanel.SetActive(false);
	}
}
