/*
 * Pooled boss projectile that the player can shoot down. Hitting a player-tagged collider harms
 * that player and explodes; losing all HP harms the owner boss if it lies within
 * effectOnBossRadius, then explodes. Activate resets HP and effects and starts a lifetime
 * coroutine that recycles the object through the pool. An explosion stops that coroutine,
 * deactivates the bullet and turns off its collider.
 */
using Bullets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossRangeBullet : BulletController, IHarmable
{

    #region inspector variables
    [SerializeField] private float lifeTime;

    [SerializeField] private GameObject liveEffect;

    [SerializeField] private int HP; 

    [SerializeField] private int damageOnPlayer; 
    [SerializeField] private int damageOnBoss;

    [SerializeField] private float effectOnBossRadius;

    [SerializeField] [ApplicationCore.HelperComponent.TagsDropDown]
    private List<string> playerTags;

    [SerializeField] [ApplicationCore.HelperComponent.TagsDropDown]
    private string bulletTag;

    [SerializeField] private ParticleSystem explodeEffect;

    [SerializeField] private float explodeEffectLifeTime;
    #endregion

    #region private variables

    private Enemies.BaseEnemy ownerBoss; 

    private int currentHP;

    private IEnumerator autoDestroyCoroutine;

    #endregion

    #region properties

    /// <summary>
    /// The setter reacts to any value of zero or less, so every hit passes through the same check.
    /// </summary>
    private int CurrentHP
    {
        get
        {
            return currentHP;
        }

        set
        {
            currentHP = value;
            if(currentHP <= 0)
            {
                HarmOwnerBoss();
                Explode();
            }
        }
    }

    /// <summary>
    /// Must be set before HP runs out, since HarmOwnerBoss measures the distance to this boss.
    /// </summary>
    public Enemies.BaseEnemy OwnerBoss
    {
        set { ownerBoss = value; }
    }

    #endregion

    #region Monobehaviour events
    private void Start()
    {
        Activate();
    }

    // Check collisions
    private void OnTriggerEnter(Collider col)
    {
        // disabled comes from BulletController and blocks hits after deactivation.
        if (disabled) return;

        if (playerTags.Contains(col.gameObject.tag))
        {
            IHarmable harmable = col.gameObject.GetComponent<IHarmable>();
            // The IHarmable may sit on a parent of the tagged collider.
            if (harmable == null)
            {
                harmable = col.gameObject.GetComponentInParent<IHarmable>();
            }

            harmable.TakeHarm(damageOnPlayer, HarmEffects.BrokenGlass);
            Explode();
        }
    }

    #endregion

    #region private methods

    private void Explode()
    {
        PlayExplosion();

        Deactivate();

        // Disable collider to not harm multi times
        GetComponent<Collider>().enabled = false;
    }

    private void HarmOwnerBoss()
    {
        if(Vector3.Distance(transform.position, ownerBoss.transform.position) <= effectOnBossRadius)
        {
            HarmEnemy(ownerBoss);
        }
    }

    private void PlayExplosion()
    {
        // Stops the pending lifetime recycle so it does not fire while the explosion plays.
        StopCoroutine(autoDestroyCoroutine);
        autoDestroyCoroutine = null;

        explodeEffect.gameObject.SetActive(true);
        explodeEffect.Play();

        liveEffect.SetActive(false);
    }

    #endregion

    #region public methods
    public override void Activate()
    {
        base.Activate();
        // Goes through the property setter, so an HP of zero or less runs the explosion path at
        // once.
        CurrentHP = HP;

        explodeEffect.gameObject.SetActive(false);

        liveEffect.SetActive(true);

        autoDestroyCoroutine = RecycleAfter(lifeTime);
        StartCoroutine(autoDestroyCoroutine);
    }

    public override void Deactivate()
    {
        base.Deactivate();

        autoDestroyCoroutine = null;
    }

    // Harm single enemy
    protected void HarmEnemy(Enemies.BaseEnemy enemy)
    {
        if (!enemy) return;

        // Only enemies whose MonsterType is NORMAL take this damage; any other type is left
        // unharmed.
        if (enemy.MonsterType != MonsterType.NORMAL) return;

        IHarmable harmable = enemy.GetComponent<IHarmable>();

        if (harmable == null) return;

        harmable.TakeHarm(damageOnBoss, 0f, false);
    }

    #endregion

    #region coroutine
    private IEnumerator RecycleAfter(float lifeTime)
    {
        yield return new WaitForSeconds(lifeTime);

        gameObject.Recycle();
    }

    #endregion

    #region Interface implementation
    /// <summary>
    /// This overload ignores hits; only the delay-based overload lowers HP.
    /// </summary>
    public void TakeHarm(int damage, HarmEffects effect)
    {
    }

    public void TakeHarm(int damage, float delay, bool isCritical)
    {
        CurrentHP -= damage;
    }

    #endregion
}
