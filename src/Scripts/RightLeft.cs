/*
 * Steers the bike sideways from the device tilt and plays its lean and run animations. Steering
 * only runs while collision.checkAnimation, CountDown.check_count_over and
 * Camera1Script.now_move_RL are all true; the animation code in FixedUpdate needs the first two.
 * Both the steering speed and the animation speeds rise in bands of the global Translate.speed.
 */
using UnityEngine;

public class RightLeft : MonoBehaviour {

	public float maxX = 9.5f;
	public float minX = -1.5f;
	
	Vector3 accel;
	Animation anim;
	public GameObject bike;
	
    private float speed = 10f;
	private float filter = 4.0f;

	void Start () {
		accel = Input.acceleration;

		anim = GetComponent<Animation>();
	}
	
	void Update () {

		// Below 25 the steering speed is 10, and each 5-unit band adds 2, so a speed of 42 gives
		// 18. At 70 or above no band matches, so the previous value stays.
		if (Translate.speed < 25.0f) {
			speed = 10.0f;
		}else if(Translate.speed >= 25.0f && Translate.speed < 30.0f) {
			speed = 12.0f;
		}else if(Translate.speed >= 30.0f && Translate.speed < 35.0f) {
			speed = 14.0f;
		}else if(Translate.speed >= 35.0f && Translate.speed < 40.0f) {
			speed = 16.0f;
		}else if(Translate.speed >= 40.0f && Translate.speed < 45.0f) {
			speed = 18.0f;
		}else if(Translate.speed >= 45.0f && Translate.speed < 50.0f) {
			speed = 20.0f;
		}else if(Translate.speed >= 50.0f && Translate.speed < 55.0f) {
			speed = 22.0f;
		}else if(Translate.speed >= 55.0f && Translate.speed < 60.0f) {
			speed = 24.0f;
		}else if(Translate.speed >= 60.0f && Translate.speed < 65.0f) {
			speed = 26.0f;
		}else if(Translate.speed >= 65.0f && Translate.speed < 70.0f) {
			speed = 28.0f;
		}
		if(collision.checkAnimation && CountDown.check_count_over && Camera1Script.now_move_RL)
		{
			// This smooths the tilt reading: at 60 frames per second, each frame moves about 6.7
			// percent of the way toward the new value (4 × 1/60).
			accel = Vector3.Lerp(accel, Input.acceleration, filter * Time.deltaTime);
			Vector3 direction = new Vector3(-accel.x , 0.0f, 0.0f);
			
			// Only x is set, so this caps the sideways input at a magnitude of 1.
			if(direction.sqrMagnitude > 1) {
				direction.Normalize();
			}
			transform.Translate(direction * speed * Time.deltaTime);
			
			Vector3 pos = transform.position;
			
			// The bike is kept between minX and maxX, which are -1.5 and 9.5 by default.
			pos.x = Mathf.Clamp(pos.x, minX, maxX);
			transform.position = pos;
        }
		
	}
	void FixedUpdate () {
		if(collision.checkAnimation && CountDown.check_count_over) {
			if(Translate.speed <= 25.0f) {
				anim["DriveLeft"].speed = 1.0f;
				anim["DriveRight"].speed = 1.0f;
				anim["RUN"].speed = 1.0f;
			}
			if(Translate.speed > 25.0f && Translate.speed <= 35.0f) {
				anim["DriveLeft"].speed = 1.1f;
				anim["DriveRight"].speed = 1.1f;
				anim["RUN"].speed = 1.7f;
			}
			if(Translate.speed > 35.0f && Translate.speed <= 45.0f) {
				anim["DriveLeft"].speed = 1.2f;
				anim["DriveRight"].speed = 1.2f;
				anim["RUN"].speed = 2.4f;
			}
			if(Translate.speed > 45.0f){
				anim["DriveLeft"].speed = 1.3f;
				anim["DriveRight"].speed = 1.3f;
				anim["RUN"].speed = 3.0f;
			}
			// A tilt within ±0.15 counts as level and plays RUN, unless a wheelie is in progress.
			if(Input.acceleration.x < -0.15f)
			{
				if(Camera1Script.now_move_RL)
				{
					anim.CrossFade("DriveLeft");
				}
			}else if(Input.acceleration.x > 0.15f) {
				if(Camera1Script.now_move_RL)
				{
					anim.CrossFade("DriveRight");
				}
			}else {
				if(!BrakeAcclScript.wheelieCheck)
				{
					anim.CrossFade("RUN");
				}
			}
		}
	}
}
