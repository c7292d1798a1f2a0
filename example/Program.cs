// The start: plays the engine's part. It builds the scenes (Scenes.cs), starts on "Loading", then reads
// lines from standard input until its end and prints the screen after each:
//   click PATH, press PATH, release PATH, leave PATH   the mouse on the visible object at PATH
//   wait SECONDS                                      runs the clock
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Add();
        Engine.Start("Loading");
        Engine.Run(Engine.frameTime);
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Run(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string[] messages = words[0] switch
        {
            "click" => new[] { "OnMouseDown", "OnMouseUp" },
            "press" => new[] { "OnMouseDown" },
            "release" => new[] { "OnMouseUp" },
            "leave" => new[] { "OnMouseExit" },
            _ => new string[0],
        };
        if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (messages.Length == 0 || words.Length < 2)
        {
            Console.WriteLine("? click|press|release|leave PATH, or wait SECONDS");
        }
        else if (Engine.objects.FirstOrDefault(o => o.active && Path(o) == words[1]) is GameObject target)
        {
            Array.ForEach(messages, message => Engine.Mouse(target, message));
        }
        else
        {
            Console.WriteLine("? nothing visible at " + words[1]);
        }
    }

    // A line for each visible text, sprite, button and card, then the sounds played since the last screen.
    public static string Screen()
    {
        List<string> lines = new List<string>();
        foreach (GameObject o in Engine.objects.Where(o => o.active))
        {
            if (o.GetComponent<tk2dTextMesh>() is tk2dTextMesh text && text.text != string.Empty)
            {
                lines.Add(Path(o) + ": " + text.text);
            }
            if (o.GetComponent<tk2dSprite>() is tk2dSprite sprite && sprite.spriteId >= 0)
            {
                lines.Add(Path(o) + ": [" + tk2dSprite.collection[sprite.spriteId] + "]");
            }
            if (o.GetComponent<ButtonGame>() != null)
            {
                lines.Add(Path(o) + ": <button>");
            }
            if (o.GetComponent<Card>() != null)
            {
                lines.Add(Path(o) + " at " + Where(o));
            }
        }
        if (Engine.played.Count > 0)
        {
            lines.Add("sounds: " + string.Join(", ", Engine.played));
            Engine.played.Clear();
        }
        return string.Join(Environment.NewLine, lines);
    }

    static string Path(GameObject o) => o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;

    // The place of the side that a card stands on, or its position while it moves.
    static string Where(GameObject card) =>
        Engine.objects.FirstOrDefault(o => o != card && o.transform.parent == card.transform.parent && o.GetComponent<Card>() == null
            && o.transform.position.Equals(card.transform.position))?.name ?? card.transform.position.ToString();
}
