using UnityEngine;

public class CarWheelRotate : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		if (collision.checkAnimation && CountDown.check_count_over)
		{
			// This spins -20 * 15 = -300 degrees per second about the local X axis.
			transform.Rotate(new Vector3(-20, 0, 0) * 15 * Time.deltaTime);
		}
	}
}
