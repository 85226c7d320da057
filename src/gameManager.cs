using UnityEngine;

/// <summary>
/// Gameplay manager on "GameManager"; shows the chosen level and ends the game.
/// </summary>
public class gameManager : MonoBehaviour
{
    public GameObject LevelComplete, LevelFailed;
    public GameObject[] Levels;
    public static bool gameOver;

    // Use this for initialization
    void Start()
    {
        gameOver = false;
        // Only the level saved by LevelManager is shown.
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].SetActive(i == PlayerPrefs.GetInt("Level Number"));
        }
    }

    /// <summary>
    /// Sent by Parking; the score is added to the saved cash.
    /// </summary>
    public void CalculateScore(int score)
    {
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + score);
        gameOver = true;
        LevelComplete.SetActive(true);
    }

    /// <summary>
    /// Sent by UIController.Crashed_ok.
    /// </summary>
    public void MissionFailed()
    {
        gameOver = true;
        LevelFailed.SetActive(true);
    }
}
