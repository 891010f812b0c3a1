using System;
using System.IO;
using UnityEngine;

// Runs typed commands through the start's own scenes and returns what the game printed.
static class Play
{
    public static string Run(params string[] commands)
    {
        // Console output is redirected so the returned text holds only what these commands print.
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

    // Takes every object of that name out of the scene, the way a script's Destroy does.
    public static void Remove(string name)
    {
        for (GameObject o = Find(name); o != null; o = Find(name))
        {
            UnityEngine.Object.Destroy(o);
            // The 0.02 s step lets each Destroy take effect before the next Find; if the object
            // stayed findable the loop would not end.
            Run("0.02");
        }
    }

    public static void Place(string name, float x, float y)
    {
        // Only the first object of that name is moved.
        Find(name).transform.position = new Vector3(x, y, 0);
    }

    public static UI_Manager UI()
    {
        return Find("UI_Manager").GetComponent<UI_Manager>();
    }

    public static int Count(string name)
    {
        // Each listed object prints as its name and " (x, y)", so a split on "name (" gives one
        // more piece than there are objects.
        return Run("look").Split(name + " (").Length - 1;
    }

    public static Vector3 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }
}
