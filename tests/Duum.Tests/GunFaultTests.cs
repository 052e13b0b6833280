/*
 * Tests aim input and bullets and explosions made directly from gameplay prefabs inside a running
 * level, setting the private fields of the bullet through Inspector before any frame runs.
 */
using System.Linq;
using Bullets;
using Host;
using Host.Scenes;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Duum.Tests
{
    /// <summary>Issue 28: guns, bullets and aim.</summary>
    public class GunFaultTests : LevelTest
    {
        [Fact]
        public void WithoutTheAimAssistTheJoystickTurnsAsMuchOnEachDrag()
        {
            Play(OneNowOneLater());
            // The aim assist is turned off, so the pitch depends on the drag alone.
            Player.GetComponentInChildren<AimAssist>().enabled = false;
            // eulerAngles.x runs from 0 to 360, so values above 180 are mapped down, e.g. 355
            // reads as -5.
            System.Func<float> pitch = () => Player.eulerAngles.x > 180f ? Player.eulerAngles.x - 360f : Player.eulerAngles.x;
            float before = pitch();
            Assert.True(GameHost.Drag(Hud + "Joystick", 0f, 20f));
            float first = pitch() - before;
            before = pitch();
            Assert.True(GameHost.Drag(Hud + "Joystick", 0f, 20f));
            Assert.True(Mathf.Abs(first) > 1f);
            // Two equal drags must turn the same amount to 2 decimals, and more than a degree, so
            // no turn left over from the first drag is counted.
            Assert.Equal(first, pitch() - before, 2);
        }

        [Fact]
        public void ASplitBulletsChildrenFlyOnAtItsSpeedWithinFortyDegreesOfItsWay()
        {
            Play(OneNowOneLater());
            GameObject bullet = Object.Instantiate(GameplayPrefabs.Load<GameObject>("Bullet"), new Vector3(0f, 1f, 2f), Quaternion.identity);
            bullet.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
            SplitBullet split = bullet.AddComponent<SplitBullet>();
            Inspector.Set(split, "childBulletPrefab", GameplayPrefabs.Load<GameObject>("Bullet"));
            Inspector.Set(split, "numberOfChildBullets", 3);
            GameHost.Wait(0.2f);

            // Only three bullets are found, so the parent bullet itself is gone after splitting.
            Rigidbody[] children = Object.FindObjectsOfType<BaseBullet>().Select(b => b.GetComponent<Rigidbody>()).ToArray();
            Assert.Equal(3, children.Length);
            Assert.All(children, c => Assert.True(Mathf.Abs(c.velocity.magnitude - 20f) < 0.01f && Vector3.Angle(Vector3.forward, c.velocity) <= 40f));
        }

        [Fact]
        public void AnExplosionsParticleGoesWhenItHasPlayed()
        {
            Play(OneNowOneLater());
            GameObject bomb = Object.Instantiate(GameplayPrefabs.Load<GameObject>("Rocket"), new Vector3(0f, 0f, 10f), Quaternion.identity);
            GameObject particle = Object.Instantiate(GameplayPrefabs.Load<GameObject>("Particle"), bomb.transform);
            particle.SetActive(false);
            ExplodeController explode = bomb.AddComponent<ExplodeController>();
            explode.m_ExplodeParticle = particle.GetComponent<ParticleSystem>();
            // Init is called before Explode, with the particle inactive until the explosion starts
            // it.
            explode.Init();
            explode.Explode();
            GameHost.Frames(2);
            Assert.True(particle.activeSelf);

            GameHost.Wait(explode.m_ExplodeParticle.duration + 0.1f);
            // A destroyed UnityEngine.Object compares equal to null, so this checks that the
            // particle was destroyed.
            Assert.True(particle == null, "the particle's object stays");
        }
    }
}
