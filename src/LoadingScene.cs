/*
 * Holds the splash screen for 2.5 seconds and shows the splash ad on Android only. It then waits
 * another 2.5 seconds and loads "MainMenu" asynchronously, about five seconds in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(loading());
        
    }

    IEnumerator loading()
    {
        yield return new WaitForSeconds(2.5f);

        if (Application.platform == RuntimePlatform.Android)
        {
            AdsManager.instance.showAd(adLocation.SplashAd);
        }

        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadSceneAsync("MainMenu");

    }

}
