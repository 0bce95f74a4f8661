/*
 * Runs a menu of three panels, vehicle, level and environment, and shows one at a time. Start
 * opens on the level panel and unlocks level buttons from the saved "Mission" count.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelselection : MonoBehaviour
{
    public GameObject vehicalselection;
    public GameObject LevelSelection;
    public GameObject EnviornmentSelection;
    int MissionToUnlock;
    public GameObject[] Levelsbtn = new GameObject[0];
    // Use this for initialization
    void Start()
    {
        vehicalselection.SetActive(false);
        LevelSelection.SetActive(true);
        EnviornmentSelection.SetActive(false);
        // An unsaved key reads as 0, so no buttons unlock. A count of 3 enables buttons 0, 1 and 2
        // and hides the second child of each.
        MissionToUnlock = PlayerPrefs.GetInt("Mission");
        for (int i = 0; i < MissionToUnlock; i++)
        {
            Levelsbtn[i].GetComponent<Button>().enabled = true;
            Levelsbtn[i].transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void onclickLevel(string MissionNumber)
    {
        // The picked level number is saved under "MS" before the environment panel opens. A
        // non-numeric string throws here, before any panel changes.
        PlayerPrefs.SetInt("MS",Convert.ToInt32(MissionNumber));
        LevelSelection.SetActive(false);
        EnviornmentSelection.SetActive(true);
    }
    public void OnclickBack()
    {
        LevelSelection.SetActive(false);
        vehicalselection.SetActive(true);
    }
}
