/*
 * Builds a score from play time scaled by Translate.speed, only after CountDown.check_count_over
 * and before collision.collideOnce. It shows the score as a whole number and reports achievements
 * once thresholds are passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scores : MonoBehaviour {

	public static float Score = 0;
	private float  totalTimeElapsed;
	public Text ScoreText;

	// Use this for initialization
	void Start () {
		Score = 0;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(CountDown.check_count_over && !collision.collideOnce)
		{
			// At the starting speed of 15 the score grows 30 points per second, so 5000 is passed
			// after about 167 seconds.
			totalTimeElapsed += Time.deltaTime * Translate.speed * 2;
			Score = totalTimeElapsed;
			ScoreText.text = ((int)Score).ToString();

			// Each check stays true, so its achievement is reported as complete again on every
			// later frame.
			if(Score>5000)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_5000", 100.0, (bool success) => {
				});
			}
			
			if(Score>10000)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_10000", 100.0, (bool success) => {
				});
			}
			
			if(Score>15000)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_15000", 100.0, (bool success) => {
				});
			}
		}
	}
}
