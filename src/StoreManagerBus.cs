/*
 * Runs the bus store with the same flow as the jeep store, keyed by "BuyItem_Bus<index>" for
 * ownership and "EquipedItemBus" for the equipped choice. arrayIndex selects the ModelSpecs entry
 * shown, and Next and Previous step it within 0..Items-1 and rebuild the button states. Update
 * eases three stat bars and the camera toward that entry every frame. Buy only opens a confirm or
 * not-enough-cash panel, Yes performs the purchase, and Select equips an owned bus and reveals
 * Play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
/// <summary>
/// 	
/// Store manager for detail view
/// 
/// </summary>

public class StoreManagerBus : MonoBehaviour
{

    public GameObject videoButton;
    public GameObject buyButton, selectButton, selectedButton, NECMessage, ConfirmBuy, nextButton, previousButton;
    public Camera StoreCamera;
    public bl_SceneLoader Loading;
    /// <summary>
    /// Indexed by arrayIndex throughout, so it must hold at least Items entries.
    /// </summary>
    public ModelCharacteristicsBus[] ModelSpecs;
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
        // Resetting the time scale keeps Update's deltaTime-driven easing moving after arriving
        // from a paused state.
        Time.timeScale = 1;

        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();

        // Bus 0 is always owned, so there is always something to select.
        PlayerPrefs.SetInt("BuyItem_Bus" + 0, 1);

        Play.gameObject.SetActive(false);


        // This loop reduces to setting the price of the current index, and does nothing if
        // arrayIndex is Items or more.
        for (int i = 0; i < Items; i++)
        {
            if (i == arrayIndex)
            {
                PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
            }
        }


        // Only an owned bus changes the buttons here; for an unowned one they stay as last set.
        if (PlayerPrefs.GetInt("BuyItem_Bus" + arrayIndex) == 1)
        {
            if (PlayerPrefs.GetInt("EquipedItemBus") == arrayIndex)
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
        // For Items 3, index 2 hides Next and index 0 hides Previous; any index in between shows
        // both.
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

        // The return-from-levels flag overrides ownership and shows Select.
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

        // A stat of 50 targets half fill. Lerp with t = deltaTime moves about 1.7% of the
        // remaining gap per frame at 60 fps.
        specsSlider[0].fillAmount = Mathf.Lerp(specsSlider[0].fillAmount, ModelSpecs[arrayIndex].EngineRPM / 100, Time.deltaTime);
        specsSlider[1].fillAmount = Mathf.Lerp(specsSlider[1].fillAmount, ModelSpecs[arrayIndex].Speed / 100, Time.deltaTime);
        specsSlider[2].fillAmount = Mathf.Lerp(specsSlider[2].fillAmount, ModelSpecs[arrayIndex].Stability / 100, Time.deltaTime);

        // The target sits 15 units back along the camera's current forward from itemPos, plus
        // cameraOffset, so the camera slides without turning.
        StoreCamera.transform.position = Vector3.Lerp(StoreCamera.transform.position, ModelSpecs[arrayIndex].itemPos + (-StoreCamera.transform.forward * 15) + cameraOffset, Time.deltaTime * 5);

    }



    public void Next()
    {
        BtnSoundControl();
        Debug.Log("Next");
        // Moving past the last bus is ignored, though the navigation buttons below are refreshed
        // anyway.
        if (arrayIndex < Items - 1)
        {
            arrayIndex++;
            for (int i = 0; i <= Items - 1; i++)
            {
                if (i == arrayIndex)
                {
                    if (PlayerPrefs.GetInt("BuyItem_Bus" + arrayIndex) == 1)
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        // An equipped bus leaves Selected and Play untouched; an owned but
                        // unequipped one hides both.
                        if (PlayerPrefs.GetInt("EquipedItemBus") == arrayIndex)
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
            // The index drops by one only above 0, so Previous at the first bus only re-runs the
            // visibility checks.
            arrayIndex--;

            for (int i = 0; i <= Items - 1; i++)
            {
                if (i == arrayIndex)
                {
                    if (PlayerPrefs.GetInt("BuyItem_Bus" + arrayIndex) == 1)
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        if (PlayerPrefs.GetInt("EquipedItemBus") == arrayIndex)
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
        // Cash equal to the price counts as enough.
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
        // Equipping needs ownership, but the button swap below happens even for an unowned bus.
        if (PlayerPrefs.GetInt("BuyItem_Bus" + arrayIndex) == 1)
        {
            PlayerPrefs.SetInt("EquipedItemBus", arrayIndex);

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
        PlayerPrefs.SetInt("BuyItem_Bus" + arrayIndex, 1);
        // The price is subtracted from the saved cash with no new check, so this step depends on
        // Buy having gated ConfirmBuy.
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
        // Plays on every button press regardless of the "Sound" preference.
        BtnClickSound.Play();
    }
    public void WatchVideo()
    {
        // Only asks the AdsManager singleton for a rewarded ad; no reward is granted here.
        AdsManager.instance.showUnityRewarded();
    }

}

/// <summary>
/// Serializable so the bus stats, price and camera target are set per element in the Inspector.
/// </summary>
[System.Serializable]
public class ModelCharacteristicsBus
{

    public float EngineRPM, Speed, Stability, Brakes;
    public int Price;
    public Vector3 itemPos;

}
