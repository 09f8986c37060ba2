/*
 * Ends a run when the bike hits a Car- or Bus-tagged object or a named side barrier. It clears the
 * static checkAnimation flag that stops movement, scoring and traffic elsewhere. It plays the
 * crash sound and animation once and hides the controls. A coroutine then fills in the results,
 * saves a new high score and shows the game-over panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class collision : MonoBehaviour {

	public GameObject GameOverPanel;
	public GameObject GameControls;
	public GameObject EasyTouchBrake;
	public GameObject EasyTouchAccl;
	public GameObject EasyTouchWheelie;
	public Transform anim;


	/// <summary>
	/// Static flags are read by other scripts; Start resets them so a reloaded scene does not keep
	/// an earlier crash.
	/// </summary>
	public static bool checkAnimation = true;
	public static bool collideOnce;
	private bool check_coll_sound = true;

	public Text ScoreText;
	public Text DistanceText;
	public Text CloseCalls;
	public Text HScoresText;
	public Text DollarsText;
	public Text HScoreLabel;
	
	private int HighScr;
	private int finalScore;
	
	public AudioClip abc;
	void Awake()
	{
	}
	// Use this for initialization
	void Start () {

		finalScore = 0;

		// GetInt returns 0 when HighScore was never saved, so any positive final score counts as
		// new.
		HighScr = PlayerPrefs.GetInt("HighScore");

		checkAnimation = true;
		collideOnce = false;

		check_coll_sound = true;
		

		
	}
	void OnCollisionEnter (Collision other) 
	{
		if(other.gameObject.tag == "Car" || other.gameObject.tag == "Bus" || other.gameObject.name == "RightSide" || other.gameObject.name == "LeftSide" || other.gameObject.name == "RightSide1" || other.gameObject.name == "LeftSide1" )
		{
			
			
			checkAnimation = false;			

			// The crash clip plays only when BtnSound is 1, and at most once per run.
			if(PlayerPrefs.GetInt("BtnSound") == 1 && check_coll_sound)
			{	
				audio.clip = abc;
				audio.Play();
				check_coll_sound = false;
				
			}
			// collideOnce makes the crash animation, control hiding and result coroutine run once,
			// even if more collisions follow.
			if(!checkAnimation && !collideOnce)
			{
				anim.animation.Stop("RUN");
				anim.animation.Stop("DriveLeft");
				anim.animation.Stop("DriveRight");
				anim.animation.Play("Crash");
				collideOnce = true;
				GameControls.SetActive(false);
				EasyTouchBrake.SetActive(false);
				EasyTouchAccl.SetActive(false);
				EasyTouchWheelie.SetActive(false);
				StartCoroutine(pleasewait());
			}
		}
	}

	/// <summary>
	/// After a one-second delay for the crash animation, each close call adds 15 and each pickup
	/// adds 10: score 3000 with 4 close calls and 5 pickups gives 3110.
	/// </summary>
	IEnumerator pleasewait()
	{
		yield return new WaitForSeconds(1.0f);

		ScoreText.text = ((int)Scores.Score).ToString();
		DistanceText.text = Translate.dist.ToString("F2") + " Km";
		CloseCalls.text = CarHornScript.closecalls.ToString();
		DollarsText.text = DollarPickUp.DollarCount.ToString();

		finalScore = (int)Scores.Score;

		for(int i=0;i<CarHornScript.closecalls;i++)
		{
			finalScore += 15;
			HScoresText.text = finalScore.ToString();
		}
		for(int i=0;i<DollarPickUp.DollarCount;i++)
		{
			finalScore += 10;
			HScoresText.text = finalScore.ToString();
		}

		// A tie with the stored high score is not saved; the label then keeps its text and shows
		// the old high score.
		if(finalScore>HighScr)
		{
			PlayerPrefs.SetInt("HighScore",finalScore);
			HScoreLabel.text = "New HighScore :";
			HScoresText.text = finalScore.ToString();
			Social.ReportScore(finalScore, "YOUR_LEADERBOARD_ID_SCORES", (bool success) => {
			});
		}
		else
			HScoresText.text = HighScr.ToString();


					
		GameOverPanel.SetActive(true);
	}
}
