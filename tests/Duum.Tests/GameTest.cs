using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Duum.Tests
{
    /// <summary>A test that plays the game through the host on a data folder of its own.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataDir;

        protected GameTest()
        {
            Engine.EchoLog = false;
            UniAndroidPermission.StorageGranted = true;
            UniAndroidPermission.AnswerAllow = true;
            DataDir = Path.Combine(Path.GetTempPath(), "duum-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
        }

        /// <summary>Starts the game at its first scene and runs frames until the data is loaded.</summary>
        protected void Launch(int frames = 2)
        {
            GameHost.Start(DataDir);
            GameHost.Frames(frames);
        }

        protected static bool Logged(string text)
        {
            return Engine.Log.Any(line => line.Contains(text));
        }

        protected static void NoExceptions()
        {
            Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions.Select(e => e.ToString())));
        }

        public void Dispose()
        {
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
