using System;
using System.IO;
using System.Linq;
using GlobalData;
using Host;
using PlayerData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Duum.Tests
{
    /// <summary>A test that plays the game through the host on a data folder of its own.</summary>
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temporary data folder, so saves and prefs never carry
        /// over from one test to the next.
        /// </summary>
        protected readonly string DataDir;

        protected GameTest()
        {
            // These are set before Launch, so they already hold when the game starts.
            Engine.EchoLog = false;
            UniAndroidPermission.StorageGranted = true;
            UniAndroidPermission.AnswerAllow = true;
            // The "N" format gives 32 hex digits with no dashes, so every test gets a folder name
            // of its own.
            DataDir = Path.Combine(Path.GetTempPath(), "duum-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
        }

        /// <summary>
        /// Starts the game at its first scene and runs frames until the data is loaded; unless the tutorials are
        /// wanted, on the save of a player who has been through them all.
        /// </summary>
        protected void Launch(int frames = 2, bool tutorials = false)
        {
            GameHost.Start(DataDir);
            // This runs after Start has created the controller and before any frame runs, so the
            // first load already sees a save with every tutorial done.
            if (!tutorials)
            {
                TutorialController controller = UnityEngine.Object.FindObjectOfType<TutorialController>();
                controller.registerTutorials.ForEach(t => t.isCompleted = true);
                controller.SaveToJson();
                PlayerPrefs.SetInt("FirstTimeRunTutorial", 1);
            }
            GameHost.Frames(frames);
        }

        /// <summary>Taps Continue on the popup a level opens with when it is played for the first time.</summary>
        protected static void ContinueLevelPopup()
        {
            if (Shown("UIGroup/Canvas/TutorialPopup"))
            {
                Click("UIGroup/Canvas/TutorialPopup/Background/Continue");
            }
        }

        protected static Progress Progress { get { return PlayerDataHandler.Instance.Data.PlayerProgress; } }

        /// <summary>Wins a level through Progress's own rule, with its data loaded as the game loads it.</summary>
        protected static void Win(int levelId, int hardness, params bool[] conditions)
        {
            LevelDataHandler.Instance.CurrentLevel = LevelDataHandler.LoadLevelDataFromFirebase(levelId, hardness);
            // If no conditions are given, all three count as met.
            Progress.FinishCurrentLevel(levelId, hardness, conditions.Length == 0 ? new[] { true, true, true } : conditions);
        }

        /// <summary>Opens levels up to (and including) the given one of its chapter at a difficulty.</summary>
        protected static void OpenLevelsTo(int levelId, int state)
        {
            // The chapter comes from the hundreds and the count from the rest. For example, 103
            // opens levels 0, 1 and 2 of chapters[0], and an id ending in 00 opens none.
            for (int i = 0; i < levelId % 100; i++)
            {
                Progress.chapters[levelId / 100 - 1].Level(i).UpdateLevelState(state);
            }
        }

        /// <summary>From the splash screen, taps to play and runs the frames the menu needs to open.</summary>
        protected static void TapToPlay()
        {
            Assert.True(GameHost.Click("SplashScreen/TapToPlay"));
            GameHost.Frames(4);
        }

        protected static T At<T>(string path)
        {
            GameObject go = GameHost.Object(path);
            // This fails with the path rather than a NullReferenceException from GetComponent.
            Assert.True(go != null, "no active object at " + path);
            return go.GetComponent<T>();
        }

        protected static string TextAt(string path) { return At<tk2dTextMesh>(path).text; }

        protected static bool Shown(string path) { return GameHost.Object(path) != null; }

        protected static void Click(string path) { Assert.True(GameHost.Click(path), "no button at " + path); }

        protected static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

        protected static bool Logged(string text)
        {
            // A substring anywhere in any logged line is enough.
            return Engine.Log.Any(line => line.Contains(text));
        }

        protected static void NoExceptions()
        {
            // The failure message lists every recorded exception, not just the first.
            Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions.Select(e => e.ToString())));
        }

        public void Dispose()
        {
            // The engine is reset before the folder goes. An IOException from the delete is
            // ignored, so a leftover folder never fails a test.
            Engine.Reset(DataDir);
            try
            {
                Directory.Delete(DataDir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
