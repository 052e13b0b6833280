/*
 * Makes a click handler throw, then checks that the exception is recorded in Engine.Exceptions and
 * that later commands still run: the splash tap opens the menu, and quit writes the save.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 14: the host's input goes on past a handler's exception, as Unity's does.</summary>
    public class HostTests : GameTest
    {
        [Fact]
        public void AnExceptionInAButtonsHandlerIsLoggedAndTheGameGoesOnToItsQuitSave()
        {
            Launch();
            Win(0, 1);
            new GameObject("Broken").AddComponent<tk2dUIItem>().OnClick += () => throw new InvalidOperationException("handler fault");
            StringWriter output = new StringWriter();

            Assert.True(GameHost.Execute("click Broken", output));
            Assert.Equal("handler fault", Assert.Single(Engine.Exceptions).Message);
            Assert.True(GameHost.Execute("click SplashScreen/TapToPlay", output));
            GameHost.Frames(4);
            Assert.Equal("MenuScreen", ActiveScene);
            File.Delete(Path.Combine(DataDir, "Save.duum"));
            // Quit returns false, and the save that was deleted just before is written again.
            Assert.False(GameHost.Execute("quit", output));
            Assert.True(File.Exists(Path.Combine(DataDir, "Save.duum")));
        }
    }
}
