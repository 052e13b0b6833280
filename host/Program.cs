using System;
using System.IO;
using UnityEngine.StandIn;

namespace Host
{
    /// <summary>
    /// dotnet run --project host -- [--data DIR] [--language NAME] [--deny-storage] [--deny-permission] [--more-game URL]
    /// Starts the game at its first scene, then reads commands from standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // This is the default data folder, used unless --data names another.
            string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".duum");
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data":
                        dataDir = args[++i];
                        break;
                    case "--language":
                        // Enum.Parse is case-sensitive here, so the name must match a
                        // UnityEngine.SystemLanguage member exactly.
                        Engine.SystemLanguage = (UnityEngine.SystemLanguage)Enum.Parse(typeof(UnityEngine.SystemLanguage), args[++i]);
                        break;
                    case "--more-game":
                        GameHost.MoreGameFolder = args[++i];
                        break;
                    case "--deny-storage":
                        UniAndroidPermission.StorageGranted = false;
                        break;
                    case "--deny-permission":
                        UniAndroidPermission.AnswerAllow = false;
                        break;
                    default:
                        Console.Error.WriteLine("unknown option: " + args[i]);
                        // Exit code 2 means an unknown option, and the game is never started.
                        return 2;
                }
            }

            GameHost.Start(dataDir);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Each command is echoed before its output, so the transcript pairs every command
                // with what it printed.
                Console.WriteLine("> " + line);
                if (!GameHost.Execute(line, Console.Out))
                {
                    // Execute has already called Quit by the time it returns false.
                    return 0;
                }
            }
            // Input ended without a quit command, so the game is shut down here.
            GameHost.Quit();
            return 0;
        }
    }
}
