using UnityEngine;

public class SceenStartScript : MonoBehaviour {

	public GameObject StartScreen;
	public GameObject bikeRef;
	private bool check = true;
	
	// Use this for initialization
	void Start () {
		check = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs once: check goes false after the start screen is destroyed, so Destroy is never
		// called again.
		if(bikeRef.transform.position.z >= 0 && check )
		{
			Destroy(StartScreen);
			check =false;
		}
		
	}
}
