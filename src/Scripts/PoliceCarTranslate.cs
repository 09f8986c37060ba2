/*
 * Moves a police car that follows 4.5 units behind the bike once the bike reaches z of -20. Its
 * speed is the global Translate.speed minus 0.2, and it blinks three lights on half-second
 * coroutines while following. When Translate.speed drops below 10, it enables its box collider and
 * heads for the LessSpeed point instead. Its siren plays once and stops after
 * collision.collideOnce is set.
 */
using UnityEngine;
using System.Collections;

public class PoliceCarTranslate : MonoBehaviour {

	bool LightsCheck=true,lightscheck1;
	public GameObject PoliceCarLight1,PoliceCarLight2,PoliceCarLight3;

	Vector3 target_Position = new Vector3(0, 0, 0);
	public Transform T_bike;
	public GameObject bike;
	public bool SoundPlayed;
	public GameObject LessSpeed;
	public bool speedCheck;
	public float PoliceSpeed;
	float step;
	void Awake () {
		audio.Stop();
	}
	void Start () {
		speedCheck = false;
		LightsCheck=true;
		lightscheck1=false;
		SoundPlayed = false;
	}
	void Update () {

		PoliceSpeed = Translate.speed - 0.2f;
		// With Translate.speed at 30, PoliceSpeed is 29.8, which is about 0.5 units per frame at
		// 60 frames per second.
		step = PoliceSpeed * Time.deltaTime;

		target_Position = T_bike.position;
		target_Position = target_Position + new Vector3(0,0,-4.5f);
		if(Translate.speed < 10.0f) {
			speedCheck = true;
			GetComponent<BoxCollider>().enabled = true;
			transform.position = Vector3.MoveTowards(transform.position, LessSpeed.transform.position, step + 0.08f);
		}else {
			speedCheck = false;
			GetComponent<BoxCollider>().enabled = false;
		}
		if(bike.transform.position.z >= -20.0f && !speedCheck) {
			if(!SoundPlayed) {
				audio.Play ();
				SoundPlayed = true;
			}
			lightscheck1 = true;
			transform.position = Vector3.MoveTowards(transform.position, target_Position, step);
			transform.rotation=Quaternion.Lerp(transform.rotation,Quaternion.Euler(0,180,0),2f*Time.deltaTime);
		}
		// Turning the lights on starts a coroutine that clears LightsCheck after 0.5 s; turning
		// them off starts one that sets it again, giving a blink cycle of about one second.
		if(LightsCheck && lightscheck1)
		{
			PoliceCarLight1.SetActive(true);
			PoliceCarLight2.SetActive(true);
			PoliceCarLight3.SetActive(true);
			StartCoroutine (PoliceLightsOFF());
		}
		if(!LightsCheck)
		{
			PoliceCarLight1.SetActive(false);
			PoliceCarLight2.SetActive(false);
			PoliceCarLight3.SetActive(false);
			StartCoroutine (PoliceLightsON());
		}
		if(collision.collideOnce) {
			audio.Stop();
		}

	}

	IEnumerator PoliceLightsOFF() 
	{
		yield return new WaitForSeconds(0.5f);
		LightsCheck = false;
	}
	IEnumerator PoliceLightsON() 
	{
		yield return new WaitForSeconds(0.5f);
		LightsCheck = true;
	}
}
