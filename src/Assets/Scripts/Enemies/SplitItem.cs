/*
 * Splits a thrown item into smaller pieces. waitingTimeBeforeExplode seconds after each enable, it
 * plays its explosion effect and spawns number mini items from the pool within 2 units of its
 * position. It launches each piece along its own current velocity and then recycles itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ApplicationCore;
using Enemies;
using ApplicationCore.HelperComponent;

namespace Enemies
{
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(SpawnEffect))]
    public class SplitItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject miniItemPrefab;
        [SerializeField]
        private int number;
        [SerializeField]
        private float waitingTimeBeforeExplode;
        [SerializeField]
        private SpawnEffect explodeEffect;
        [SerializeField]
        private float initialMiniItemSpeed;

        private Rigidbody rb;

        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
        }

        private void OnEnable()
        {
            StartCoroutine(Explode());
        }

        private IEnumerator Explode()
        {
            yield return new WaitForSeconds(waitingTimeBeforeExplode);
            explodeEffect.Spawn();
            for (int i = 0; i < number; i++)
            {
                GameObject item = miniItemPrefab.Spawn(GetRandomPoint());
                Rigidbody itemRb = item.GetComponent<Rigidbody>();
                // A spawned item without a Rigidbody ends the loop, so the remaining pieces are
                // not spawned.
                if (itemRb == null)
                {
                    break;
                }
                itemRb.velocity = GetRandomVelocity();
            }

            gameObject.Recycle();
        }

        private Vector3 GetRandomPoint()
        {
            return transform.position +  Random.insideUnitSphere * 2f;
        }

        private Vector3 GetRandomVelocity()
        {
            Vector3 curVelocity = rb.velocity;
            // Rotates this item's velocity by a random whole yaw from -30 to 29 degrees and scales
            // it. Velocity (0, 0, 5) with speed 2 and yaw 0 gives (0, 0, 10). An item at rest
            // gives every piece zero velocity.
            return Quaternion.Euler(0f, Random.Range(-30, 30), 0f) * curVelocity * initialMiniItemSpeed;
        }
    }
}
