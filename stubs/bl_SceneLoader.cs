// Stand-in for the loading-screen asset: LoadLevel loads the named scene, with no progress bar.
using UnityEngine;
using UnityEngine.SceneManagement;

public class bl_SceneLoader : MonoBehaviour
{
    public void LoadLevel(string level)
    {
        SceneManager.LoadSceneAsync(level);
    }
}
