using System;
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

/// <summary>
/// The player as the enemies see it: health (the player level's, from Progress.PlayerHP) and a shield that
/// takes the hits first. A hit shows its harm effect; the bars follow; at no health the level is told.
/// </summary>
public class AttackTarget : MonoBehaviour, IHarmable
{
    [SerializeField] private int maxShield = 100;

    private int maxHealth;
    private int health;
    private int shield;
    private UiGameplayController gameplayUI;

    public float HealthPercent
    {
        get { return maxHealth == 0 ? 0f : (float)health / maxHealth; }
    }

    private void Start()
    {
        gameplayUI = FindObjectOfType<UiGameplayController>();
        maxHealth = SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress.PlayerHP;
        Restore();
    }

    /// <summary>Back to full health and shield (at the start, and when the player is revived).</summary>
    public void Restore()
    {
        health = maxHealth;
        shield = maxShield;
        UpdateBars();
    }

    /// <summary>Gives back a share (in percent) of the full health.</summary>
    public void Heal(int percent)
    {
        health = Mathf.Min(maxHealth, health + maxHealth * percent / 100);
        UpdateBars();
    }

    public void TakeHarm(int damage, HarmEffects effect)
    {
        if (health <= 0)
        {
            return;
        }
        int absorbed = Mathf.Min(shield, damage);
        shield -= absorbed;
        health = Mathf.Max(0, health - (damage - absorbed));
        UpdateBars();
        gameplayUI.harmEffect.Appear(effect);
        if (health == 0)
        {
            GameController.Instance.OnPlayerDead();
        }
    }

    public void TakeHarm(int damage, float delay, bool isCritical)
    {
        throw new NotImplementedException();
    }

    private void UpdateBars()
    {
        gameplayUI.healthBar.Percent = Mathf.CeilToInt(100f * health / maxHealth);
        gameplayUI.shieldBar.Percent = maxShield == 0 ? 0 : Mathf.CeilToInt(100f * shield / maxShield);
    }
}
