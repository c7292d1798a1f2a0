using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the start does: its scenes, its lines of input, its screen.
static class Play
{
    // A new start on the loading screen; a new player unless the save is kept.
    public static void New(bool keepSave = false)
    {
        if (!keepSave)
        {
            PlayerPrefs.DeleteAll();
        }
        NewApi.Reset();
        NewDataXml.Reset();
        NewDataSave.Reset();
        Scenes.Add();
        Engine.Start("Loading");
    }

    // A new start, run to the select screen.
    public static string Start(bool keepSave = false)
    {
        New(keepSave);
        return Do("wait 1");
    }

    public static string Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
        return Program.Screen();
    }

    // From the select screen into the battle against stage N, the player holding the deck given.
    public static string Battle(int stage, params string[] deck)
    {
        Start();
        DataSave.cardPlayer = new List<string>(deck);
        return Do("click stage" + stage, "click boxChallenge", "click boxMessage/btn_yes", "wait 0.5");
    }

    // Clicks a ready card of the player's whenever there is one, until the result box shows.
    public static string Match()
    {
        while (!Find("boxResult").active)
        {
            GameObject ready = Engine.objects.FirstOrDefault(o => o.transform.parent?.gameObject.name == "player" && o.GetComponent<Card>()?.ready == true);
            Do(ready == null ? "wait 0.1" : "click player/" + ready.name);
        }
        return Program.Screen();
    }

    // A new start finds the game's singletons as a new process does: not made yet.
    class NewApi : API { public static void Reset() => _instance = null; }
    class NewDataXml : DataXml { public static void Reset() => _instance = null; }
    class NewDataSave : DataSave { public static void Reset() => _instance = null; }

    public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
}
