// The game's start: loads the scene, then follows typed lines until the input ends.
using System;
using UnityEngine;

Scene.Load();
Console.WriteLine("panels: " + Scene.OpenPanels());
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Scene.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("cannot follow \"" + line + "\": " + (e.InnerException ?? e).Message);
    }
    Console.WriteLine("panels: " + Scene.OpenPanels());
}
PlayerPrefs.Save();
