// The host's part: loads scene 0 and plays the key script read from standard input.
using System;
using System.Linq;
using UnityEngine;

Scenes.Register();
Engine.Boot(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    foreach (var word in line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
    {
        if (!Play(word))
        {
            return;
        }
    }
}

// A word: show, a number of frames with no key held, or Key, Key*N, Key+Key held for one or N frames.
static bool Play(string word)
{
    if (word == "show")
    {
        Console.Write(Engine.Screen());
        return true;
    }
    var keys = new KeyCode[0];
    if (!int.TryParse(word, out int frames))
    {
        var parts = word.Split('*');
        var names = parts[0].Split('+');
        frames = 1;
        if (parts.Length > 2 || parts.Length == 2 && !int.TryParse(parts[1], out frames) || !names.All(Enum.GetNames<KeyCode>().Contains))
        {
            Console.WriteLine($"Unknown word: {word}");
            return true;
        }
        keys = names.Select(Enum.Parse<KeyCode>).ToArray();
    }
    for (int i = 0; i < frames; i++)
    {
        if (!Engine.Frame(keys))
        {
            return false;
        }
    }
    return true;
}
