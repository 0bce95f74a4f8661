/*
 * Settings panel that keeps the steering mode and the sound choice in PlayerPrefs. It mirrors them
 * into tick marks, RCC_Settings flags and the global audio volume. Start replays the saved choices
 * through the same click handlers, so the UI, vehicle input and storage agree from the first
 * frame.
 */
using UnityEngine;

public class setting : MonoBehaviour
{
    public GameObject SoundOn, SoundOf;
    public GameObject OnClickUI, OnClickSteering, OnClickTilt;
    public GameObject UITick, SteeringTick, TiltTick;
    public GameObject Setting;
    // Use this for initialization
    void Start()
    {
        // An unsaved key reads as 0, so a first run selects UI buttons and, below, sound on. Saved
        // values outside 0 to 2 change nothing.
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            OnClickUiButton();

        }
        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            OnClickSteeringButton();
        }
        else if (PlayerPrefs.GetInt("Control") == 2)
        {
            OnClickTiltButton();
        }

        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            OnClickSoundon();
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            OnClickSoundof();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickUiButton()
    {
        UITick.SetActive(true);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 0);
        // UI-button mode clears both RCC_Settings steering flags, while the other two handlers
        // each set exactly one of them.
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }

    public void OnClickSteeringButton()
    {
        UITick.SetActive(false);
        SteeringTick.SetActive(true);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 1);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
    }
    public void OnClickTiltButton()
    {
        UITick.SetActive(false);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(true);
        PlayerPrefs.SetInt("Control", 2);
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }
    public void OnClickSoundon()
    {
        // A stored value of 0 means sound on. The volume goes to 1 and the SoundOf object is shown
        // so the player can turn sound off.
        SoundOf.SetActive(true);
        SoundOn.SetActive(false);
        AudioListener.volume = 1;

        PlayerPrefs.SetInt("Sound", 0);
    }
    public void OnClickSoundof()
    {
        SoundOf.SetActive(false);
        SoundOn.SetActive(true);
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("Sound", 1);
    }
    public void OnclickExit()
    {
        Setting.SetActive(false);
    }
}
