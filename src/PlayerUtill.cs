using UnityEngine;
using AppAdvisory.Ads;

public class PlayerUtill : MonoBehaviour
{
    public GameObject Rocket;
    public GameObject StartPosition;
    public GameObject StartPosition2;
    public GameController GC;
    bool RocketRefreshed;
    public GameObject[] MaleCharacters = new GameObject[0];
    public GameObject[] FeMaleCharacters = new GameObject[0];
    public GameObject Fire;
    bool AddsShowed;
    int CarHealth = 100;
    // Use this for initialization
    void Start()
    {

        // Character indexes come from MainMenu's MCS/FCS keys and must be within each array. If
        // neither key is -1, no character is activated.
        if (PlayerPrefs.GetInt("MCS") == -1)
        {
            print("Female");
            FeMaleCharacters[PlayerPrefs.GetInt("FCS")].SetActive(true);
        }
        if (PlayerPrefs.GetInt("FCS") == -1)
        {
            MaleCharacters[PlayerPrefs.GetInt("MCS")].SetActive(true);
        }
        AddsShowed = false;
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void FireRocket()
    {
        Instantiate(Rocket, StartPosition.transform.position, Quaternion.identity);
    }
    public void FireRocket2()
    {
        Instantiate(Rocket, StartPosition2.transform.position, Quaternion.identity);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.root.gameObject.CompareTag("enemy"))
        {
            // This uses the enemy body's speed, not this car's. Only hits above 10 cost health, and
            // none once the car is stopped.
            if (CarHealth >= 0 && col.transform.GetComponent<Rigidbody>().velocity.magnitude > 10)
            {
                CarHealth -= 25;
                // Health steps 100, 75, 50, 25, 0, -25, so the fifth fast hit stops the car, once.
                if (CarHealth < 0)
                {
                    transform.GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
                    transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    // The game-over screen waits 1 second after the engine is stopped.
                    Invoke("GameoverShow", 1);
                }
            }
        }
    }

    public void GameoverShow()
    {
        GC.OnGameOver();
    }

	void OnTriggerEnter(Collider col)
	{
        if(col.gameObject.CompareTag("Trophy"))
        {
            // Hiding the trophy's whole root keeps it from firing this trigger again.
            col.gameObject.transform.root.transform.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 3000);
            // Mission advances only when MS is at most Mission. For example, Mission 2 with MS 2
            // becomes 3, while MS 3 leaves it at 2.
            if(PlayerPrefs.GetInt("Mission")+1>PlayerPrefs.GetInt("MS"))
            {
                 PlayerPrefs.SetInt("Mission", PlayerPrefs.GetInt("Mission") + 1);
                 Invoke("ShowLevels", 3);
                 print("Mission Incremented");
            }
           
            GC.MissionComplete();

            // The interstitial shows only while AddsShowed is false, and then it is set so it
            // shows once.
            if (! AddsShowed)
            {
                Singleton<AdsManager>.Instance.ShowInterstitial();
                AddsShowed = true;
            }
        }
    }

    public void ShowLevels()
    {
        print(PlayerPrefs.GetInt("Mission"));
    }
}  
