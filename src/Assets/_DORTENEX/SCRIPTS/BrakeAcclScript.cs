/*
 * Turns EasyButton events into bike control: "Brake" and "Accl" change the shared Translate.speed
 * and switch the brake light, and "Wheelie" plays the wheelie animations and sets the static
 * wheelieCheck flag. Each handler acts only when collision.checkAnimation,
 * CountDown.check_count_over and Camera1Script.now_move_RL are all true, so input does nothing
 * until the countdown and the camera move have finished. Update applies a steady drag, so speed
 * falls unless a held button keeps raising it.
 */
using UnityEngine;

public class BrakeAcclScript : MonoBehaviour {
	private Animation anim;
	/// <summary>
	/// Static, so other scripts can read it without a reference. Start clears it because static
	/// values outlive a scene reload.
	/// </summary>
	public  static  bool  wheelieCheck;
	public  GameObject BrakeLight;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
		wheelieCheck = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Drag of 0.05 per frame, not scaled by Time.deltaTime. It stops once speed is no longer
		// positive, so a speed of 0.03 ends at -0.02.
		if ((Camera1Script.now_move_RL) && !GameControlScript.checkforQuit && !GameControlScript.checkforPause)
		{
			if (Translate.speed>0)
				Translate.speed -= 0.05f;
		}
	}

	void OnEnable()
	{
		// The events are static, so every handler added here is removed again in OnDisable.
		// Removing a handler that is not attached does nothing, so the second removal in OnDestroy
		// has no effect.
		EasyButton.On_ButtonPress += On_ButtonPress;
		EasyButton.On_ButtonDown += On_ButtonDown;
		EasyButton.On_ButtonUp += On_ButtonUp;
		EasyButton.On_ButtonPress += On_ButtonPressAccl;
		EasyButton.On_ButtonDown += On_ButtonDownWheelieUp;
		EasyButton.On_ButtonPress += On_ButtonPressWheelie;
		EasyButton.On_ButtonUp += On_ButtonUpWheelieDown;
	}

	void OnDisable()
	{
		EasyButton.On_ButtonPress -= On_ButtonPress;
		EasyButton.On_ButtonDown -= On_ButtonDown;
		EasyButton.On_ButtonUp -= On_ButtonUp;
		EasyButton.On_ButtonPress -= On_ButtonPressAccl;
		EasyButton.On_ButtonDown -= On_ButtonDownWheelieUp;
		EasyButton.On_ButtonPress -= On_ButtonPressWheelie;
		EasyButton.On_ButtonUp -= On_ButtonUpWheelieDown;
	}

	void OnDestroy()
	{
		EasyButton.On_ButtonPress -= On_ButtonPress;
		EasyButton.On_ButtonDown -= On_ButtonDown;
		EasyButton.On_ButtonUp -= On_ButtonUp;
		EasyButton.On_ButtonPress -= On_ButtonPressAccl;
		EasyButton.On_ButtonDown -= On_ButtonDownWheelieUp;
		EasyButton.On_ButtonPress -= On_ButtonPressWheelie;
		EasyButton.On_ButtonUp -= On_ButtonUpWheelieDown;
	}

	void On_ButtonPress(string buttonName) 
	{
		if (buttonName == "Brake" && collision.checkAnimation && CountDown.check_count_over && Camera1Script.now_move_RL) 
		{
			// Runs on every press event while the button is held. The check comes before the
			// subtraction, so speed can end just under 5: 5.2 becomes 4.9.
			if (Translate.speed > 5)
				Translate.speed -= 0.3f;
		}
	}

	void On_ButtonDown(string buttonName) 
	{
		if (buttonName == "Brake" && collision.checkAnimation && CountDown.check_count_over && Camera1Script.now_move_RL) 
		{
			BrakeLight.SetActive(true);
		}
	}

	void On_ButtonUp(string buttonName)
	{
		if (buttonName == "Brake" && collision.checkAnimation && CountDown.check_count_over && Camera1Script.now_move_RL) 
		{
			BrakeLight.SetActive(false);
		}
	}

	void On_ButtonPressAccl(string buttonName) 
	{
		if (buttonName == "Accl" && collision.checkAnimation && CountDown.check_count_over && Camera1Script.now_move_RL)
		{
			// This cap is also checked before adding, so 69.9 becomes 70.2 and then stops rising.
			if (Translate.speed < 70)
				Translate.speed += 0.3f;
		}
	}

	void On_ButtonDownWheelieUp(string buttonName)
	{
		if (buttonName == "Wheelie" && collision.checkAnimation && CountDown.check_count_over && Camera1Script.now_move_RL)
		{
			wheelieCheck = true;
			anim.Stop("RUN");
			anim.Play("WhelieUp");
		}		
	}
	
	void On_ButtonPressWheelie(string buttonName) 
	{
		if (buttonName == "Wheelie" && collision.checkAnimation && CountDown.check_count_over && Camera1Script.now_move_RL)
		{
			wheelieCheck = true;
			anim.Stop("RUN");
			anim.Stop("DriveLeft");
			anim.Stop("DriveRight");
			anim.Play("WheelieStand");
			if (Translate.speed<70)
				Translate.speed += 0.1f;
		}
	}
	void On_ButtonUpWheelieDown(string buttonName) 
	{
		if (buttonName == "Wheelie" && collision.checkAnimation && CountDown.check_count_over && Camera1Script.now_move_RL)
		{
			anim.Stop("RUN");
			anim.Play("WheelieDown");
			wheelieCheck = false;
		}
	}
	
	
}
