using System;
using System.IO;
using UnityEngine;

// Runs typed commands through the start's own scenes and returns what the game printed.
static class Play
{
    public static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string command in commands)
        {
            Host.Command(command);
        }
        return output.ToString();
    }

    public static void Graveyard()
    {
        Scenes.Setup();
        Run("click Play");
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static int Count(string name)
    {
        return Run("look").Split(name + " (").Length - 1;
    }

    public static Vector3 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }
}
