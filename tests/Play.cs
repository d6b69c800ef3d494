// Shared setup: each test starts the example's game afresh in the engine stand-in, on its own
// temporary saved game, plays it with the example's typed lines, and fails if a game callback threw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit creates a new instance for each test, so the constructor and Dispose bracket every test.
/// </summary>
public abstract class Play : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary file for PlayerPrefs, so saved games do not carry
    /// over between tests.
    /// </summary>
    readonly string savePath = Path.GetTempFileName();

    protected Play()
    {
        Scenes.Register();
        StandIn.Reset();
        PlayerPrefs.FilePath = savePath;
        // The cached SavingData singleton is dropped after PlayerPrefs points at the new file, so
        // the previous test's data is not reused.
        ForgetSave();
        Analytics.events.Clear();
        Advertisement.hasAds = true;
        Advertisement.result = ShowResult.Finished;
        // A fixed seed makes random outcomes, such as which attack effect appears, repeat from run
        // to run.
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        // Errors are captured first and asserted last, so the reset and the file deletion happen
        // even when a callback threw.
        Exception[] errors = StandIn.Errors.ToArray();
        StandIn.Reset();
        File.Delete(savePath);
        Assert.Empty(errors);
    }

    static void ForgetSave()
    {
        // Sets the private static instance field to null by reflection.
        typeof(SavingData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>Quits and starts the program again on the same saved game.</summary>
    protected static void Restart()
    {
        PlayerPrefs.Save();
        StandIn.Reset();
        PlayerPrefs.FilePath = PlayerPrefs.FilePath; // reads the saved file again
        ForgetSave();
        Start();
    }

    protected static void Start(string scene = "StageInGame")
    {
        // The 0.1 s wait lets the scene's start-up run before the test looks at it.
        Run("load " + scene, "wait 0.1");
    }

    protected static void Run(params string[] lines)
    {
        // Each line must succeed, and the line itself serves as the failure message.
        foreach (string line in lines) Assert.True(Program.Run(line), line);
    }

    protected static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static GameObject Obj(string name)
    {
        // Returns the first GameObject with exactly this name among those FindObjectsOfType finds,
        // or null if there is none.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    protected static string TextOf(string name) { return Obj(name).GetComponent<Text>().text; }
    protected static GameController.GAME_STATE State { get { return Get<GameController>().gameState; } }
    protected static EnemyHealth Target { get { return Get<GameController>().activatedEnemyHealth; } }
    /// <summary>
    /// Health is the slider value truncated to uint.
    /// </summary>
    protected static uint Health { get { return (uint)Get<InGameUI>().enemyHealthSlider.value; } }
    protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
    protected static bool Sent(string name) { return Analytics.events.Any(e => e.Key == name); }
    protected static IDictionary<string, object> Event(string name) { return Analytics.events.Last(e => e.Key == name).Value; }
    protected static int StateHash(GameObject go) { return go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash; }

    protected static void StopPets()
    {
        foreach (GunFire gun in UnityEngine.Object.FindObjectsOfType<GunFire>()) gun.autoFire = false;
    }

    /// <summary>Makes the target a level 30 enemy, so that hits leave it standing.</summary>
    protected static void Toughen()
    {
        Target.level = 30;
        Target.ResetEnemy();
    }

    protected static void KillTarget()
    {
        EnemyHealth enemy = Target;
        // Taps up to 200 times and stops as soon as the Unity null check shows the enemy was
        // destroyed.
        for (int i = 0; i < 200 && enemy != null; i++) Run("tap");
    }
}
