using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Quits only when onBackPressed returns false for this object's name.
		if (UnityEngine.Input.GetKeyUp(KeyCode.Escape) && !StartApp.StartAppWrapper.onBackPressed(gameObject.name)) {
			exit();
		}
	}
	
	void exit() {
		Application.Quit();
	}
}
