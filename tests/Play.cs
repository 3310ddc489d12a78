using System;
using System.IO;
using System.Linq;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Starts the game as the example does, with its own PlayerPrefs file, and plays by the example's commands.</summary>
public abstract class Play : IDisposable
{
    protected Play()
    {
        Engine.Reset();
        InterstitialAd.noFill = false;
        UnityEngine.Random.InitState(3);
        PlayerPrefs.path = Path.GetTempFileName();
        Scenes.Register();
        Reload("MainMenu");
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    protected static SingletonGameStorage Storage => SingletonGameStorage.instance;

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static int LifeIcons => Engine.Active().Count(go => go.name.StartsWith("Life "));

    protected static void Reload(string scene) => Host.Load(scene);

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Null(Host.Run(command));
        }
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;

    /// <summary>The sprite name of a background's distance marker.</summary>
    protected static string Marker(int background) =>
        GameObject.Find("Background " + background).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite?.name;

    protected static bool Logged(string line) => Debug.lines.Contains(line);

    /// <summary>From the menu through the loading screen, without its ad, into Stage 1 in Classic.</summary>
    protected static void Classic() => Do("tap Classic", "wait 3", "tap No", "wait 1.6");

    /// <summary>From the menu's stage grid through the loading screen into the stage, in Challenge.</summary>
    protected static void Challenge(int stage) => Do("tap Challenge", "wait 2", "tap Stage" + stage, "wait 3", "tap No", "wait 1.6");
}
