/*
 * Counts near misses. When an object tagged "BikeHorn" enters this trigger, it plays the sound if
 * the BtnSound setting is 1, shows the "Inc" text 7 units ahead in z and adds one to the static
 * closecalls.
 */
using UnityEngine;

public class CarHornScript : MonoBehaviour 
{
	public  static  int closecalls;
	public  GameObject IncTextCar;
	public  TextMesh Textcolor;
	public  Color color;
	public static bool CheckHorn;
	// Use this for initialization
	
	void  Start (){
		CheckHorn = false;
		// This counter is shared by every instance, and the Start of any instance resets it to 0.
		closecalls = 0;
		IncTextCar = GameObject.FindGameObjectWithTag("Inc");
		Textcolor = IncTextCar.GetComponent<TextMesh>();
		color = Textcolor.color;
		color.a = 0;
		Textcolor.color = color;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void  OnTriggerEnter ( Collider other){
		if ( other.gameObject.tag == "BikeHorn") {
			if(PlayerPrefs.GetInt("BtnSound") == 1){
				audio.Play();
			}
			CheckHorn = true;
			IncTextCar.transform.position = other.gameObject.transform.position + new Vector3(0f, 0f, 7f);
			color.a = 1;
			Textcolor.color = color;
			closecalls++;
		}
	}
}
