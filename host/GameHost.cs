using System;
using System.Globalization;
using System.IO;
using System.Text;
using Host.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace Host
{
    /// <summary>
    /// Plays Unity's part: starts the game at its first scene and carries out the host's commands
    /// (run frames, read the screen, quit). The console program and the tests both go through it.
    /// </summary>
    public static class GameHost
    {
        public const string FirstScene = "FirstScreen";

        /// <summary>Starts the game afresh on a data folder, at its first scene.</summary>
        public static void Start(string dataDir)
        {
            Engine.Reset(dataDir);
            SceneRegistry.RegisterAll();
            Engine.LoadSceneNow(FirstScene, LoadSceneMode.Single);
        }

        public static void Frames(int count) { Engine.RunFrames(count); }

        public static void Wait(float seconds) { Engine.RunSeconds(seconds); }

        public static void Quit() { Engine.Quit(); }

        /// <summary>Taps the tk2d button at a path, as a finger would, and runs a frame.</summary>
        public static bool Click(string path)
        {
            GameObject target = GameObject.Find(path);
            tk2dUIItem button = target == null ? null : target.GetComponent<tk2dUIItem>();
            bool clicked = button != null && button.SimulateClick();
            Frames(1);
            return clicked;
        }

        /// <summary>Presses the Android back key and runs the frame that reads it.</summary>
        public static void Back()
        {
            Input.PressKey(KeyCode.Escape);
            Frames(1);
        }

        /// <summary>The active objects under a path (all scenes when empty), one a line, with their texts and sprites.</summary>
        public static string Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(path))
            {
                sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
                foreach (GameObject root in Engine.Roots())
                {
                    ShowTree(root.transform, 0, sb);
                }
            }
            else
            {
                GameObject target = GameObject.Find(path);
                if (target == null)
                {
                    return "no active object at " + path + Environment.NewLine;
                }
                ShowTree(target.transform, 0, sb);
            }
            return sb.ToString();
        }

        private static void ShowTree(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            sb.Append(new string(' ', depth * 2)).Append(t.name);
            foreach (Component c in t.GetComponents<Component>())
            {
                IDescribed described = c as IDescribed;
                Behaviour behaviour = c as Behaviour;
                if (described != null && (behaviour == null || behaviour.enabled))
                {
                    string text = described.Describe();
                    if (!string.IsNullOrEmpty(text))
                    {
                        sb.Append(' ').Append(text);
                    }
                }
            }
            sb.AppendLine();
            for (int i = 0; i < t.childCount; i++)
            {
                ShowTree(t.GetChild(i), depth + 1, sb);
            }
        }

        /// <summary>Carries out one command line; false once the game has quit.</summary>
        public static bool Execute(string line, TextWriter output)
        {
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return true;
            }
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "frames":
                    Frames(int.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "wait":
                    Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "click":
                    if (!Click(argument))
                    {
                        output.WriteLine("no active button at " + argument);
                    }
                    break;
                case "back":
                    Back();
                    break;
                case "show":
                    output.Write(Show(argument));
                    break;
                case "quit":
                    Quit();
                    return false;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            if (Engine.QuitRequested)
            {
                Quit();
                return false;
            }
            return true;
        }
    }
}
