/*
 * Runs the in-game menus: it shows and hides the pause, exit, settings, crash and damage panels,
 * sets Time.timeScale to freeze or resume play, and loads scenes for retry, next level and menu
 * navigation. Static flags isPause, isParked and SelectionMode hold state that other scripts and
 * later scenes can read. Crashed adds up damage, and at 100 or more it shows the crash panel;
 * confirming that panel passes the failure to the GameManager object. Each button handler plays a
 * click sound only when the "Sound" preference is 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    public GameObject PausePanel, LevelFailed, LevelComplete, ExitPanel, GamePlayUI, CrashPanel, Loading, DamagePanel, SettingPanel;
    public static bool isPause;
    public bool isCrash; public static bool isParked; public static string SelectionMode;
    public float BusDamage;
    public AudioSource ClickSound;
    void Start()
    {
        Time.timeScale = 1;
        isCrash = false;
        PausePanel.SetActive(false);
        DamagePanel.SetActive(false);
        // Static fields keep their values across scene loads, so these flags are reset here on
        // every load.
        isPause = false;
        isParked = false;
        ClickSound = GetComponent<AudioSource>();

    }

    void Update()
    {
        // The !isPause check stops Escape from reopening the exit panel while a pause, settings or
        // exit panel is already open.
        if (Input.GetKeyDown(KeyCode.Escape) && !isPause)
        {
            Time.timeScale = 0;
            ButtonClick();
            ExitPanel.SetActive(true);
            GamePlayUI.SetActive(false);
            isPause = true;
            SendMessageUpwards("SoundPause", SendMessageOptions.DontRequireReceiver);
        }
    }
    public void Pause()
    {
        isPause = true;
        ButtonClick();
        PausePanel.SetActive(true);
        GamePlayUI.SetActive(false);
        // Time keeps running for 2 seconds after the panel opens; if Resume runs first, isPause is
        // false and PauseWait skips the freeze.
        StartCoroutine(PauseWait());
        SendMessageUpwards("SoundPause", SendMessageOptions.DontRequireReceiver);
        AdsManager.instance.showAd(adLocation.Pause);

    }
    public void Resume()
    {
        Time.timeScale = 1;
        ButtonClick();
        isPause = false;
        GamePlayUI.SetActive(true);
        PausePanel.SetActive(false);
        SendMessageUpwards("SoundResume", SendMessageOptions.DontRequireReceiver);
    }
    IEnumerator PauseWait()
    {
        yield return new WaitForSeconds(2f);
        if (isPause)
        {
            Time.timeScale = 0.0f;
        }
    }
    public void Retry()
    {
        Time.timeScale = 1;
        ButtonClick(); 
        Loading.SetActive(true);
        // GameObject.Find returns only active objects, so each panel is hidden only if it is
        // currently shown.
        if (GameObject.Find("PausePanel"))
        {
            PausePanel.SetActive(false);
        }
        if (GameObject.Find("LevelFailed"))
        {
            LevelFailed.SetActive(false);
        }
        if (GameObject.Find("LevelComplete"))
        {
            LevelComplete.SetActive(false);
        }

        Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay");

        StartCoroutine(AdWait());
        AdsManager.instance.showAd(adLocation.Restart);
    }
    IEnumerator AdWait()
    {
        yield return new WaitForSeconds(0.3f);
    }

    public void MainMenu()
    {
        ButtonClick(); SelectionMode = "Main";
        SceneManager.LoadScene("MainMenu");
    }

    public void Next()
    {
        ButtonClick(); 
        // A missing key reads as 0, so the first Next stores 1; a stored 3 becomes 4.
        PlayerPrefs.SetInt("Level Number", PlayerPrefs.GetInt("Level Number") + 1);
        SelectionMode = "levels"; 
        SceneManager.LoadScene("MainMenu");
        AdsManager.instance.showAd(adLocation.NextLevel);
    }
    public void SelectionBtn(string mode)//main ,Levels
    {
        ButtonClick(); SelectionMode = mode;
        SceneManager.LoadScene("MainMenu");
    }
    public void ButtonClick()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ClickSound.Play();
        }
    }
    public void MoreGames()
    {
        ButtonClick();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Developer");
    }
    public void Yes()
    {
        ButtonClick();
        Application.Quit();
    }
    public void No()
    {
        Time.timeScale = 1;
        ButtonClick();
        isPause = false;
        ExitPanel.SetActive(false);
        GamePlayUI.SetActive(true);
    }
    public void Crashed(float damage)
    {
        // Damage adds up across hits: hits of 60 and 45 give 105, which passes the 100 threshold.
        BusDamage += damage;
        StartCoroutine(DamageImgControl());
        Debug.Log(BusDamage);
        // isCrash makes the panel appear once; later hits still add damage but skip this block.
        if (BusDamage >= 100 && !isCrash && !gameManager.gameOver)
        {
            isCrash = true;
            isParked = true;
            CrashPanel.SetActive(true);
            GamePlayUI.SetActive(false);
            DamagePanel.SetActive(false);
        }
    }
    public void Crashed_ok()
    {

        ButtonClick();
        CrashPanel.SetActive(false);
        // SendMessage without options requires a receiver for MissionFailed on that object.
        GameObject.Find("GameManager").SendMessage("MissionFailed");
    }

    IEnumerator DamageImgControl()
    {
        // StartCoroutine runs this body up to its first yield at once, so on the hit that passes
        // 100 the panel opens and Crashed hides it immediately.
        if (!gameManager.gameOver && !isCrash)
        {
            DamagePanel.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            DamagePanel.SetActive(false);
        }
    }
    public void Settings()
    {
        isPause = true;
        ButtonClick();
        SettingPanel.SetActive(true);
    }
    public void OK()
    {
        Time.timeScale = 1;
        ButtonClick();
        isPause = false;
        SettingPanel.SetActive(false);
    }
}
