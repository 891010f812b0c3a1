// Stand-in for the Unity engine, written for this project: time, input, logging, scenes and the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space, Escape, R, Alpha1, Alpha2, UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D
    }

    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static float GetAxis(string axisName)
        {
            return 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // An editor gizmo in Unity: nothing to draw here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Host
    {
        public static string[] layers = new string[32];
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
        }

        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
        }
    }
}
