/*
 * Runs one boss tentacle's life cycle. Each time the object is enabled it refills HP, clears the
 * dead flag and, after delayTime seconds, fires the animator's Attack trigger once. Harm lowers
 * CurrentHP, whose setter starts death at zero or below. Death plays the Die trigger, waits the
 * length of the "die" clip and returns the object to its pool. HarmPlayer deals this tentacle's
 * damage to the first AttackTarget found in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Enemies;

public class Tentacle : MonoBehaviour, IHarmable
{
    [SerializeField] private float delayTime;

    [SerializeField]
    private int HP;

    [SerializeField]
    private int damage;

    private bool isDead;

    public bool IsDead { get => isDead;}

    private int currentHP;
    private int CurrentHP
    {
        get => currentHP;
        set
        {
            currentHP = value;
            if (currentHP <= 0)
            {
                Die(true);
            }
        }
    }

    private Animator anim;

    private EnemyColorOverlay colorOverlay;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        colorOverlay = GetComponent<EnemyColorOverlay>();
    }

    private void OnEnable()
    {
        // Goes through the setter, so a configured HP of zero or less calls Die(true) here, before
        // the next line resets isDead.
        CurrentHP = HP;
        isDead = false;
        StartCoroutine(Attack());
    }

    private IEnumerator Attack()
    {
        yield return new WaitForSeconds(delayTime);
        anim.SetTrigger("Attack");
    }

    public void Die(bool useHitColor)
    {
        // Stops a second death sequence from starting; hits after death still lower HP and flash
        // the overlay but end here.
        if (isDead)
        {
            return;
        }
        if (useHitColor)
        {
            colorOverlay.SetHitColorOverlay();
        }
        isDead = true;
        anim.SetTrigger("Die");
        float deathAnimationDuration = AnimatorUtilities.GetAnimationClipDuration(anim, "die");
        StartCoroutine(Die(deathAnimationDuration));
    }

    private IEnumerator Die(float duration)
    {
        yield return new WaitForSeconds(duration);
        gameObject.Recycle();
        currentHP = 0;
    }

    public void TakeHarm(int damage, HarmEffects effect)
    {
        TakeHarm(damage, 0f, false);
    }

    public void TakeHarm(int damage, float delay, bool isCritical)
    {
        CurrentHP -= damage;
        colorOverlay.SetHitColorOverlay();
    }

    public void HarmPlayer()
    {
        FindObjectOfType<AttackTarget>().TakeHarm(damage, HarmEffects.BrokenGlass);
    }
}
