using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example afresh, runs its first frame and plays keys through the
/// stand-in's input. What the game prints is kept in output.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play(int scene)
    {
        Scenes.Register();
        GameOver.muerte = false;
        GameOver.time = 0;
        Console.SetOut(output);
        Engine.Boot(scene);
        Engine.Frame();
    }

    /// <summary>Runs frames with the keys held; false once the game has quit.</summary>
    protected static bool Keys(int frames, params KeyCode[] keys)
    {
        bool running = true;
        for (int i = 0; i < frames; i++)
        {
            running = Engine.Frame(keys);
        }
        return running;
    }

    /// <summary>A frame with the key held, then one with it released.</summary>
    protected static void Press(KeyCode key)
    {
        Engine.Frame(key);
        Engine.Frame();
    }

    protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    protected static string Position(string name) => Find(name).transform.position.ToString();

    /// <summary>The screen's line for the named object.</summary>
    protected static string Line(string name) => Engine.Screen().Split('\n').First(l => l.StartsWith(name + " ("));

    protected int Count(string text) => output.ToString().Split(text).Length - 1;
}
