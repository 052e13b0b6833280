/*
 * Spawns one item at each start position and throws each one with its own random spread of angle
 * and strength.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Enemies
{
    public class ThrowManyItemSkill : IBossSkill
    {
        [SerializeField] private string skillName;
        [SerializeField] private Transform[] startPos;
        [SerializeField] private float throwAngle;
        [SerializeField] private GameObject itemToThrow;
        [SerializeField] private float forceMultiply;
        [SerializeField] private UnityEvent e_OnCastSkill;

        public override void CastSkill()
        {
            GameObject item;
            for (int i = 0; i < startPos.Length; i++)
            {
                item = Instantiate(itemToThrow, startPos[i].position, Quaternion.identity);
                // Invoked inside the loop, so listeners run once per start position, and not at
                // all when startPos is empty.
                e_OnCastSkill.Invoke();
                AddForce(item);
            }
        }

        private void AddForce(GameObject item)
        {
            // One random factor scales both the angle and the impulse; throwAngle 30 with a factor
            // of 1.1 gives 33 degrees and 110 percent of forceMultiply.
            float forceRandom = Random.Range(0.85f, 1.15f);

            Vector3 force = transform.forward;
            force.y = Mathf.Sqrt((force.x * force.x) + (force.z * force.z)) * Mathf.Tan(Mathf.Deg2Rad * throwAngle * forceRandom);
            Vector3 forceToAdd = force.normalized * forceMultiply * forceRandom;

            Rigidbody rb = item.GetComponent<Rigidbody>();
            rb.velocity = Vector3.zero;
            rb.isKinematic = false;
            rb.AddForce(forceToAdd, ForceMode.Impulse);
        }
    }
}
