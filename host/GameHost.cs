using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

        /// <summary>The address the game names for its more-game list, never called: the network setting points it here.</summary>
        public const string MoreGameAddress = "http://203.0.113.10/resources/cpn/";

        /// <summary>Where the more-game list is served on this machine (host option --more-game).</summary>
        public static string MoreGameFolder = "file://" + Path.Combine(AppContext.BaseDirectory, "MoreGame") + "/";

        /// <summary>How many of the sounds played the sounds command has printed.</summary>
        private static int soundsShown;

        /// <summary>Starts the game afresh on a data folder, at its first scene.</summary>
        public static void Start(string dataDir)
        {
            Engine.Reset(dataDir);
            soundsShown = 0;
            WWW.Redirects[MoreGameAddress] = MoreGameFolder;
            SceneRegistry.RegisterAll();
            Assets.Register();
            Engine.LoadSceneNow(FirstScene, LoadSceneMode.Single);
        }

        public static void Frames(int count) { Engine.RunFrames(count); }

        public static void Wait(float seconds) { Engine.RunSeconds(seconds); }

        public static void Quit() { Engine.Quit(); }

        /// <summary>
        /// The active object at a path, read as GameObject.Find reads it; a part "Name[N]" names the Nth (from 1) of
        /// the active objects that share that name under one parent, as show prints them (null: none).
        /// </summary>
        public static GameObject Object(string path)
        {
            if (path.IndexOf('[') < 0)
            {
                return GameObject.Find(path);
            }
            string[] parts = path.Trim('/').Split('/');
            List<Transform> open = new List<Transform>(Engine.Roots().Select(root => root.transform));
            while (open.Count > 0)
            {
                Transform candidate = open[open.Count - 1];
                open.RemoveAt(open.Count - 1);
                if (!candidate.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Transform t = candidate;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && (parts[i].EndsWith("]") ? Label(t, true) : t.name) == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!path.StartsWith("/") || t == null))
                {
                    return candidate.gameObject;
                }
                for (int c = candidate.childCount - 1; c >= 0; c--)
                {
                    open.Add(candidate.GetChild(c));
                }
            }
            return null;
        }

        /// <summary>An object's name, with its place among the active siblings of that name ("[N]") when it shares it, or always if asked.</summary>
        private static string Label(Transform t, bool numbered)
        {
            IEnumerable<Transform> siblings = t.parent == null ? Engine.Roots().Select(root => root.transform) : Enumerable.Range(0, t.parent.childCount).Select(t.parent.GetChild);
            List<Transform> namesakes = siblings.Where(s => s.name == t.name && s.gameObject.activeInHierarchy).ToList();
            return numbered || namesakes.Count > 1 ? t.name + "[" + (namesakes.IndexOf(t) + 1) + "]" : t.name;
        }

        /// <summary>The component of a kind on the active object at a path (null: none).</summary>
        private static T Find<T>(string path) where T : Component
        {
            GameObject target = Object(path);
            return target == null ? null : target.GetComponent<T>();
        }

        /// <summary>Runs the player's input; an exception thrown by a handler is logged, as Unity logs it, and the game goes on.</summary>
        private static bool Safely(Func<bool> input)
        {
            try
            {
                return input();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return true;
            }
        }

        private static void Safely(Action input)
        {
            Safely(() =>
            {
                input();
                return true;
            });
        }

        /// <summary>Taps the tk2d button at a path, as a finger would, and runs a frame.</summary>
        public static bool Click(string path)
        {
            tk2dUIItem button = Find<tk2dUIItem>(path);
            bool clicked = button != null && Safely(button.SimulateClick);
            Frames(1);
            return clicked;
        }

        /// <summary>A finger swipes a tk2d item by dx pixels (positive: to the left) over ten frames, and lifts.</summary>
        public static bool Swipe(string path, float dx)
        {
            tk2dUIItem item = Find<tk2dUIItem>(path);
            Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            if (item == null || !Safely(() => item.Press(new tk2dUITouch(start))))
            {
                return false;
            }
            for (int i = 1; i <= 10; i++)
            {
                item.UpdateTouch(new tk2dUITouch(start - new Vector2(dx * i / 10f, 0f)));
                Frames(1);
            }
            Safely(item.Release);
            Frames(1);
            return true;
        }

        /// <summary>A finger goes down on the tk2d button at a path and stays (hold), or is lifted (release); then a frame runs.</summary>
        public static bool Hold(string path, bool down)
        {
            tk2dUIItem button = Find<tk2dUIItem>(path);
            if (button == null || (down && !Safely(() => button.Press(new tk2dUITouch(new Vector2(Screen.width / 2f, Screen.height / 2f))))))
            {
                return false;
            }
            if (!down)
            {
                Safely(button.Release);
            }
            Frames(1);
            return true;
        }

        /// <summary>A finger drags the touch pad or joystick at a path by (dx, dy) over ten frames, and lifts.</summary>
        public static bool Drag(string path, float dx, float dy)
        {
            ETCBase control = Find<ETCBase>(path);
            if (control == null)
            {
                return false;
            }
            for (int i = 0; i < 10; i++)
            {
                Safely(() => control.SimulateDrag(new Vector2(dx / 10f, dy / 10f)));
                Frames(1);
            }
            Safely(control.SimulateRelease);
            Frames(1);
            return true;
        }

        /// <summary>Drags a tk2d slider (scrollbar) to a value between 0 and 1, and runs a frame.</summary>
        public static bool Slide(string path, float value)
        {
            tk2dUIScrollbar slider = Find<tk2dUIScrollbar>(path);
            if (slider == null)
            {
                return false;
            }
            Safely(() => slider.Value = value);
            Frames(1);
            return true;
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
                GameObject target = Object(path);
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
            sb.Append(new string(' ', depth * 2)).Append(Label(t, false));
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

        /// <summary>The sounds played since the last look, one a line: the clip and the volume heard.</summary>
        public static string Sounds()
        {
            StringBuilder sb = new StringBuilder();
            List<PlayedSound> played = AudioSource.PlayedSounds;
            for (soundsShown = Math.Min(soundsShown, played.Count); soundsShown < played.Count; soundsShown++)
            {
                sb.Append("sound ").AppendLine(played[soundsShown].ToString());
            }
            return sb.ToString();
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
                case "swipe":
                case "slide":
                    string[] parts = argument.Split(' ');
                    float amount = float.Parse(parts[parts.Length - 1], CultureInfo.InvariantCulture);
                    string path = argument.Substring(0, argument.LastIndexOf(' '));
                    if (!(words[0] == "swipe" ? Swipe(path, amount) : Slide(path, amount)))
                    {
                        output.WriteLine("nothing to " + words[0] + " at " + path);
                    }
                    break;
                case "hold":
                case "release":
                    if (!Hold(argument, words[0] == "hold"))
                    {
                        output.WriteLine("no active button at " + argument);
                    }
                    break;
                case "drag":
                    string[] move = argument.Split(' ');
                    string control = string.Join(" ", move, 0, move.Length - 2);
                    if (!Drag(control, float.Parse(move[move.Length - 2], CultureInfo.InvariantCulture), float.Parse(move[move.Length - 1], CultureInfo.InvariantCulture)))
                    {
                        output.WriteLine("nothing to drag at " + control);
                    }
                    break;
                case "back":
                    Back();
                    break;
                case "show":
                    output.Write(Show(argument));
                    break;
                case "sounds":
                    output.Write(Sounds());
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
