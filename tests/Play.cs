using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as its start command does, with the prefs in memory, and keeps its event lines.</summary>
public abstract class Play
{
    protected readonly List<string> lines = new List<string>();

    protected Play()
    {
        Engine.Output = lines.Add;
        Engine.Errors = 0;
        Input.held.Clear();
        Random.InitState(3);
        Program.Boot(null);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
    }

    protected static GameObject At(string path) => Program.Find(path);
    protected static T Get<T>(string path) => At(path).GetComponent<T>();
    protected static string TextAt(string path) => Get<Text>(path).text;
    protected bool Printed(string text) => lines.Any(l => l.Contains(text));
    protected static GameObject Player => GameObject.Find("player(Clone)");
    protected static GameObject Drone => DroneManager.DM.instantiatedDrone;

    /// <summary>From the menu's play button into a running GameScene.</summary>
    protected static void StartRun() => Do("click Canvas/btn_Play", "wait 1");

    /// <summary>Puts a pooled rocket, coin or bolt where it is dropped in a run, as the game does.</summary>
    protected static GameObject Drop(GameObject pooled, Vector3 position)
    {
        pooled.transform.position = position;
        pooled.transform.rotation = Quaternion.identity;
        pooled.SetActive(true);
        return pooled;
    }

    /// <summary>Rockets right over the player's head, all hitting in the next step: it ends the run.</summary>
    protected static void Die(int rockets = 1)
    {
        for (int i = 0; i < rockets; i++)
            Drop(ObjectPooling.OP.GetPooledRocket(), Player.transform.position + new Vector3(0, 2.5f, 0));
        Do("wait 0.1");
    }

    protected static void WaitUntil(System.Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Frame();
        Assert.True(condition());
    }
}
