/*
 * Keeps an endless road from platform clones and places no traffic. Start lays E1, E2, E1, E2 end
 * to end from z 0, and Update adds an E4 clone to the front at random intervals. Once the bike
 * tracked through MoverRef is DistanceToRecycle past the rearmost platform, an E4 clone there is
 * destroyed and any other platform is moved to the front.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerClone : MonoBehaviour {


	// Use this for initialization


	
	public List<GameObject> Env = new List<GameObject>();
	public List<GameObject> platforms = new List<GameObject>();
		
	
	public GameObject E1, E2, E4, MoverRef;

	private GameObject temp , tempE4;
	
	public float DistanceToRecycle;
	private float timer;
	private float timerMax;
		
	void Start ()
	{
		Env.Add(E1);
		Env.Add(E2);
		Env.Add(E4);
		
		// Integer range, so 15 to 24 seconds; later waits are 25 to 34.
		timerMax = Random.Range(15,25);
		
		for(int i=0; i<=3 ; i++)
		{
			if(i<2)
			{	
				temp = (GameObject) Instantiate(Env[i]);
				temp.SetActive(true);
			}
			else if(i==2)
			{	
				temp = (GameObject) Instantiate(Env[0]);
				temp.SetActive(true);
			}
			else if(i==3)
			{	
				temp = (GameObject) Instantiate(Env[1]);
				temp.SetActive(true);
			}
			
			Vector3 position = new Vector3();
			if(platforms.Count>0)
			{
				
				position = platforms[platforms.Count-1].transform.position;
				// The new z is the last z plus 24.48 times the last platform's and this platform's
				// z scale; with scales of 1 that gives 48.96 apart.
				position.z += platforms[platforms.Count-1].transform.localScale.z * 24.48f;
				position.z += temp.transform.localScale.z * 24.48f;

			}
			temp.transform.position = position;
			platforms.Add(temp);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		timer += Time.deltaTime;
		if(timer >= timerMax)
		{
			tempE4 = (GameObject)Instantiate(Env[2]);
			tempE4.SetActive(true);
			
			Vector3 position = new Vector3();
			if(platforms.Count>0)
			{
				
				position = platforms[platforms.Count-1].transform.position;
				position.z += platforms[platforms.Count-1].transform.localScale.z * 24.48f;
				position.z += temp.transform.localScale.z * 24.48f;
			}
			tempE4.transform.position = position;
			platforms.Add(tempE4);
			timerMax = Random.Range(25,35);
			timer =0;
		}
		
		
		//recycle code 
		if(platforms[0].transform.position.z + DistanceToRecycle < MoverRef.transform.position.z)
		{
			GameObject toRecycle = platforms[0];
			if(toRecycle.name=="E4(Clone)")
			{
				platforms.Remove(toRecycle);
				Destroy(toRecycle);
			}
			else
			{
				platforms.Remove(toRecycle);

				Vector3 position = new Vector3();
				if(platforms.Count>0)
				{
					
					position = platforms[platforms.Count-1].transform.position;
					position.z += platforms[platforms.Count-1].transform.localScale.z * 24.48f;
					position.z += toRecycle.transform.localScale.z * 24.48f;
				}
				toRecycle.transform.position = position;
				platforms.Add(toRecycle);
			}
		}
	}
}
