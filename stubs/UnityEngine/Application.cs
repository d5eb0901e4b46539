// Stand-in for UnityEngine.Application, Debug, Screen and SystemLanguage: output goes to standard output.
using System;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Russian, Spanish, Unknown }

    public static class Application
    {
        /// <summary>
        /// Fixed here; Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { Engine.Quit(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fixed numbers here; in Unity these are read-only and give the current screen or
        /// window size.
        /// </summary>
        public static int width = 1280, height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }
}
