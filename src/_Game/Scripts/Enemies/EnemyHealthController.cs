/*
 * Tracks an enemy's hit points and turns damage into feedback and death. TakeHarm with a delay
 * starts HarmEnemy, which waits, lowers CurrentHP and shows a damage number. The CurrentHP setter
 * raises onDecreaseHealth or onOutOfHealth, flashes EnemyColorOverlay and updates the boss health
 * bar. OnEnable wires onOutOfHealth to OnOutOfHealth, which marks the enemy dead once, reports the
 * kill, plays the death animation and sound, adds score and deactivates the enemy. ForceHarm
 * stores the direction and death type that EnemyAnimationController reads when it chooses a death
 * path.
 */
using UnityEngine;
using System.Collections;
using ApplicationCore.Singletons;
using Economy;
using System.Collections.Generic;
using Interfaces;

namespace Enemies
{

    public class EnemyHealthController : EnemyController, IHarmable
	{
		//Events
		public UnityEngine.Events.UnityEvent onOutOfHealth;
		public UnityEngine.Events.UnityEvent onDecreaseHealth;
	
		EnemyAnimationController animController;
	    EnemyMoveController moveController;
	    EnemyColorOverlay colorOverlay;
	    AudioClipsList audio;

		bool isDead;
	    int currentHP;

        CapsuleCollider capsuleCollider;

	    UiGameplayController gameplayUI;
        DamageEffect damageEffect;
        [SerializeField] DamageEffect damagePrefab;

        /// <summary>
        /// Set by ForceHarm and read by EnemyAnimationController; an indexTypeDieBullet of 2
        /// selects the launch death, and Recycle resets it to 0.
        /// </summary>
        public Vector3 targetDir = Vector3.zero;
        public int indexTypeDieBullet;
        const string die = "die";
        const string hit = "hit";

        public int CurrentHP
        {
            get
            {
                return currentHP;
            }
            set
            {
                // Example: a boss with HP 100 going from 40 to 30 raises onDecreaseHealth,
                // flashes, and sets the bar to 0.3 with a drop of 10. A rise or an equal value
                // raises neither event.
                var lastHP = currentHP;
                currentHP = value;

                if (lastHP > currentHP && currentHP > 0)
                {
                    onDecreaseHealth.Invoke();
                    if (colorOverlay)
                        colorOverlay.SetHitColorOverlay();
                }

                // isDead stops a second out-of-health event once OnOutOfHealth has run.
                if (currentHP <= 0 && !isDead)
                {
                    onOutOfHealth.Invoke();
                    if (colorOverlay)
                        colorOverlay.SetHitColorOverlay();
                }

                if (BaseEnemy.Type == EnemyType.BOSS)
                {
                    // healthbar trên UI
                    gameplayUI.bossHealthBar.SetFillPercent((currentHP * 1f / BaseEnemy.HP), lastHP - currentHP);
                }
            }
        }

        private void OnEnable()
        {
            // Paired with RemoveListener in OnDisable, so re-enabling never adds a duplicate
            // listener.
            onOutOfHealth.AddListener(OnOutOfHealth);
            capsuleCollider = GetComponentInChildren<CapsuleCollider>();
        }

        private void OnDisable()
        {
            onOutOfHealth.RemoveListener(OnOutOfHealth);
        }

        public override void Activate()
		{
			base.Activate();
			isDead = false;
            
	        // Written to the field, not the property, so refilling HP raises no events or flashes.
	        currentHP = BaseEnemy.HP;
	    }

		public override void Init()
		{
            base.Init();
            isDead = false;

	        // lấy ra component
	        animController = GetComponent<EnemyAnimationController>();
	        moveController = GetComponent<EnemyMoveController>();
            colorOverlay = GetComponent<EnemyColorOverlay>();

            audio = GetComponent<AudioClipsList>();

            // lấy ra component EnemyAttackController
            EnemyAttackController attackController = GetComponent<EnemyAttackController>();

            // khởi tạo Health bar UI cho boss
            gameplayUI = FindObjectOfType<UiGameplayController>();
            if (BaseEnemy.Type == EnemyType.BOSS)
            {
                // Shows the boss bar as full at start.
                gameplayUI.bossHealthBar.SetFillPercent(1,1);           
            }
        }


        public bool IsDead()
        {
            return isDead;
        }

        public void HealthShutdown()
        {        
            CurrentHP = 0;
        }


        IEnumerator HarmEnemy(int damage, float delay,bool isCritical)
        {
            // delay trigger
            yield return new WaitForSeconds(delay); 

            int lastHP = currentHP;

            // HP can go below zero, and lastHP - currentHP is then the full damage; for example, 5
            // HP hit by 20 shows 20.
            CurrentHP -= damage;

            if (BaseEnemy.Type != EnemyType.BOSS) {
                damageEffect = damagePrefab.Spawn();
                // The number appears above the enemy at the height of its child CapsuleCollider.
                damageEffect.Init(transform.position + capsuleCollider.height * Vector3.up, lastHP - currentHP, isCritical);
            }
                

            // Only survivors get the hit reaction, the stop and the sound; a killing blow is
            // handled by OnOutOfHealth.
            if (CurrentHP > 0)
            {
                // Animation nhận sát thương
                animController.PlayAnimationHit();
                // Dừng enemy nhưng vẫn chạy Animation
				if(moveController) moveController.Stop();

                if (audio)
                {
                    audio.PlaySoundClipOnce(hit);
                }

            }
        }


        /// <summary>
        /// hàm Invoke khi enemyHealth về 0
        /// </summary>
        public void OnOutOfHealth()
        {
           
            // Makes the kill report, score and Deactivate run once per life; Activate clears
            // isDead.
            if (isDead)
                return;
            
            isDead = true;

            GameController.Instance.OnKillEnemy(BaseEnemy.enemyId);
            // Player minions stop after the kill report, with no death animation, sound, score or
            // Deactivate.
            if (BaseEnemy.MonsterType == MonsterType.PlayerMinion) {
                return;
            }
            else if (BaseEnemy.MonsterType == MonsterType.Monster) {
                MapManager.Instance.GameController.Enemies.Remove(BaseEnemy);
            }

            if (animController)
            {
                animController.PlayAnimationDie();
            }

            if(audio)
            {
                audio.PlaySoundClipOnce(die);
            }

            // add them score cho player khi kil duoc monster
            GameController.Instance.Score(2);


            BaseEnemy.Deactivate();
        }

        public void ForceHarm(Vector3 targetDir, int indexTypeDieBullet) {
            // Must come before the killing damage so that PlayAnimationDie sees these values.
            this.indexTypeDieBullet = indexTypeDieBullet;
            this.targetDir = targetDir;
        }

        #region IHarmable Implementaion 

        public void TakeHarm(int damage, HarmEffects effect)
        {
        }

        public void TakeHarm(int damage, float delay, bool isCritical)
        {
            StartCoroutine(HarmEnemy(damage, delay, isCritical));
            

            #endregion

        }

        public void Recycle()
        {
            // Clears the death type so the next death does not reuse the launch path.
            indexTypeDieBullet = 0;
            gameObject.Recycle();

        }

    }

}
