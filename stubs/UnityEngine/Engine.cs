// Stand-in for the Unity engine: time, logging, the application, audio, animation and sprites.
// Not Unity's code; only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = PlayerLoop.FrameTime;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// True until Quit; the player loop stops when it turns false.
        /// </summary>
        public static bool isPlaying { get; internal set; } = true;

        /// <summary>
        /// The folder for the game's files: the PERSISTENT_DATA_PATH setting, else the temp folder.
        /// </summary>
        public static string persistentDataPath { get; set; } =
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.GetTempPath();

        public static void Quit() => isPlaying = false;
    }

    public static class Gizmos
    {
        public static Color color;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Sprite : Object
    {
    }

    public class AsyncOperation
    {
    }
}
