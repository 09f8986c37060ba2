/*
 * Hands the view from a police camera to a bike camera and back as the bike moves along z. Once
 * the bike reaches z -14, it sets the static now_move_RL after a 0.7 second delay, and other
 * scripts use that flag to allow control.
 */
using UnityEngine;
using System.Collections;

public class Camera1Script : MonoBehaviour {
	public GameObject bike;
	public static  bool  now_move_RL = false;
	public GameObject BikeCameraRef;
	public GameObject PolicecameraRef;
	public GameObject MaincameraRef;
	public float dist;
	private bool check_camera=false;
	private bool check_trans_police_cam = true;

	// Use this for initialization
	void Start () {
		check_camera = false;
		check_trans_police_cam = true;
		now_move_RL  = false;
	}

	// Update is called once per frame
	void Update () {
		// The police camera moves 5 units per second, which is about 0.083 units per frame at 60
		// fps.
		float step = 5f * Time.deltaTime;
		dist = Vector3.Distance(bike.transform.position, PolicecameraRef.transform.position);

		if (dist<6f)
		{
			check_trans_police_cam = false;
			PolicecameraRef.transform.parent = bike.transform;
			PolicecameraRef.SetActive(false);
			BikeCameraRef.SetActive(true);
		}
		// These checks run in order each frame, so a later match overrides the camera states set
		// above it.
		if (bike.transform.position.z >= -28f)
		{
			BikeCameraRef.SetActive(false);
			PolicecameraRef.SetActive(true);
		}
		if (bike.transform.position.z >= -14f)
		{
			BikeCameraRef.SetActive(false);
			// A new coroutine starts on every frame while z >= -14, and each one sets the same
			// flags.
			StartCoroutine(pleaseWait());
			if (check_camera && check_trans_police_cam)
			{
				PolicecameraRef.transform.position = Vector3.MoveTowards(PolicecameraRef.transform.position, MaincameraRef.transform.position, step);
			}
		}
	}

	IEnumerator pleaseWait()
	{
		yield return new WaitForSeconds(0.7f);
		check_camera = true;
		now_move_RL  = true;
	}
}
