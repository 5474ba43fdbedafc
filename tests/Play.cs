using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on its own data folder through the example's scenes and presses.</summary>
public abstract class Play : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "hhh-" + Guid.NewGuid().ToString("N"));

    /// <summary>WelvaLor's and LocalisedText's static state as the app starts with it.</summary>
    static readonly (FieldInfo, object)[] statics = new[] { typeof(WelvaLor), typeof(LocalisedText) }
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

    protected GM gm { get { return Find<GM>(); } }

    /// <summary>Starts the game anew, as a restart of the app does, and runs past the splash.</summary>
    protected void Start(float seconds = 2.1f)
    {
        foreach ((FieldInfo field, object value) in statics)
        {
            field.SetValue(null, value is IList ? Activator.CreateInstance(value.GetType()) : value);
        }
        Scenes.Start(data);
        Engine.Run(seconds);
    }

    /// <summary>Saved before the game starts, as an earlier run would have left it.</summary>
    protected void Pref(string key, object value)
    {
        Engine.Reset(data);
        if (value is string text) PlayerPrefs.SetString(key, text);
        else if (value is float number) PlayerPrefs.SetFloat(key, number);
        else PlayerPrefs.SetInt(key, (int)value);
    }

    /// <summary>A game of `hits` blocks out of `total`, ended by a bomb; runs past the flash.</summary>
    protected void Game(int hits, int total)
    {
        Press("play");
        gm.blocksHit = hits;
        gm.blocksTotal = total;
        gm.Death();
        Engine.Run(2.1f);
    }

    protected static T Find<T>()
    {
        return Engine.objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    protected static bool On(string name)
    {
        return Engine.objects.Single(g => g.name == name).activeInHierarchy;
    }

    protected static string Text(string name)
    {
        return Engine.objects.Single(g => g.name == name).GetComponent<Text>().text;
    }

    protected static void Press(string name)
    {
        Assert.True(Program.Press(name));
    }

    protected static int Logged(string part)
    {
        return Engine.log.Count(line => line.Contains(part));
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Engine.log, line => line.StartsWith("Exception"));
        Directory.Delete(data, true);
    }
}
