/*
 * Runs the start sequence. A coroutine shows countMax down to 1, one second apart, then "GO!", and
 * only after that second sets the static check_count_over that unlocks movement elsewhere.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class CountDown : MonoBehaviour {
	public int countMax;
	private int countDown;
	public  Text guiTextCountdown;
	public Transform anim;
	public static bool check_count_over = false;
	// Use this for initialization
	void Start() {
		check_count_over = false;
		StartCoroutine(CountdownFunction());
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator CountdownFunction(){
		anim.animation.Play("mount-bike");
		countDown = countMax;
		// With countMax 3, the text shows 3, then 2 (the engine starts), then 1, then GO!, so the
		// flag turns true after 4 s. With countMax below 2, the engine clip never plays.
		while (countDown > -1){
			if (countDown != 0){
				guiTextCountdown.text = countDown.ToString() ;
				if (countDown  == 2){
					anim.animation.Play("start-engine");
					audio.Play();
				}
				yield return new WaitForSeconds(1.0f);
			}else{
				guiTextCountdown.text = "GO!";
				yield return new WaitForSeconds(1);
				check_count_over = true;
			}
			countDown--;
		}
		guiTextCountdown.enabled = false;
		audio.Stop();
	}
}
