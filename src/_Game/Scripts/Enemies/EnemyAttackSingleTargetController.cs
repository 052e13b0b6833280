using UnityEngine;
using Interfaces;

namespace Enemies
{
    public class EnemyAttackSingleTargetController : EnemyController
    {
        /// <summary>
        /// Bullet thường quái bắn về mục tiêu
        /// </summary>
        [SerializeField]
        GameObject bulletPrefab;
        /// <summary>
        /// Vị trí bullet bắn ra
        /// </summary>
        [Tooltip("Vị trí viên đạn xuất hiện")]
        [SerializeField]
        Transform bulletStartPos;
        /// <summary>
        /// Event sẽ được gọi ra khi quái tấn công một mục tiêu
        /// </summary>
        public UnityEngine.Events.UnityEvent onSingleAttack;

        int damage;

        [Tooltip("Lực tác dụng vào viên đạn")]
        [SerializeField]
        float forceMultiply = 1;
        [Tooltip("Góc ném viên đạn")]
        [SerializeField]
        float throwAngle = 20;

        public override void Init()
        {
            base.Init();

            // Damage is cached at Init. Later changes to BaseEnemy.Damage do not reach new
            // bullets.
            this.damage = BaseEnemy.Damage;
        }

        /// <summary>
        /// Hàm được gọi khi gặp Animation Event trigger Attack(Bắn đạn)
        /// </summary>
        public void SingleAttack()
        {
            onSingleAttack.Invoke();

            Vector3 attackPos = transform.position;
            // Without a start point, the bullet spawns at the enemy's own position.
            if (null != bulletStartPos)
                attackPos = bulletStartPos.position;
            
            var bulletObj = Instantiate(bulletPrefab, attackPos, transform.rotation);
            // The bullet prefab must carry EnemyThrowableBomb.
            bulletObj.GetComponent<EnemyThrowableBomb>().damage = damage;

            AddForceToBullet(bulletObj);
            // Nếu enemy là boss
            // Khởi tạo và truyền BaseEnemy (chính nó) cho viên
            if (BaseEnemy.Type == EnemyType.BOSS)
                TrySetOwnerForBullet(bulletObj);


        }

        /// <summary>
        /// Hàm khởi tạo và truyền BaseEnemy (boss) cho viên đạn 
        /// </summary> 
        void TrySetOwnerForBullet(GameObject bulletObj)
        {
            BossRangeBullet bossBullet = bulletObj.GetComponent<BossRangeBullet>();
            // Boss bullets must carry BossRangeBullet.
            bossBullet.OwnerBoss = BaseEnemy;
            bossBullet.Activate();
           
        }

        /// <summary>
        /// Hàm tác dụng ném viên đạn bắn ra với một lực đủ để 
        /// viên đạn có thể đến target
        /// </summary>
        void AddForceToBullet(GameObject bulletObj)
        {
            Vector3 unitForward = transform.forward;
            // Sets y to the horizontal length times tan(throwAngle), raising the aim by
            // throwAngle. Example: forward (0,0,1) at 20° gives y≈0.364, which normalizes to
            // (0,0.342,0.940).
            unitForward.y = Mathf.Sqrt(unitForward.x * unitForward.x + unitForward.z * unitForward.z) * Mathf.Tan(Mathf.Deg2Rad * throwAngle);
            Vector3 force = unitForward.normalized * forceMultiply;

            Rigidbody rb = bulletObj.GetComponent<Rigidbody>();

            // Kinematic bodies ignore forces, so this is switched off first. With Impulse, the
            // velocity change equals force divided by mass.
            rb.isKinematic = false;
            rb.AddForce(force, ForceMode.Impulse);
        }
    }
}
