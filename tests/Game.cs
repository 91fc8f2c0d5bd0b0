using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example as on a new install (no stored progress, ads ready and finished)
/// and plays typed commands through it; the scene it leaves behind can be looked at afterwards.
/// </summary>
public abstract class Game
{
    protected Game()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.pause = false;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
    }

    /// <summary>Runs the commands, one a line, and returns what the program printed.</summary>
    protected static string Play(string commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Program.Run(new StringReader(commands));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>The active object of the scene with that name, or null.</summary>
    protected static GameObject Active(string name)
    {
        return SceneManager.ActiveObjects().FirstOrDefault(o => o.name == name);
    }

    protected static T Script<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
