/*
 * Launches one ball from startPos along the boss's facing, raised by throwAngle. Its damage to the
 * player is 10 plus the damage of the surviving charges in the ChargeSkill on the same GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Enemies
{
    public class PowerBallSkill : IBossSkill
    {
        [SerializeField] private string skillName;
        [SerializeField] private Transform startPos;
        [SerializeField] private float throwAngle;
        [SerializeField] private GameObject itemToThrow;
        [SerializeField] private float forceMultiply;
        [SerializeField] private UnityEvent e_OnCastSkill;

        public override void CastSkill()
        {
            GameObject item = Instantiate(itemToThrow, startPos.position, Quaternion.identity);
			// Two surviving charges worth 5 each give 20 damage.
			item.GetComponent<HarmPlayerWhenCollide>().damageToPlayer = 10 + GetComponent<ChargeSkill>().GetTotalDamage();

            e_OnCastSkill.Invoke();
            AddForce(item);
        }

        private void AddForce(GameObject item)
        {
            Vector3 force = transform.forward;
            // The vertical part becomes the horizontal length times tan(throwAngle), so the
            // normalized direction rises at throwAngle degrees; forward (0,0,1) with 30 gives y
            // near 0.577.
            force.y = Mathf.Sqrt((force.x * force.x) + (force.z * force.z)) * Mathf.Tan(Mathf.Deg2Rad * throwAngle);
            Vector3 forceToAdd = force.normalized * forceMultiply;

            Rigidbody rb = item.GetComponent<Rigidbody>();
            rb.velocity = Vector3.zero;
            // Clearing velocity and turning off kinematic lets the impulse alone set the launch
            // speed.
            rb.isKinematic = false;
            rb.AddForce(forceToAdd, ForceMode.Impulse);
        }
    }
}
