/*
 * Counts every collider that enters this trigger, with no tag check, and prints the first three
 * arrivals. When the count reaches totalCarsInRace, which is 4, the object deactivates itself so
 * no later entry is counted.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarPositioningSystem : MonoBehaviour {

	public Text firstPosition;
	public Text secondPosition;
	public Text thirdPosition;

	private int counter = 0;
	private int totalCarsInRace = 4;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider Col)
	{
		counter++;

		if (counter == 1) 
		{
			print ("First");
		}
		else if(counter == 2)
		{
			print ("Second");
		}
		else if(counter == 3)
		{
			print ("Third");
		}

		if(counter == totalCarsInRace)
		{
			transform.gameObject.SetActive(false);
		}
	}
}
