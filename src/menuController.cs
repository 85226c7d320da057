using UnityEngine;

/// <summary>
/// Main menu manager on "MenuManager"; opens the level panel when the player comes back from a
/// level.
/// </summary>
public class menuController : MonoBehaviour
{
    public GameObject MainPanel, LevelsPanel, Loading;
    public static bool islevelBack;

    // Use this for initialization
    void Start()
    {
        // Next writes "levels" and SelectionBtn's comment says "Levels", so either case counts.
        islevelBack = string.Equals(UIController.SelectionMode, "levels", System.StringComparison.OrdinalIgnoreCase);
        LevelsPanel.SetActive(islevelBack);
        MainPanel.SetActive(!islevelBack);
    }

    /// <summary>
    /// Sent by LevelManager once "Level Number" is saved.
    /// </summary>
    public void LevelsSelection(string level)
    {
        Loading.SetActive(true);
        Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay");
    }
}
