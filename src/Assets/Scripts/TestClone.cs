/*
 * Builds an endless road from pooled platform clones and places six pooled traffic vehicles on
 * spawn points ahead of the bike tracked through MoverRef. Start clones four platforms end to end
 * and the vehicles, then seeds traffic on the first two platforms. Update adds a timed extra
 * platform, moves the rearmost platform to the front once the bike passes it, respawns inactive
 * vehicles, and deactivates vehicles the bike has passed. The spawn helpers share randPoint,
 * randCar and their Prerand values, so two picks in a row never repeat a spawn point or a vehicle.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestClone : MonoBehaviour {

	// Use this for initialization

	public List<GameObject> Env = new List<GameObject>();
	/// <summary>
	/// Ordered from back to front along z; index 0 is the next to recycle and the last entry is
	/// where new platforms attach.
	/// </summary>
	public List<GameObject> platforms = new List<GameObject>();
	/// <summary>
	/// Six clones in the same order as Cars_Hurdle (car1 to car4, Bus, Truck); index randCar-1
	/// selects one.
	/// </summary>
	public List<GameObject> CarsPool = new List<GameObject>();
	public List<GameObject> Cars_Hurdle = new List<GameObject>();
		
	public GameObject car1, car2 ,car3, car4, Bus , Truck, E1, E2, E4, MoverRef;
	
	private GameObject temp , tempE4, tempCar;
	
	public float DistanceToRecycle = 40;
	private float timer;
	private float timerMax;
	
	public bool SoundPlayed;
	
	Transform ChildSpwanPoint;
	
	int randPoint;
	int randCar;
	
	private float SpwPointZ;
	private float SpwPointX;
	
	/// <summary>
	/// 10 is outside the 1..4 and 1..6 pick ranges, so the first pick never matches it.
	/// </summary>
	private int PrerandPoint = 10;
	private int PrerandCar = 10;
	
	private int CountCars;
	
	float bikeZ;

	void Start ()
	{
		SoundPlayed = false;
		bikeZ = MoverRef.transform.position.z;
		PrerandPoint = 10;
		PrerandCar = 10 ;
		randPoint = 0;
		randCar = 0;
		SpwPointZ =0;
		SpwPointX = 0;
		Env.Add(E1);
		Env.Add(E2);
		Env.Add(E4);
		Cars_Hurdle.Add(car1);
		Cars_Hurdle.Add(car2);
		Cars_Hurdle.Add(car3);
		Cars_Hurdle.Add(car4);
		Cars_Hurdle.Add(Bus);
		Cars_Hurdle.Add(Truck);

		// Integer Random.Range excludes its maximum, so the first extra platform arrives after 15
		// to 24 seconds.
		timerMax = Random.Range(15,25);

		// Creating objects for pooling
		for(int i=0;i<=5;i++)
		{
			tempCar = (GameObject)Instantiate(Cars_Hurdle[i]);
			tempCar.SetActive(false);
			CarsPool.Add(tempCar);
		}
		
		
		
		// The four clones follow the pattern E1, E2, E1, E2.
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
				// Each platform goes half its own and half the previous length ahead, counting
				// 24.48 units per unit of z scale: with both scales at 1, the platforms are 48.96
				// apart, at z 0, 48.96, 97.92 and 146.88.
				position.z += platforms[platforms.Count-1].transform.localScale.z * 24.48f;
				position.z += temp.transform.localScale.z * 24.48f;

			}
			temp.transform.position = position;
			platforms.Add(temp);
			
		}
		// CountCars starts at 0, so the first call places one vehicle on platforms[0] and the
		// second places two on platforms[1].
		SelectSpwanPoint();
		SelectSpwanPoint();		
	}
	
	// Update is called once per frame
	void Update () 
	{
		bikeZ = MoverRef.transform.position.z;
		timer += Time.deltaTime;
		if(timer >= timerMax)
		{
			// Env[2] is E4; its clones are destroyed rather than reused when they reach the back.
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
		if(platforms[0].transform.position.z + DistanceToRecycle < bikeZ)
		{
			GameObject toRecycle = platforms[0];
			// Clones of E4 are dropped; all other platforms are moved to the front, so the loop
			// always keeps its four reused platforms.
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
			
			// Vehicles deactivated below, after the bike passed them, are placed again on the
			// fourth platform in the list.
			for(int i=0; i<=5 ; i++)
			{
				if(!CarsPool[i].activeInHierarchy)
				{
					SpwanOnE3(CarsPool[i]);
				}
			}

		}
		
		// The engine sound starts once, when the bike passes z -40.
		if(bikeZ > -40 && !SoundPlayed)
		{
			audio.Play();
			SoundPlayed = true;
		}
		// Stopping the sound at crash...
		if(!collision.checkAnimation)
			audio.Stop();

		
		 // Deactivate Cars
		if(bikeZ > CarsPool[0].transform.position.z + 6)
			CarsPool[0].SetActive(false);

		
		// As for the first vehicle above, a vehicle more than 6 units behind the bike is
		// deactivated, which lets the next recycle respawn it.
		if(bikeZ > CarsPool[1].transform.position.z + 6)
			CarsPool[1].SetActive(false);
		
		if(bikeZ > CarsPool[2].transform.position.z + 6)
			CarsPool[2].SetActive(false);
		
		if(bikeZ > CarsPool[3].transform.position.z + 6)
			CarsPool[3].SetActive(false);

		if(bikeZ > CarsPool[4].transform.position.z + 6)
			CarsPool[4].SetActive(false);

		if(bikeZ > CarsPool[5].transform.position.z + 6)
			CarsPool[5].SetActive(false);
	}
	
	/// <summary>
	/// Picks spawn points on platforms[CountCars], CountCars+1 times, and places a vehicle at each;
	/// it needs platforms filled first.
	/// </summary>
	void SelectSpwanPoint()
	{
		for(int i=0; i<=CountCars ; i++)
		{
			
			// Range 2..8 halved gives 1..4: 2 and 3 give 1, 8 alone gives 4, so point 4 comes up
			// half as often as the others.
			randPoint=Random.Range(2,9);
			randPoint=randPoint/2;
			while(true)
			{
				if(PrerandPoint!=randPoint)
				{
					PrerandPoint=randPoint;
					if(randPoint==1)
					{
						ChildSpwanPoint = platforms[CountCars].transform.FindChild("SpwanPoint1");
					}
					if(randPoint==2)
					{
						ChildSpwanPoint = platforms[CountCars].transform.FindChild("SpwanPoint2");
					}
					if(randPoint==3)
					{
						ChildSpwanPoint = platforms[CountCars].transform.FindChild("SpwanPoint3") ;
					}
					if(randPoint==4)
					{
						ChildSpwanPoint = platforms[CountCars].transform.FindChild("SpwanPoint4");
					}
					
					break;
				}
				else  
				{
					randPoint=Random.Range(2,9);
					randPoint=randPoint/2;
				} 
			}
			SelectCartoSpwan();
		}
		CountCars++;
		// Resetting lets the next platform start with any point, while picks inside one call still
		// differ.
		PrerandPoint = 10;
	}
	
	/// <summary>
	/// Moves one pooled vehicle to ChildSpwanPoint, which the caller set, at a fixed height of
	/// -3.097.
	/// </summary>
	void SelectCartoSpwan()
	{
			
			SpwPointX=ChildSpwanPoint.transform.position.x;
			SpwPointZ=ChildSpwanPoint.transform.position.z;
			// Range 2..12 halved gives 1..6, so the Truck (6) comes only from 12. PrerandCar is
			// never reset, so the same vehicle is never chosen twice in a row.
			randCar=Random.Range(2,13);
			randCar=randCar/2;
			while(true)
			{
				if(PrerandCar!=randCar)
				{
					PrerandCar=randCar;
					if(randCar==1)
					{
						CarsPool[0].transform.position = new Vector3(SpwPointX, -3.097f, SpwPointZ);
						CarsPool[0].SetActive(true);
					}
					if(randCar==2)
					{
						CarsPool[1].transform.position = new Vector3(SpwPointX, -3.097f, SpwPointZ);
						CarsPool[1].SetActive(true);
					}
					if(randCar==3)
					{
						CarsPool[2].transform.position = new Vector3(SpwPointX, -3.097f, SpwPointZ);
						CarsPool[2].SetActive(true);
					}
					if(randCar==4)
					{
						CarsPool[3].transform.position = new Vector3(SpwPointX, -3.097f, SpwPointZ);
						CarsPool[3].SetActive(true);
					}
					if(randCar==5)
					{
						CarsPool[4].transform.position = new Vector3(SpwPointX, -3.097f, SpwPointZ);
						CarsPool[4].SetActive(true);
					}
					if(randCar==6)
					{
						CarsPool[5].transform.position = new Vector3(SpwPointX, -3.097f, SpwPointZ);
						CarsPool[5].SetActive(true);
					}
					break;
				}
				else  
				{
					randCar=Random.Range(2,13);
					randCar=randCar/2;
				}
			}
	}
	
	
	/// <summary>
	/// Places the given vehicle on a random spawn point of platforms[3], avoiding the point picked
	/// just before; PrerandPoint is not reset here.
	/// </summary>
	void SpwanOnE3(GameObject toSpwan)
	{
		
			
			randPoint=Random.Range(2,9);
			randPoint=randPoint/2;
			while(true)
			{
				if(PrerandPoint!=randPoint)
				{
					PrerandPoint=randPoint;
					if(randPoint==1)
					{
						ChildSpwanPoint = platforms[3].transform.FindChild("SpwanPoint1");
					}
					if(randPoint==2)
					{
						ChildSpwanPoint = platforms[3].transform.FindChild("SpwanPoint2");
					}
					if(randPoint==3)
					{
						ChildSpwanPoint = platforms[3].transform.FindChild("SpwanPoint3") ;
					}
					if(randPoint==4)
					{
						ChildSpwanPoint = platforms[3].transform.FindChild("SpwanPoint4");
					}
					
					break;
				}
				else  
				{
					randPoint=Random.Range(2,9);
					randPoint=randPoint/2;
				} 
			}
			
			SpwPointX=ChildSpwanPoint.transform.position.x;
			SpwPointZ=ChildSpwanPoint.transform.position.z;
			toSpwan.transform.position = new Vector3(SpwPointX, -3.097f, SpwPointZ); 
			toSpwan.SetActive(true);
	}
}
