/*
 * Tests a boss health bar across a pause, music on a scene activated late, the timeline with an
 * enemy-introduction controller destroyed, and enemy movement.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Enemies;
using Host;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Duum.Tests
{
    /// <summary>Issue 27: enemies, bosses and the level as it runs.</summary>
    public class LevelFaultTests : LevelTest
    {
        [Fact]
        public void TheBossBarsMiddleFillFollowsItsHealthAfterThePauseHidTheHud()
        {
            Play(Wave((301, 1, 0, 0f, 0.1f, 1f, 1f)));
            BaseEnemy boss = Enemy(0);
            Image middle = At<Image>(Hud + "BossHealthBar/Middle");
            AimAt(boss);
            Fire(true);
            Fire(false);
            // The pause and Continue come between two bursts, so the second hits land after the
            // HUD was hidden and shown again.
            Click(Hud + "BtnPause/Button");
            Click("UIGroup/Tk2dBundle/PausePopup/BtnContinue");

            AimAt(boss);
            Fire(true);
            Fire(false);
            GameHost.Wait(1f);
            // After the second hits, the middle fill must have moved below 0.99 but stay at or
            // above the top fill.
            Assert.InRange(middle.fillAmount, At<Image>(Hud + "BossHealthBar/Top").fillAmount, 0.99f);
        }

        [Fact]
        public void ASceneMusicIsSetOnAPlayerOfTheSameSceneThatHasNotStartedYet()
        {
            Launch();
            // The global ambient music player is turned off so that only the new player can play
            // the clip.
            GameObject.Find("GlobalData/AmbientMusicPlayer").SetActive(false);
            GameObject scene = new GameObject("Scene");
            // The scene is built inactive, so neither component has started until activation, and
            // both are in place when it happens.
            scene.SetActive(false);
            GameObject player = new GameObject("AmbientMusicPlayer");
            player.transform.SetParent(scene.transform);
            player.AddComponent<AudioSource>();
            player.AddComponent<AmbientMusicPlayer>();
            GameObject music = new GameObject("Music");
            music.transform.SetParent(scene.transform);
            AudioClip clip = AudioClip.Create("music_battle", 120f);
            Inspector.Set(music.AddComponent<AmbientMusicData>(), "audioClip", clip);

            scene.SetActive(true);
            GameHost.Frames(1);
            StringWriter sounds = new StringWriter();
            GameHost.Execute("sounds", sounds);
            Assert.Contains("sound music_battle", sounds.ToString());
            NoExceptions();
        }

        [Fact]
        public void TheTimelineIsReadInALevelThatLacksOneOfItsControllers()
        {
            Play(OneNowOneLater());
            Object.Destroy(Object.FindObjectOfType<EnemyIntroductionController>());
            // Object.Destroy takes effect at the end of the frame, so one frame runs before the
            // file is read.
            GameHost.Frames(1);

            Assert.NotEmpty(new TimelineConfigReader("Chapter").ReadFile());
        }

        [Fact]
        public void AnEnemyMovesToAPointGoesBackToThePlayerAfterAStopAndWandersNearIt()
        {
            Play(OneNowOneLater());
            BaseEnemy enemy = Enemy(0);
            EnemyMoveController move = enemy.GetComponent<EnemyMoveController>();
            Vector3 point = enemy.transform.position + new Vector3(6f, 0f, 0f);
            Assert.True(move.MoveTo(point));
            GameHost.Wait(0.5f);
            Assert.True(Vector3.Distance(enemy.transform.position, point) < 4f);

            move.Stop();
            move.MoveToTargetPoint();
            // After Stop, MoveToTargetPoint gives the NavMeshAgent a new path.
            Assert.True(move.Nav.hasPath);

            // at its attack range, with a wander time whose walk is longer than any point in front of the player
            enemy.transform.position = enemy.AttackTarget.transform.position + new Vector3(0f, 0f, enemy.AttackRange);
            Inspector.Set(move, "wanderTime", 2f);
            // WanderAround runs as a thread-pool task with a 5 s limit; Wait returns false on
            // timeout, so an endless wander fails the test instead of hanging it.
            Assert.True(Task.Run(move.WanderAround).Wait(TimeSpan.FromSeconds(5)), "the wander never ends");
        }
    }
}
