/*
 * Releases enemies when this object touches terrain. Contact with a collider tagged or named
 * "Terrain" spawns the effect at once. Then, 0.1 s later, it spawns number child enemies of type
 * enemyToSpawn at the contact position, each set to move without path noise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ApplicationCore;
using Enemies;
using ApplicationCore.HelperComponent;

namespace Enemies
{
    public class SpawnWhenExplode : MonoBehaviour
    {
        [SerializeField]
        private int enemyToSpawn;
        [SerializeField]
        private int number;
        private SpawnEffect explodeEffect;
        private void Awake()
        {
            explodeEffect = GetComponent<SpawnEffect>();
        }
        private void OnTriggerEnter(Collider col)
        {
            if (col.gameObject.tag == "Terrain" || col.gameObject.name == "Terrain")
            {
                for (int i = 0; i < number; i++)
                {
                    // The position is captured at contact, and every spawn shares it and the same
                    // delay. The spawns need this object to stay active for 0.1 s, because
                    // coroutines stop when the GameObject is deactivated.
                    StartCoroutine(Spawn(transform.position, 0.1f));
                }
                explodeEffect.Spawn();
            }
        }
        private IEnumerator Spawn(Vector3 position, float delay)
        {
            yield return new WaitForSeconds(delay);
            GameObject enemy = GameController.Instance.EnemyFactory.SpawnChildEnemy(enemyToSpawn, new ScaledField(1, 1, 1)
            , position, this.transform.rotation, null);
            EnemyMoveController moveController = enemy.GetComponent<EnemyMoveController>();
            // The enemy was spawned with no path, so this sends it straight at the target rather
            // than along a waypoint queue.
            moveController.MoveWithNoise = false;
        }
    }
}
