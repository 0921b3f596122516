using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from fresh PlayerPrefs, loads one of the host's scenes and plays it through the
/// host's commands. What the game prints is captured; an exception in it fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Input.touches.Clear();
        Input.SetAxis("Horizontal", 0f);
        Input.SetAxis("Vertical", 0f);
        Application.identifier = Program.Identifier;
        Application.openedURLs.Clear();
        UIController.SelectedMissionMode = 1;
        UIController.SelectedLevel = 1;
        UIController.LevelStar = 1;
        Scenes.Register();
    }

    protected string Log { get { return log.ToString(); } }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Commands.Wait(0.1f);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return EngineLoop.SceneObjects().First(go => go.name == name).GetComponent<T>();
    }

    protected static int Count(string name)
    {
        return EngineLoop.SceneObjects().Count(go => go.name == name);
    }

    protected static bool Shown(string name)
    {
        return Commands.Show(name).StartsWith(name + ": shown");
    }

    /// <summary>The audio source of the SoundController kept across scenes.</summary>
    protected static AudioSource SoundSource { get { return Object.FindObjectOfType<SoundController>().GetComponent<AudioSource>(); } }

    /// <summary>The clips the kept SoundController has played since the given count.</summary>
    protected static string[] Sounds(int since = 0)
    {
        return SoundSource.played.Skip(since).Select(c => c.name).ToArray();
    }

    protected static int SoundCount { get { return Sounds().Length; } }

    public virtual void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Log);
    }
}
