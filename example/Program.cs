using System;
using System.Collections.Generic;
using UnityEngine;

// The host's run: loads "Menu", then plays each line of standard input as one frame of 1/50 s (N frames
// when it starts with a number N), holding the keys it names and pressing the buttons it names once.
Scenes.Register();
Host.Load("Menu");
string line;
while (!Host.HasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || !int.TryParse(words[0], out int frames))
    {
        frames = 1;
    }
    else
    {
        words = words[1..];
    }
    List<KeyCode> keys = new List<KeyCode>();
    List<Button> buttons = new List<Button>();
    string unknown = null;
    foreach (string word in words)
    {
        if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key))
        {
            keys.Add(key);
        }
        else if (Scenes.FindButton(word) is Button button)
        {
            buttons.Add(button);
        }
        else
        {
            unknown = word;
        }
    }
    if (unknown != null)
    {
        Console.Error.WriteLine($"Not a key or a button on screen, line skipped: {unknown}");
        continue;
    }
    buttons.ForEach(b => b.onClick());
    for (int i = 0; i < frames && !Host.HasQuit; i++)
    {
        Host.Frame(1 / 50f, keys);
    }
    Console.WriteLine(Scenes.Describe());
}
