/*
 * Spawns six traffic cars ahead of the bike and then recycles them in a chain. Start instantiates
 * one car per slot, picking randomly among the prefabs, at fixed lane x values and z offsets, and
 * stores them in Cars_Hurdle. Each Update hides any car the bike has passed by more than 10 units.
 * It then moves each hidden car to the z of the slot before it plus a random gap, with slot 0
 * following slot 5, so the traffic keeps repeating. It also plays the engine sound once the bike
 * passes z = -40.
 */
using UnityEngine;
using System.Collections.Generic;


public class DestroyCar : MonoBehaviour {
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject Bus;
	public GameObject Truck;
	/// <summary>
	/// Update indexes slots 0 to 5 directly, so it relies on this list being empty before Start
	/// appends exactly six cars.
	/// </summary>
	public List<GameObject> Cars_Hurdle = new List<GameObject>();
	public GameObject bikeRef;
	private float bikeZ;
	private float car1Z;
	private float car2Z;
	private float car3Z;
	private float car4Z;
	private float car5Z;
	private float car6Z;
	private int randomHurdle;
	private int randomPosition;
	private int dist;
	public bool SoundPlayed;
	GameObject temp;
	// Use this for initialization
	void Start () 
	{
		SoundPlayed = false;
		bikeZ = bikeRef.transform.position.z;
		
		// Random.Range with ints excludes the upper bound, so 2..12 halved gives 1..6, and each
		// prefab branch covers a pair of those values. For example, 6 and 7 both halve to 3, while
		// 6 comes only from 12, so 6 is half as likely as each other value.
		randomHurdle = Random.Range (2, 13);
		randomHurdle = randomHurdle / 2;

		// The same halving turns 2..6 into a lane choice of 1..3. Here 3 comes only from 6, so 1
		// and 2 are each twice as likely as 3.
		randomPosition = Random.Range (2, 7);
		randomPosition = randomPosition / 2;

		// The first gap is 20..29. Update later draws 10..19 on every frame.
		dist = Random.Range (20, 30);

		// Each pass spawns one car, and slot i sets the x lane and the z offset (40, 50, 60, 73,
		// 80 or 90 beyond bikeZ + dist). With bikeZ -50 and dist 25, slot 0 lands at z 15 and slot
		// 5 at z 65.
		for (int i = 0; i <= 5; i++) 
		{
			if (i == 0)
			{
				if (randomHurdle == 1 || randomHurdle == 2)
				{
					temp = Instantiate (car1, new Vector3 (0.77f, -3.09f, (bikeZ + dist + 40)), Quaternion.identity) as GameObject ;
					// Every spawn except car4 is turned 180 degrees about y; car4 keeps its prefab
					// rotation.
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 3 || randomHurdle == 4 ) 
				{
					temp = Instantiate (car2, new Vector3 (0.77f, -3.09f, (bikeZ + dist + 40)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 5 || randomHurdle == 6 ) 
				{
					temp = Instantiate (Truck, new Vector3 (0.77f, -3.09f, (bikeZ + dist + 40)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
			}

			if (i == 1) 
			{
				if (randomHurdle == 1 || randomHurdle == 2)
				{
					temp = Instantiate (car3, new Vector3 (7.37f, -3.09f, (bikeZ + dist + 50)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 3 || randomHurdle == 4 ) 
				{
					temp = Instantiate (car4, new Vector3 (7.37f, -3.09f, (bikeZ + dist + 50)), Quaternion.identity) as GameObject ;
					temp.SetActive(true);
				}
				else if (randomHurdle == 5 || randomHurdle == 6 ) 
				{
					temp = Instantiate (car1, new Vector3 (7.37f, -3.09f, (bikeZ + dist + 50)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}

			}

			if (i == 2) 
			{
				if (randomHurdle == 1 || randomHurdle == 2)
				{
					temp = Instantiate (car2, new Vector3 (3.53f, -3.09f, (bikeZ + dist + 60)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 3 || randomHurdle == 4 ) 
				{
					temp = Instantiate (Bus, new Vector3 (3.53f, -3.09f, (bikeZ + dist + 60)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 5 || randomHurdle == 6 ) 
				{
					temp = Instantiate (car1, new Vector3 (3.53f, -3.09f, (bikeZ + dist + 60)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				
			}

			if (i == 3) 
			{
				if (randomHurdle == 1 || randomHurdle == 2)
				{
					temp = Instantiate (car2, new Vector3 (0.77f, -3.09f , (bikeZ + dist + 73)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 3 || randomHurdle == 4 ) 
				{
					temp = Instantiate (car4, new Vector3 (0.77f, -3.09f, (bikeZ + dist + 73)), Quaternion.identity) as GameObject ;
					temp.SetActive(true);
				}
				else if (randomHurdle == 5 || randomHurdle == 6 ) 
				{
					temp = Instantiate (car3, new Vector3 (0.77f, -3.09f, (bikeZ + dist + 73)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				
			}

			if (i == 4) 
			{
				if (randomHurdle == 1 || randomHurdle == 2)
				{
					temp = Instantiate (Bus, new Vector3 (7.37f, -3.09f, (bikeZ + dist + 80)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 3 || randomHurdle == 4 ) 
				{
					temp = Instantiate (car1, new Vector3 (7.37f, -3.09f, (bikeZ + dist + 80)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 5 || randomHurdle == 6 ) 
				{
					temp = Instantiate (car4, new Vector3 (7.37f, -3.09f, (bikeZ + dist + 80)), Quaternion.identity) as GameObject ;
					temp.SetActive(true);
				}
				
			}

			if (i == 5) 
			{
				if (randomHurdle == 1 || randomHurdle == 2)
				{
					temp = Instantiate (Truck, new Vector3 (4.51f, -3.09f , (bikeZ + dist + 90)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 3 || randomHurdle == 4 ) 
				{
					temp = Instantiate (car1, new Vector3 (4.51f, -3.09f, (bikeZ + dist + 90)), Quaternion.identity) as GameObject ;
					temp.transform.Rotate(new Vector3(0, 180, 0));
					temp.SetActive(true);
				}
				else if (randomHurdle == 5 || randomHurdle == 6 ) 
				{
					temp = Instantiate (car4, new Vector3 (4.51f, -3.09f, (bikeZ + dist + 90)), Quaternion.identity) as GameObject ;
					temp.SetActive(true);
				}
				
			}	
			// A fresh pick for each slot, so the six slots choose prefabs independently.
			randomHurdle = Random.Range (2, 13);
			randomHurdle = randomHurdle / 2;
			// temp is the car just spawned, so the list index matches slot i.
			Cars_Hurdle.Add(temp);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		bikeZ = bikeRef.transform.position.z;
		
		// All six z values are read before any car is hidden or moved, so a car recycled in this
		// frame is placed from the positions at the start of the frame.
		car1Z = Cars_Hurdle[0].transform.position.z;
		
		car2Z = Cars_Hurdle[1].transform.position.z;
		
		car3Z = Cars_Hurdle[2].transform.position.z;

		car4Z = Cars_Hurdle[3].transform.position.z;

		car5Z = Cars_Hurdle[4].transform.position.z;

		car6Z = Cars_Hurdle[5].transform.position.z;

		// SoundPlayed limits this to a single Play per component. The sound is then stopped on any
		// frame where collision.checkAnimation is false.
		if (bikeZ > -40 && !SoundPlayed) 
		{
			audio.Play();
			SoundPlayed = true;
		}
		if(!collision.checkAnimation)
		{
			audio.Stop();
		}
		// A car counts as passed when the bike is more than 10 units beyond it in z: a car at 15
		// is hidden once bikeZ exceeds 25.
		if(bikeZ > (Cars_Hurdle[0].transform.position.z + 10))
		{	
			Cars_Hurdle[0].SetActive(false);
		}
		if(bikeZ > (Cars_Hurdle[1].transform.position.z + 10))
		{
			Cars_Hurdle[1].SetActive(false);
		}
		if(bikeZ > (Cars_Hurdle[2].transform.position.z + 10))
		{
			Cars_Hurdle[2].SetActive(false);
		}
		if(bikeZ > (Cars_Hurdle[3].transform.position.z + 10))
		{
			Cars_Hurdle[3].SetActive(false);
		}
		if(bikeZ > (Cars_Hurdle[4].transform.position.z + 10))
		{
			Cars_Hurdle[4].SetActive(false);
		}
		if(bikeZ > (Cars_Hurdle[5].transform.position.z + 10))
		{
			Cars_Hurdle[5].SetActive(false);
		}
		// A car hidden above is reactivated in this same Update, placed behind its predecessor in
		// the chain: slot 0 follows slot 5, and each other slot follows the one before it.
		if ( !Cars_Hurdle[0].activeInHierarchy) 
		{
			if (randomPosition == 1) 
			{
				// randomPosition chooses between two lanes for each slot: slot 0 takes x 7.37 only
				// when it is 1, and 0.77 otherwise.
				Cars_Hurdle[0].transform.position = new Vector3(7.37f, -3.09f, (car6Z + dist)) ;
				Cars_Hurdle[0].SetActive(true);
			}
			else
			{
				Cars_Hurdle[0].transform.position = new Vector3(0.77f, -3.09f, (car6Z + dist)) ;
				Cars_Hurdle[0].SetActive(true);
			}
		}
		
		if ( !Cars_Hurdle[1].activeInHierarchy) 
		{
			if (randomPosition == 2) 
			{
				Cars_Hurdle[1].transform.position = new Vector3(3.53f, -3.09f, (car1Z + dist)) ;
				Cars_Hurdle[1].SetActive(true);
			}
			else
			{
				Cars_Hurdle[1].transform.position = new Vector3(7.37f, -3.09f, (car1Z + dist)) ;
				Cars_Hurdle[1].SetActive(true);
			}
		}

		if ( !Cars_Hurdle[2].activeInHierarchy) 
		{
			if (randomPosition == 3) 
			{
				Cars_Hurdle[2].transform.position = new Vector3(0.77f, -3.09f, (car2Z + dist)) ;
				Cars_Hurdle[2].SetActive(true);
			}
			else
			{
				Cars_Hurdle[2].transform.position = new Vector3(3.53f, -3.09f, (car2Z + dist)) ;
				Cars_Hurdle[2].SetActive(true);
			}
		}

		if ( !Cars_Hurdle[3].activeInHierarchy) 
		{
			if (randomPosition == 1) 
			{
				Cars_Hurdle[3].transform.position = new Vector3(7.37f, -3.09f, (car3Z + dist)) ;
				Cars_Hurdle[3].SetActive(true);
			}
			else
			{
				Cars_Hurdle[3].transform.position = new Vector3(0.77f, -3.09f, (car3Z + dist)) ;
				Cars_Hurdle[3].SetActive(true);
			}
		}

		if ( !Cars_Hurdle[4].activeInHierarchy) 
		{
			if (randomPosition == 2) 
			{
				Cars_Hurdle[4].transform.position = new Vector3(4.51f, -3.09f, (car4Z + dist)) ;
				Cars_Hurdle[4].SetActive(true);
			}
			else
			{
				Cars_Hurdle[4].transform.position = new Vector3(7.37f, -3.09f, (car4Z + dist)) ;
				Cars_Hurdle[4].SetActive(true);
			}
		}

		if ( !Cars_Hurdle[5].activeInHierarchy) 
		{
			if (randomPosition == 3) 
			{
				Cars_Hurdle[5].transform.position = new Vector3(0.77f, -3.09f, (car5Z + dist)) ;
				Cars_Hurdle[5].SetActive(true);
			}
			else
			{
				Cars_Hurdle[5].transform.position = new Vector3(4.51f, -3.09f, (car5Z + dist)) ;
				Cars_Hurdle[5].SetActive(true);
			}
		}

		// New lane and gap values are drawn on every frame, whether or not a car moved. A recycled
		// car therefore uses the values drawn at the end of the previous frame, or in Start on the
		// first frame.
		randomPosition = Random.Range (2, 7);
		randomPosition = randomPosition / 2;

		// Recycled gaps are 10..19 units, shorter than the 20..29 used at start. With car6Z 65 and
		// dist 12, slot 0 returns at z 77.
		dist = Random.Range (10, 20);
	}
}
