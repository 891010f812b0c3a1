using System;
using UnityEngine;

// The start: what Unity's player does for the game. It builds the scenes and runs the typed commands.
public static class Program
{
    static void Main()
    {
        Scenes.Setup();
        Host.Run(Console.In);
    }
}
