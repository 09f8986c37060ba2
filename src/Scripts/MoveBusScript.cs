/*
 * Picks one of four vehicles at random in Start. While the bike is between 10 and 40 units from
 * Bus, it activates that vehicle and slides it toward its move point at 5 units per second.
 */
using UnityEngine;

public class MoveBusScript : MonoBehaviour
{
    public float dist;
    public GameObject Bus, Truck,Bike;
    public GameObject Bus1, Truck1;
    public GameObject BusMovePoint, BusMovePoint1;
    int randomBusSelect;
    void Start()
    {
        Bike = GameObject.FindGameObjectWithTag("Bike");
        // Random.Range(2, 9) gives 2 to 8. Integer halving maps 2–3 to 1, 4–5 to 2, 6–7 to 3, and
        // 8 alone to 4, so the fourth vehicle is half as likely as each of the others.
        randomBusSelect = Random.Range(2, 9);
        randomBusSelect = randomBusSelect / 2;
    }
    void Update()
    {
        float step = 5 * Time.deltaTime;
        // The distance is always measured to Bus, whichever vehicle was chosen.
        dist = Vector3.Distance(Bike.transform.position, Bus.transform.position);
        if (dist < 40f && dist > 10f)
        {
            if (randomBusSelect == 1)
            {
                Bus.SetActive(true);
                Bus.transform.position = Vector3.MoveTowards(Bus.transform.position, BusMovePoint.transform.position, step);
            }
            else if (randomBusSelect == 2)
            {
                Truck.SetActive(true);
                Truck.transform.position = Vector3.MoveTowards(Truck.transform.position, BusMovePoint.transform.position, step);
            }
            else if (randomBusSelect == 3)
            {
                Bus1.SetActive(true);
                Bus1.transform.position = Vector3.MoveTowards(Bus1.transform.position, BusMovePoint1.transform.position, step);
            }
			else if (randomBusSelect == 4)
            {
                Truck1.SetActive(true);
                Truck1.transform.position = Vector3.MoveTowards(Truck1.transform.position, BusMovePoint1.transform.position, step);
            }
        }
    }
}
