/*
 * Parking spot trigger that completes once the "Player" object stays inside for about four
 * seconds. While it stays, the slider fills with elapsed time and the countdown shows whole
 * seconds; leaving resets both. When time runs out the car controls are hidden, and a second later
 * the success text shows, UIController.isPause is set, GameManager gets CalculateScore with 100,
 * and the static isComplete is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Parking : MonoBehaviour
{
    float sec;
    public Text ParkingText;
    public Text CountDownText;


    public GameObject CarControls;
    public GameObject Slider;
    public Slider ParkingTimeSlider;
    public bool isUp;


    /// <summary>
    /// Static, so it is shared by every Parking instance and reset by each one's Start.
    /// </summary>
    public static bool isComplete;



    // Use this for initialization
    void Start()
    {
        Slider.SetActive(false);
        CarControls.SetActive(true);
        ParkingText.enabled = false;
        CountDownText.enabled = false;
        sec = 4f;
        isUp = false;
        isComplete = false;
    }

    // Update is called once per frame
    void Update()
    {




    }

    void OnTriggerStay(Collider other)
    {

        if ((other.gameObject.tag == "Player") && (!isUp))
        {
            // The slider stops filling just past 4 or once UIController.isParked is set, but sec
            // keeps counting, so completion does not depend on the slider.
            if (ParkingTimeSlider.value <= 4f && (!UIController.isParked))
            {
                Slider.SetActive(true);
                ParkingTimeSlider.value += Time.deltaTime;
                CountDownText.enabled = true;
                // The cast truncates, so a value of 2.7 shows "2".
                CountDownText.text = ((int)ParkingTimeSlider.value).ToString();

            }
            // Inside a physics callback Time.deltaTime equals the fixed step, so at 0.02 s the
            // 4-second timer runs out after 200 steps inside the trigger.
            sec -= Time.deltaTime;
            if (sec <= 0f)
            {

                isUp = true;
                CarControls.SetActive(false);
                StartCoroutine(PositionSet());
                Debug.Log("Trigger Enter");
                CountDownText.enabled = false;

            }
        }
    }

    // Leaving the spot starts the 4 seconds over.
    void OnTriggerExit(Collider other)
    {
        if ((other.gameObject.tag == "Player") && (!isUp))
        {
            sec = 4f;
            ParkingTimeSlider.value = 0f;
        }
    }

    IEnumerator PositionSet()
    {
        yield return new WaitForSeconds(1);
        Slider.SetActive(false);
        ParkingText.enabled = true;
        UIController.isPause = true;
        GameObject.Find("GameManager").SendMessage("CalculateScore", 100);
        isComplete = true;
    }

}
