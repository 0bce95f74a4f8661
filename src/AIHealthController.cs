/*
 * Tracks an AI car's health and disables the car when it is killed. A hit from an object whose
 * root is tagged PlayerBumper, moving faster than 10, costs 25 health. A rocket hit pushes the car
 * away and schedules KillCar one second later. A kill stops the engine, marks the AI controller
 * dead, shows the fire and freezes the rigidbody until ResetCar frees it 0.3 s later. After 10 s,
 * DestroyCar lowers the enemy count and destroys the car's root. killTriggered keeps the ram and
 * rocket paths from killing the car more than once.
 */
using UnityEngine;

public class AIHealthController : MonoBehaviour 
{
	int CarHealth;

	RCC_AICarController aiController;

	public GameObject Fire;
	public GameObject CombosExplosion;

	bool killTriggered;


	void Start () 
	{
		CarHealth = 100;

		aiController = transform.GetComponent<RCC_AICarController>();
	}

	void Update () 
	{
		
	}


	void OnCollisionEnter(Collision col)
	{
		if(col.transform.root.gameObject.CompareTag("PlayerBumper"))
		{
			if(col.transform.GetComponent<Rigidbody>().velocity.magnitude > 10f)
			{
				CarHealth -= 25;

				transform.GetComponent<RCC_AICarController>().PlayerCCar = col.gameObject;

				// Strictly below zero, so from 100 the fifth fast ram (health -25) kills, not the
				// fourth (health 0); a car already killed by a ram or a rocket is not killed again.
				if(CarHealth < 0 && !killTriggered)
				{
					killTriggered = true;
					transform.GetComponent<RCC_CarControllerV3>().KillOrStartEngine();

					aiController.carIsDead = true;

					Fire.SetActive(true);

					transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					Invoke("ResetCar" , 0.3f);

					Invoke("DestroyCar" , 10f);
				}
			}
		}

		if(col.transform.root.gameObject.CompareTag("rocket"))
		{	
			// Points from the car toward the contact, then is negated so the force pushes the car
			// away from the impact.
			Vector3 dir = col.contacts[0].point - transform.position;
			dir = -dir.normalized;
			GetComponent<Rigidbody>().AddForce(dir*1000000);

			if(!killTriggered)
			{
				Invoke("KillCar",1f);
				killTriggered = true;
			}


			Instantiate(CombosExplosion , col.transform.position , col.transform.rotation);
			Destroy(col.gameObject);
		}
	}

	public void KillCar()
	{
		transform.GetComponent<RCC_CarControllerV3>().KillOrStartEngine();

		aiController.carIsDead = true;

		Fire.SetActive(true);

		transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		Invoke("ResetCar" , 0.3f);

		Invoke("DestroyCar" , 10f);
	}
	public void DestroyCar()
	{
		GameController.enemyCar--;
		transform.gameObject.SetActive(false);
		Destroy(transform.root.gameObject);
	}

	public void ResetCar()
	{
		transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
	}
}
