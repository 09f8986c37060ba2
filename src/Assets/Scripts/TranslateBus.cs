/*
 * Drives this vehicle along its local forward axis at speed -8 while the game runs. Bus and Car
 * triggers slow it for two seconds.
 */
using UnityEngine;

public class TranslateBus : MonoBehaviour {

	private float timer;
	private float timerMax;
	private bool resetSpeed;


	public float speed = -8f;
	// Use this for initialization
	void Start () {

		speed = -8f;
		resetSpeed = false;
		timerMax=2;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(resetSpeed)
		{
			// A second trigger does not restart timer, so speed comes back two seconds after the
			// first hit.
			timer +=Time.deltaTime;
			if(timer >= timerMax)
			{
				speed = -8f;
				timer = 0f;
				resetSpeed = false;
			}
		}
		
		if(collision.checkAnimation && CountDown.check_count_over)
		{
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}
	void OnTriggerEnter(Collider other)
	{
		// A Bus-tagged trigger halts the vehicle; a Car-tagged one slows it to -6; other tags
		// change nothing.
		if(other.gameObject.tag=="Bus")
		{	speed=0;
			resetSpeed=true;
		}
		else if(other.gameObject.tag=="Car")
		{	speed=-6;
			resetSpeed=true;
		}
	}
}
