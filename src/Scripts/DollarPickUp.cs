/*
 * Spawns four collectible dollars in three x lanes ahead of the object this script is on, and
 * moves each one to 100 units ahead once it is hidden. It counts pickups in a static total that is
 * shown on a text label. Start must run before Update, because Update indexes list slots 0 to 3
 * directly. The static DollarCount and CheckCoinHit are reset in Start and written on each trigger
 * hit, so other scripts can read them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class DollarPickUp : MonoBehaviour {
    public Text DollarText;
    public GameObject Dollar;
    public static int DollarCount;
    public List<GameObject> Dollars = new List<GameObject>();
    GameObject temp;
    public int randDollarPosition;
    float distance;
    float BikeZ;
    public GameObject IncText;
    public static bool CheckCoinHit;
	void Start () {
		CheckCoinHit = false;
		DollarCount = 0;
		distance = 80.0f;
		BikeZ=transform.position.z;
		for(int i = 0; i <= 3; i++) {
			// Integer Random.Range excludes its upper bound, so the lane is 1, 2 or 3 and one of
			// the branches below always applies.
			randDollarPosition = Random.Range(1, 4);
			temp = (GameObject) Instantiate(Dollar);
			if(randDollarPosition == 1) {
				temp.transform.position = new Vector3(3.87f, -2.77f, BikeZ + distance);
			}else if(randDollarPosition == 2) {
				temp.transform.position = new Vector3(6.56f, -2.77f, BikeZ + distance);
			}else if(randDollarPosition == 3) {
				temp.transform.position = new Vector3(1.44f, -2.77f, BikeZ + distance);
			}
			temp.SetActive(true);
			// The spacing grows by 60 each pass, so the four dollars start 80, 140, 200 and 260
			// units ahead of the bike.
			distance = distance + 60.0f;
			Dollars.Add(temp);
		}
	}
	void Update () {
		BikeZ = transform.position.z;
		// A dollar more than 6 units behind the bike is hidden, and the loop below then treats it
		// as free to reuse.
		if(BikeZ > Dollars[0].transform.position.z + 6.0f) {
			Dollars[0].SetActive (false);
		}
		if(BikeZ > Dollars[1].transform.position.z + 6.0f) {
			Dollars[1].SetActive (false);
		}
		if(BikeZ > Dollars[2].transform.position.z + 6.0f) {
			Dollars[2].SetActive (false);
		}
		if(BikeZ > Dollars[3].transform.position.z + 6.0f) {
			Dollars[3].SetActive (false);
		}
		for(int i = 0; i <= 3; i++) {
			// Picked-up dollars are inactive too, so collected and passed dollars are both
			// respawned here, at the bike's z plus 100.
			if(!Dollars [i].activeInHierarchy) {
				randDollarPosition = Random.Range(1, 4);
				distance = 100.0f;
				if(randDollarPosition == 1) {
					Dollars[i].transform.position = new Vector3(3.87f, -2.77f, BikeZ + distance);
				}else if(randDollarPosition == 2) {
					Dollars[i].transform.position = new Vector3(6.56f, -2.77f, BikeZ + distance);
				}else if(randDollarPosition == 3) {
					Dollars[i].transform.position = new Vector3(1.44f, -2.77f, BikeZ + distance);
				}
				Dollars[i].SetActive (true);
			}
		}
		DollarText.text = "$ : " + DollarCount.ToString();
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Dollar") {
			other.gameObject.SetActive (false);
			CheckCoinHit = true;
			IncText.transform.position = other.gameObject.transform.position;
			IncText.SetActive (true);
			DollarCount = DollarCount + 1;
		}
	}
}
