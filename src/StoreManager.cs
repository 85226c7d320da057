/*
 * Runs a one-at-a-time jeep store backed by PlayerPrefs. arrayIndex picks the shown ModelSpecs
 * entry, and Next and Previous move it within 0..Items-1, resetting the buy, select, selected and
 * play buttons from the "BuyItem_Jeep<index>" ownership flag. Each frame Update eases the camera
 * and three stat bars toward the current entry. Buying takes two steps: Buy opens the confirm
 * panel only when "Cash" covers the price, and Yes deducts the price and marks the item owned.
 * Select stores the index in "EquipedItemJeep" and reveals Play only for an owned item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
/// <summary>
/// 	
/// Store manager for detail view
/// 
/// </summary>

public class StoreManager : MonoBehaviour
{

    public GameObject videoButton;
    public GameObject buyButton, selectButton, selectedButton, NECMessage, ConfirmBuy, nextButton, previousButton;
    public Camera StoreCamera;
    public bl_SceneLoader Loading;
    /// <summary>
    /// Every lookup uses ModelSpecs[arrayIndex], so the array needs at least Items entries and
    /// arrayIndex must start inside 0..Items-1.
    /// </summary>
    public ModelCharacteristics[] ModelSpecs;
    public bool isVideo;
    public int arrayIndex, ItemPrice;
    public int Items;
    public Vector3 cameraOffset = new Vector3(0, 1, 0);
    public Text PriceText, totalCashText;
    public Image[] specsSlider;
    public AudioSource BtnClickSound;
    public Button Play;
    private string placementID = "rewardedVideo";



    void OnEnable()
    {
        isVideo = false;
        // Time scale is forced back to 1 because Update's easing scales by Time.deltaTime, which
        // stays 0 while the game is paused.
        Time.timeScale = 1;
        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();

        PlayerPrefs.SetInt("BuyItem_0", 1);

        Play.gameObject.SetActive(false);


        // Only the pass where i equals arrayIndex does anything, so this writes the current price,
        // and only when arrayIndex is below Items.
        for (int i = 0; i < Items; i++)
        {
            if (i == arrayIndex)
            {
                PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
            }
        }

        // The first jeep is marked owned so it can always be selected. For an unowned index the
        // buttons keep whatever state they last had.
        PlayerPrefs.SetInt("BuyItem_Jeep" + 0, 1);
        if (PlayerPrefs.GetInt("BuyItem_Jeep" + arrayIndex) == 1)
        {
            if (PlayerPrefs.GetInt("EquipedItemJeep") == arrayIndex)
            {
                buyButton.SetActive(false);
                selectButton.SetActive(true);
            }
            else
            {
                buyButton.SetActive(false);
                selectButton.SetActive(true);
            }
        }
        // The end buttons hide at the bounds: with Items 5, index 4 hides Next and index 0 hides
        // Previous.
        if (arrayIndex == Items - 1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }
        if (arrayIndex == 0)
        {
            previousButton.SetActive(false);
        }
        else
        {
            previousButton.SetActive(true);
        }

        // Coming back from the level screen shows Select whatever the ownership flag says.
        if (menuController.islevelBack)
        {
            buyButton.SetActive(false);
            selectedButton.SetActive(false);
            selectButton.SetActive(true);
        }
    }

    void Update()
    {
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash"));

        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();

        // Stats on a 0–100 scale become fill amounts, so EngineRPM 80 targets 0.8. With t set to
        // deltaTime, each frame closes a small share of the gap, so the bar eases instead of
        // jumping.
        specsSlider[0].fillAmount = Mathf.Lerp(specsSlider[0].fillAmount, ModelSpecs[arrayIndex].EngineRPM / 100, Time.deltaTime);
        specsSlider[1].fillAmount = Mathf.Lerp(specsSlider[1].fillAmount, ModelSpecs[arrayIndex].Speed / 100, Time.deltaTime);
        specsSlider[2].fillAmount = Mathf.Lerp(specsSlider[2].fillAmount, ModelSpecs[arrayIndex].Stability / 100, Time.deltaTime);

        // The camera aims at a point 15 units behind the item along its own current forward,
        // raised by cameraOffset. At 60 fps, t = deltaTime * 5 is about 0.08.
        StoreCamera.transform.position = Vector3.Lerp(StoreCamera.transform.position, ModelSpecs[arrayIndex].itemPos + (-StoreCamera.transform.forward * 15) + cameraOffset, Time.deltaTime * 5);

    }



    public void Next()
    {
        BtnSoundControl();
        Debug.Log("Next");
        // At the last item the index stays put, but the Next and Previous visibility below is
        // still refreshed.
        if (arrayIndex < Items - 1)
        {
            arrayIndex++;
            for (int i = 0; i <= Items - 1; i++)
            {
                if (i == arrayIndex)
                {
                    if (PlayerPrefs.GetInt("BuyItem_Jeep" + arrayIndex) == 1)
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        // For the equipped item only Buy and Select are set; Selected and Play
                        // keep their current state.
                        if (PlayerPrefs.GetInt("EquipedItemJeep") == arrayIndex)
                        {
                            buyButton.SetActive(false);
                            selectButton.SetActive(true);
                        }
                        else
                        {
                            buyButton.SetActive(false);
                            selectButton.SetActive(true);
                            selectedButton.SetActive(false);
                            Play.gameObject.SetActive(false);
                        }

                    }
                    else
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        buyButton.SetActive(true);
                        selectButton.SetActive(false);
                        selectedButton.SetActive(false);
                        Play.gameObject.SetActive(false);
                    }
                }
            }
        }
        if (arrayIndex == Items - 1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }
        if (arrayIndex == 0)
        {
            previousButton.SetActive(false);
        }
        else
        {
            previousButton.SetActive(true);
        }

    }


    public void Previous()
    {
        BtnSoundControl();
        if (arrayIndex > 0)
        {
            arrayIndex--;

            for (int i = 0; i <= Items - 1; i++)
            {
                if (i == arrayIndex)
                {

                    if (PlayerPrefs.GetInt("BuyItem_Jeep" + arrayIndex) == 1)
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        if (PlayerPrefs.GetInt("EquipedItemJeep") == arrayIndex)
                        {
                            buyButton.SetActive(false);
                            selectButton.SetActive(true);
                        }
                        else
                        {
                            buyButton.SetActive(false);
                            selectButton.SetActive(true);
                            selectedButton.SetActive(false);
                            Play.gameObject.SetActive(false);
                        }

                    }
                    else
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        buyButton.SetActive(true);
                        selectButton.SetActive(false);
                        selectedButton.SetActive(false);
                        Play.gameObject.SetActive(false);
                    }
                }
            }
        }
        if (arrayIndex == Items - 1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }
        if (arrayIndex == 0)
        {
            previousButton.SetActive(false);
        }
        else
        {
            previousButton.SetActive(true);
        }


    }

    public void Buy()
    {
        BtnSoundControl();
        // Equal cash is enough: 500 against a price of 500 opens the confirm panel.
        if (PlayerPrefs.GetInt("Cash") >= ModelSpecs[arrayIndex].Price)
        {

            ConfirmBuy.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Cash") < ModelSpecs[arrayIndex].Price)
        {
            NECMessage.SetActive(true);
        }
    }

    public void Select()
    {
        BtnSoundControl();
        Debug.Log("select button ");
        // For an unowned item nothing is saved and Play stays hidden, yet the buttons below still
        // switch to Selected.
        if (PlayerPrefs.GetInt("BuyItem_Jeep" + arrayIndex) == 1)
        {
            Debug.Log("select button ");
            PlayerPrefs.SetInt("EquipedItemJeep", arrayIndex);

            Play.gameObject.SetActive(true);
        }
        buyButton.SetActive(false);
        selectButton.SetActive(false);
        selectedButton.SetActive(true);
    }

    public void OKButton()
    {
        BtnSoundControl();
        NECMessage.SetActive(false);
    }
    public void Yes()
    {
        BtnSoundControl();
        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
        PlayerPrefs.SetInt("BuyItem_Jeep" + arrayIndex, 1);
        // Cash is not checked again here. The subtraction relies on Buy having opened ConfirmBuy
        // only when cash covered the price; for example, 1200 - 500 leaves 700.
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - ModelSpecs[arrayIndex].Price);
        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();
        buyButton.SetActive(false);
        selectButton.SetActive(true);
        selectedButton.SetActive(false);
        ConfirmBuy.SetActive(false);
    }
    public void No()
    {
        BtnSoundControl();
        ConfirmBuy.SetActive(false);
    }
    public void BtnSoundControl()
    {
        // This click sound plays without checking the "Sound" preference.
        BtnClickSound.Play();
    }
    public void WatchVideo()
    {
        // Only requests the rewarded ad from the AdsManager singleton; nothing in this class
        // grants a reward.
        AdsManager.instance.showUnityRewarded();
    }

}



/// <summary>
/// Serializable so each entry's stats, price and camera target can be edited in the Inspector as
/// elements of ModelSpecs.
/// </summary>
[System.Serializable]
public class ModelCharacteristics
{

    public float EngineRPM, Speed, Stability, Brakes;
    public int Price;
    public Vector3 itemPos;

}
