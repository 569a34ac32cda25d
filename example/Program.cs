// The example host: the engine's part of starting the game, running frames and routing taps.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Registers the scenes and Resources prefabs (once) and loads the title.</summary>
    public static void Boot()
    {
        if (World.Scenes.Count == 0) Scenes.Register();
        World.Load("_Title");
    }

    public static void Wait(double seconds)
    {
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--) World.Frame();
    }

    /// <summary>Taps the active button NAME; a raycast filter must accept the point (default: its position).</summary>
    public static bool Press(string name, Vector2? point = null)
    {
        var button = World.Active.Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == name && b.enabled);
        if (button == null || button is ICanvasRaycastFilter filter && !filter.IsRaycastLocationValid(point ?? button.transform.position, null))
            return false;
        button.onClick.Invoke();
        return true;
    }

    public static string Show() => "[" + Application.loadedLevelName + "]\n" + string.Join("\n",
        World.Active.Select(g => g.name + (g.GetComponent<Text>() is Text t ? ": " + t.text : "")));

    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            switch (word[0])
            {
                case "quit":
                    World.Quit();
                    return;
                case "wait":
                    Wait(double.Parse(word[1], CultureInfo.InvariantCulture));
                    break;
                case "press":
                    var point = word.Length == 4 ? new Vector2(float.Parse(word[2], CultureInfo.InvariantCulture), float.Parse(word[3], CultureInfo.InvariantCulture)) : (Vector2?)null;
                    if (!Press(word[1], point)) Console.WriteLine("no active button takes that press: " + word[1]);
                    break;
                case "show":
                    Console.WriteLine(Show());
                    break;
                default:
                    Console.WriteLine("commands: wait SECONDS | press NAME [X Y] | show | quit");
                    break;
            }
        }
        World.Quit();
    }
}
