/*
 * Drives a vehicle store screen where the player browses models, buys them with saved cash and
 * equips one. Ownership, the equipped model and the cash balance all live in PlayerPrefs, so every
 * purchase or equip persists across sessions. UI buttons call Next, Previous, Buy, Select, Yes, No
 * and OKButton, each of which moves arrayIndex or toggles panels. Update then eases the spec bars
 * and the camera toward whichever model arrayIndex points at. Buying is two-step: Buy only opens
 * the confirm panel, and Yes is what deducts cash and marks the model owned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class StoreManagerRikshaw : MonoBehaviour
{
    public GameObject videoButton;
    public GameObject buyButton;
    public GameObject selectButton;
    public GameObject selectedButton;
    public GameObject NECMessage;
    public GameObject ConfirmBuy;
    public GameObject nextButton;
    public GameObject previousButton;
    public Camera StoreCamera;
    public bl_SceneLoader Loading;
    /// <summary>
    /// One entry per model; arrayIndex indexes this array, so it must hold at least Items entries.
    /// </summary>
    public ModelCharacteristicsRikshaw[] ModelSpecs;
    public bool isVideo;
    /// <summary>
    /// Current model, kept in the range 0 to Items - 1 by Next and Previous.
    /// </summary>
    public int arrayIndex;
    public int ItemPrice;
    /// <summary>
    /// Number of browsable models; it bounds navigation and decides when the next button hides.
    /// </summary>
    public int Items;
    public Text PriceText;
    public Text totalCashText;
    public Image[] specsSlider;
    public AudioSource BtnClickSound;
    public Button Play;
    public Vector3 cameraOffset = new Vector3(0f, 1f, 0f);

    private const string placementID = "rewardedVideo";

    private void OnEnable()
    {
        // Inside the Windows editor only, the balance is reset to 10000 on every enable so
        // purchases can be tested.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            PlayerPrefs.SetInt("Cash", 10000);
        }
        isVideo = false;
        Time.timeScale = 1;
        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();
        // Model 0 is marked owned on every enable, so it can always be selected.
        PlayerPrefs.SetInt("BuyItem_Rikshaw0", 1);
        Play.gameObject.SetActive(false);
        // The body acts only on the pass where i equals arrayIndex, so the price shown is the
        // current model's.
        for (int i = 0; i < Items; i++)
        {
            if (i == arrayIndex)
            {
                PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
            }
        }
        // The key "BuyItem_Rikshaw" plus the index holds 1 once that model is bought.
        if (PlayerPrefs.GetInt("BuyItem_Rikshaw" + arrayIndex) == 1)
        {
            if (PlayerPrefs.GetInt("EquipedItemRikshaw") == arrayIndex)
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
        // Hides navigation at the ends of the list, e.g. with Items = 5, next hides at index 4 and
        // previous hides at 0.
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

        // When the static menuController.islevelBack flag is set, the screen opens in the select
        // state instead of the buy state.
        if (menuController.islevelBack)
        {
            buyButton.SetActive(false);
            selectButton.SetActive(true);
            selectedButton.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash"));
        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();
        // Specs are divided by 100 to get a 0 to 1 fill, e.g. EngineRPM 80 gives 0.8. Lerping by
        // Time.deltaTime eases each bar toward it a little every frame.
        specsSlider[0].fillAmount = Mathf.Lerp(specsSlider[0].fillAmount, ModelSpecs[arrayIndex].EngineRPM / 100, Time.deltaTime);
        specsSlider[1].fillAmount = Mathf.Lerp(specsSlider[1].fillAmount, ModelSpecs[arrayIndex].Speed / 100, Time.deltaTime);
        specsSlider[2].fillAmount = Mathf.Lerp(specsSlider[2].fillAmount, ModelSpecs[arrayIndex].Stability / 100, Time.deltaTime);
        // The target sits 15 units behind the model along the camera's facing direction, lifted by
        // cameraOffset. Lerping with Time.deltaTime * 5 makes the camera glide there rather than
        // jump.
        StoreCamera.transform.position = Vector3.Lerp(StoreCamera.transform.position, ModelSpecs[arrayIndex].itemPos -StoreCamera.transform.forward*15f + cameraOffset, Time.deltaTime * 5f);
    }
    public void Next()
    {
        BtnSoundControl();
        Debug.Log("Next");
        // At the last index nothing changes; the button visibility is still refreshed below.
        if (arrayIndex < Items - 1)
        {
            arrayIndex++;
            for (int i = 0; i <= Items - 1; i++)
            {

                if (i == arrayIndex)
                {
                    // Owned models show select instead of buy. Unowned ones show buy and hide both
                    // the selected state and Play.
                    if (PlayerPrefs.GetInt("BuyItem_Rikshaw" + arrayIndex) == 1)
                    {
                        Debug.Log("buy item rikshaw index on next button");
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        if (PlayerPrefs.GetInt("EquipedItemRikshaw") == arrayIndex)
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
        // Mirrors Next, stepping back one model; at index 0 nothing changes.
        if (arrayIndex > 0)
        {
            arrayIndex--;
            for (int i = 0; i <= Items - 1; i++)
            {
                if (i == arrayIndex)
                {
                    if (PlayerPrefs.GetInt("BuyItem_Rikshaw" + arrayIndex) == 1)
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        if (PlayerPrefs.GetInt("EquipedItemRikshaw") == arrayIndex)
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

    /// <summary>
    /// Only opens a panel and never spends cash. With cash 2000 and price 3000 the not-enough-cash
    /// message shows; with cash 3000 the confirm panel shows.
    /// </summary>
    public void Buy()
    {
        BtnSoundControl();
        if (PlayerPrefs.GetInt("Cash") >= ModelSpecs[arrayIndex].Price)
        {
            ConfirmBuy.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Cash") < ModelSpecs[arrayIndex].Price)
        {
            NECMessage.SetActive(true);
        }

    }

    /// <summary>
    /// The model is equipped and Play shown only if it is owned, but the buttons switch to the
    /// selected state either way.
    /// </summary>
    public void Select()
    {
        BtnSoundControl();
        if (PlayerPrefs.GetInt("BuyItem_Rikshaw" + arrayIndex) == 1)
        {
            PlayerPrefs.SetInt("EquipedItemRikshaw", arrayIndex);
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

    /// <summary>
    /// Confirms a purchase: marks the model owned, then subtracts its price, e.g. cash 5000 and
    /// price 3000 leave 2000. The balance is not checked again here, so it relies on Buy having
    /// opened the panel.
    /// </summary>
    public void Yes()
    {
        BtnSoundControl();
        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
        PlayerPrefs.SetInt("BuyItem_Rikshaw" + arrayIndex, 1);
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
        BtnClickSound.Play();
    }

    public void WatchVideo()
    {
        // The reward is applied by adReward, not here.
        AdsManager.instance.showUnityRewarded();
    }
    public void adReward()
    {
        // Adds 1000 to the saved balance, e.g. 2000 becomes 3000, then hides the video button.
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 1000);
        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();
        videoButton.SetActive(false);
        isVideo = false;
    }
}

/// <summary>
/// Inspector-editable stats for one model; itemPos is the world point the store camera frames.
/// </summary>
[System.Serializable]
public class ModelCharacteristicsRikshaw
{
    public float EngineRPM;
    public float Speed;
    public float Stability;
    public float Brakes;
    public int Price;
    public Vector3 itemPos;
}
