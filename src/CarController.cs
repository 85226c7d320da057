/*
 * Switches the steering mode of the car tagged "Traffic" between tilt and on-screen buttons,
 * keeping two UI toggles and the saved "Tilt" and "Btn_controls" keys in step. Start applies the
 * saved "Tilt" value to the car flags and toggles. tilt() and ButtonCarCtrl() are the toggle
 * handlers. Each plays the click sound when "Sound" is 1, writes both keys, and locks the chosen
 * toggle while unlocking the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarController : MonoBehaviour
{
    public Toggle btnTilt;
    public Toggle btncntrl;
    public RCCCarControllerV2 CarControllerScript;
    public AudioSource ClickSound;

    // Use this for initialization
    void Start()
    {
        // The steering flags changed below all belong to the object found here with tag "Traffic".
        CarControllerScript = GameObject.FindWithTag("Traffic").GetComponent<RCCCarControllerV2>();


        Debug.Log("car btn controller " + PlayerPrefs.GetInt("Btn_controls"));
        Debug.Log("car tilt control " + PlayerPrefs.GetInt("Tilt"));
        ClickSound = GetComponent<AudioSource>();
        // Saved "Tilt" picks the starting mode, and a value other than 0 or 1 changes neither the
        // car flags nor the toggles.
        if (PlayerPrefs.GetInt("Tilt") == 1)
        {
            CarControllerScript.useAccelerometerForSteer = true;
            CarControllerScript.autoFindButtons = false;


            Debug.Log("tilt 1");
            btnTilt.isOn = true;
            if (btnTilt.isOn)
            {
                btncntrl.isOn = false;
            }
        }
        else if (PlayerPrefs.GetInt("Tilt") == 0)
        {
            CarControllerScript.useAccelerometerForSteer = false;
            CarControllerScript.autoFindButtons = true;

            Debug.Log("tilt 0");
            btncntrl.isOn = true;
            if (btncntrl.isOn)
            {
                btnTilt.isOn = false;
            }
        }
        CarControllerScript = GameObject.FindWithTag("Traffic").GetComponent<RCCCarControllerV2>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ButtonClick()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ClickSound.Play();
        }
    }

    /// <summary>
    /// The car flags switch to tilt before the toggle is checked, so they change even when btnTilt
    /// reads off; the saved keys and the lock follow only when it is on.
    /// </summary>
    public void tilt()
    {
        Debug.Log("tilt of vehicle" + CarControllerScript.useAccelerometerForSteer);
        CarControllerScript.useAccelerometerForSteer = true;
        CarControllerScript.autoFindButtons = false;
        ButtonClick();
        if (btnTilt.isOn)
        {
            btncntrl.isOn = false;
            Debug.Log("tilt of vehicle");
            PlayerPrefs.SetInt("Tilt", 1);
            PlayerPrefs.SetInt("Btn_controls", 0);
            if ((PlayerPrefs.GetInt("Tilt") == 1) && (PlayerPrefs.GetInt("Btn_controls") == 0))
            {
                // Locking the active toggle stops the player from unticking the current mode, so
                // switching happens only through the other toggle.
                btnTilt.interactable = false;
                btncntrl.interactable = true;
            }
        }
    }

    public void ButtonCarCtrl()
    {
        ButtonClick();
        if (btncntrl.isOn)
        {
            btnTilt.isOn = false;
            CarControllerScript.useAccelerometerForSteer = false;
            CarControllerScript.autoFindButtons = true;
            PlayerPrefs.SetInt("Btn_controls", 1);
            PlayerPrefs.SetInt("Tilt", 0);
            if ((PlayerPrefs.GetInt("Btn_controls") == 1) && (PlayerPrefs.GetInt("Tilt") == 0))
            {
                btncntrl.interactable = false;
                btnTilt.interactable = true;
            }
        }
    }

}
