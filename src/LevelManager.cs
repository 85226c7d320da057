/*
 * Unlocks level-select buttons for three vehicle groups from saved flags and passes a chosen level
 * on to the menu. On every enable, button i of each group becomes interactable only if its key
 * ("AutoLevel_i", "JeepLevel_i" or "BusLevel_i") is 1. SelectLevels stores the level under "Level
 * Number", messages the "MenuManager" object and may show a game-start ad.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public UnityEngine.UI.Button[] AutoLevels;
    public UnityEngine.UI.Button[] JeepLevels;
    public UnityEngine.UI.Button[] BusLevels;
    AudioSource ClickSound;

    // Use this for initialization
    void Start()
    {
        ClickSound = GetComponent<AudioSource>();
    }
    void OnEnable()
    {
        // Level 0 of each group is written as unlocked on every enable, so on a fresh install,
        // where GetInt returns 0, the first button is still usable.
        PlayerPrefs.SetInt("AutoLevel_0", 1);
        PlayerPrefs.SetInt("JeepLevel_0", 1);
        PlayerPrefs.SetInt("BusLevel_0", 1);

        for (int i = 0; i <= AutoLevels.Length - 1; i++)
        {

            if (PlayerPrefs.GetInt("AutoLevel_" + i) == 1)
            {
                AutoLevels[i].interactable = true;
            }
            else
            {
                AutoLevels[i].interactable = false;
            }
        }
        for (int i = 0; i <= JeepLevels.Length - 1; i++)
        {
            if (PlayerPrefs.GetInt("JeepLevel_" + i) == 1)
            {
                JeepLevels[i].interactable = true;
            }
            else
            {
                JeepLevels[i].interactable = false;
            }
        }
        for (int i = 0; i <= BusLevels.Length - 1; i++)
        {
            if (PlayerPrefs.GetInt("BusLevel_" + i) == 1)
            {
                BusLevels[i].interactable = true;
            }
            else
            {
                BusLevels[i].interactable = false;
            }
        }

    }


    public void SelectLevels(int level)
    {
        ButtonClick();
        PlayerPrefs.SetInt("Level Number", level);
        // The message carries only an empty string, so the chosen level reaches other code through
        // the "Level Number" key written just before.
        GameObject.Find("MenuManager").SendMessage("LevelsSelection", string.Empty);
        if (PlayerPrefs.GetInt("GamePanelAds") == 1)
        {
            AdsManager.instance.showAd(adLocation.GameStart);
        }
    }



    public void ButtonClick()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ClickSound.Play();
        }
    }
}
