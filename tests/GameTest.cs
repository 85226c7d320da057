using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scripts as the example does: its scenes and its typed lines. Each test starts with no
/// saved keys, the scripts' statics and time reset, and prints captured.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Time.time = 0f;
        Application.platform = RuntimePlatform.LinuxPlayer;
        UIController.isPause = false;
        UIController.isParked = false;
        UIController.SelectionMode = null;
        menuController.islevelBack = false;
        gameManager.gameOver = false;
        Parking.isComplete = false;
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static void Open(string scene)
    {
        Program.Open(scene);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    protected static bool Active(string name)
    {
        return Program.Named(name).activeSelf;
    }

    protected static T Get<T>(string name) where T : Component
    {
        return Program.Named(name).GetComponent<T>();
    }
}
