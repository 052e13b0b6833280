// Stand-in for UnityEngine.Application: the data folder is the host's --data folder; Quit asks the host
// to quit; OpenURL is recorded and logged. It is an Android build.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static bool isPlaying { get { return true; } }
        public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }

        public static void Quit() { Engine.RequestQuit(); }
        public static void OpenURL(string url) { Engine.OpenUrl(url); }
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hugarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
        Hungarian = 18
    }
}
