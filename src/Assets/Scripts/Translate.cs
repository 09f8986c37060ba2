/*
 * Moves the bike forward at the shared static speed while it has not crashed and the countdown is
 * over. It also accumulates dist, shows speed and distance, and reports distance achievements.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translate : MonoBehaviour {

	public static float speed = 15.0f;
	public Text SpeedText;
	public Text DistText;
	public static float dist;
	private float timeInHours;

	// Use this for initialization
	void Start () {
		dist = 0;
		speed = 15.0f;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(collision.checkAnimation && CountDown.check_count_over)
		{
			// The distance gain is speed times frame time divided by 1800: at speed 15, 60 seconds
			// adds 0.5, so dist passes 1 after 120 seconds.
			timeInHours = Time.smoothDeltaTime / 60.0f / 30.0f;
			dist += (speed * timeInHours);
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
			SpeedText.text = ((int)speed).ToString() +" Km/h";
			DistText.text = dist.ToString("F2") + "Km";


			if(dist>1)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_DISTANCE_1000M", 100.0, (bool success) => {
				});
			}
			
			if(dist>5)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_DISTANCE_5000M", 100.0, (bool success) => {
				});
			}
		}
	}
}
