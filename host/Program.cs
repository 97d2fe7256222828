// The start: launches the game (its first scene built as Unity would), runs frames, and passes on the player's clicks,
// read one a line from standard input (see Clicks).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Launch();
        FrameLoop.RunSeconds(Clicks.SecondsAfterEachLine);
        string line;
        while ((line = Console.ReadLine()) != null) Clicks.Run(line);
    }
}
