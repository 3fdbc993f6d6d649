// Stand-in for the Unity engine: time, input that the host holds, the log, quitting, coroutine waits.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A constant in this stub, unlike Unity, where fixedDeltaTime is a static property that
        /// code can set.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
        public static float deltaTime;
        public static float time;
        public static float unscaledTime;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        G,
        I,
        V
    }

    // The host puts the names of held keys and buttons in held, and axis values in axes.
    public static class Input
    {
        public static HashSet<string> held = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> before = new HashSet<string>();

        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyUp(KeyCode key) => before.Contains(key.ToString()) && !held.Contains(key.ToString());
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !before.Contains(buttonName);
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.log.Add(message is null ? "Null" : message.ToString());
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only sets a flag for the host loop to check, whereas Unity's Quit shuts down the
            // running player.
            Engine.quit = true;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
