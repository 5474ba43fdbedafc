using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game at the splash scene and plays Unity's part: reads commands from standard
/// input, one a line, runs the frames, passes taps and presses on and prints the screen.
/// </summary>
public static class Program
{
    const string Usage = "commands: tap | wait SECONDS | press BUTTON [ARGUMENT]";

    public static void Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.productName);
        Console.WriteLine("data folder: " + data);
        Scenes.Start(data);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Command(line);
            Console.WriteLine(Show());
        }
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        if (words[0] == "tap")
        {
            Engine.Tap();
            Engine.Frame();
        }
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (words[0] == "press" && words.Length == 2)
        {
            Press(words[1].Trim());
        }
        else
        {
            Console.WriteLine(Usage);
        }
    }

    /// <summary>Presses a button that is on screen, as Unity's Button does, then runs a frame.</summary>
    public static bool Press(string name)
    {
        Button button = Engine.objects.Where(g => g.activeInHierarchy && g.name == name).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b);
        if (!button)
        {
            Console.WriteLine("There is no button \"" + name + "\" on screen.");
            return false;
        }
        button.onClick.Invoke();
        Engine.Frame();
        return true;
    }

    /// <summary>The screen: each active label, the language sprite, the boxes on their way, and what is on.</summary>
    public static string Show()
    {
        var labels = new List<string>();
        var on = new List<string>();
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            Text text = g.GetComponent<Text>();
            if (text && text.text != "") labels.Add(g.name + ": " + text.text);
            Image image = g.GetComponent<Image>();
            if (image && image.sprite) labels.Add(g.name + ": [" + image.sprite.name + "]");
            BoxController box = g.GetComponent<BoxController>();
            if (box && box.moving) on.Add(string.Format(CultureInfo.InvariantCulture, "{0} at x {1:0.0}", g.name, g.transform.position.x));
            if (Scenes.marks.Contains(g)) on.Add(g.name);
        }
        if (AppLovinManager.instance.bannerShown) on.Add("banner ad");
        return "  screen: " + string.Join(" | ", labels) + "\n  on: " + string.Join(", ", on);
    }
}
