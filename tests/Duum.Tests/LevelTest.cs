using System.Linq;
using Enemies;
using GlobalData;
using Guns;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Duum.Tests
{
    /// <summary>A test that plays a level from the menu, with the player's hands on the HUD.</summary>
    public abstract class LevelTest : GameTest
    {
        /// <summary>
        /// Paths are appended straight after the trailing slash.
        /// </summary>
        protected const string Hud = "UIGroup/Canvas/GameplayUI/";

        /// <summary>Opens the menu on a save past the tutorial.</summary>
        protected void Menu()
        {
            Launch();
            Win(0, 1);
            TapToPlay();
        }

        /// <summary>From the menu, plays level 101 (with these waves instead of its own).</summary>
        protected void Play(params WaveInfo[] waves)
        {
            // A test can call Menu first to change data, and Play then goes on from the menu.
            if (ActiveScene != "MenuScreen")
            {
                Menu();
            }
            // World1 is only explored when the level view with its Play button is not already
            // open.
            if (!Shown("MenuScene/ChapterView/LevelContainer/BtnPlay"))
            {
                Click("MenuScene/ChapterView/ChapterContainer/Worlds/World1/Unlocked/BtnExplore");
            }
            // The waves are set after the menu has chosen the level and before Play loads it.
            if (waves.Length > 0)
            {
                LevelDataHandler.Instance.CurrentLevel.ListInfoWave = waves;
            }
            Click("MenuScene/ChapterView/LevelContainer/BtnPlay");
            GameHost.Frames(4);
            ContinueLevelPopup();
        }

        /// <summary>
        /// Each tuple is one group, and the parallel arrays share its index.
        /// </summary>
        protected static WaveInfo Wave(params (int id, int number, int gate, float time, float hp, float speed, float size)[] groups)
        {
            return new WaveInfo
            {
                enemyIDs = groups.Select(g => g.id).ToArray(),
                numbers = groups.Select(g => g.number).ToArray(),
                spawningGates = groups.Select(g => g.gate).ToArray(),
                spawnTimeValues = groups.Select(g => g.time).ToArray(),
                hpScales = groups.Select(g => g.hp).ToArray(),
                speedScales = groups.Select(g => g.speed).ToArray(),
                sizeScales = groups.Select(g => g.size).ToArray()
            };
        }

        /// <summary>One enemy 101 at the front gate now, and one more at the left gate much later (so the level goes on).</summary>
        protected static WaveInfo OneNowOneLater()
        {
            return Wave((101, 1, 0, 0f, 1f, 1f, 1f), (101, 1, 1, 60f, 1f, 1f, 1f));
        }

        protected static string HudText(string path) { return At<Text>(Hud + path).text; }

        protected static int Bar(string name) { return At<UnitBarController>(Hud + name).Percent; }

        protected static Transform Player { get { return GameObject.Find("Player").transform; } }

        protected static BaseEnemy Enemy(int index) { return GameController.Instance.Enemies[index]; }

        protected static void Fire(bool down) { Assert.True(GameHost.Hold(Hud + "ActionButtons/BtnFire", down)); }

        /// <summary>The player turns to the enemy's chest (as a finger on the touch pad would).</summary>
        protected static void AimAt(BaseEnemy enemy)
        {
            // The direction starts from the camera, not the player, and ends 1 unit above the
            // enemy's position.
            Player.rotation = Quaternion.LookRotation(enemy.transform.position + Vector3.up - Camera.main.transform.position);
        }

        /// <summary>Runs frames until the condition holds (at most the given seconds of game time).</summary>
        protected static void WaitUntil(System.Func<bool> condition, float seconds)
        {
            // This counts 30 frames per second of game time; for example, 3 s allows 90 frames.
            for (int i = 0; i < seconds * 30 && !condition(); i++)
            {
                GameHost.Frames(1);
            }
            Assert.True(condition(), "waited " + seconds + " s");
        }

        /// <summary>Holds fire on an enemy, following it, until it dies or the time is up.</summary>
        protected static void FireAt(BaseEnemy enemy, float seconds)
        {
            AimAt(enemy);
            Fire(true);
            for (int i = 0; i < seconds * 30 && !enemy.IsDead(); i++)
            {
                // The aim is taken again each frame because the enemy moves.
                AimAt(enemy);
                GameHost.Frames(1);
            }
            // Fire is released whether the enemy died or the time ran out.
            Fire(false);
        }
    }
}
