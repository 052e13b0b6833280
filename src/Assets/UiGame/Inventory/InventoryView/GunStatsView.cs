/*
 * Fills a gun's four stat bars and its clip label. The bars are first scaled to the maxima for the
 * gun's type, then each receives the gun's base stat and current stat, so upgrades appear as a
 * separate part of the bar.
 */
using Guns;
using UnityEngine;

public class GunStatsView : MonoBehaviour
{
    public GunStatBarView attackBar;
    public GunStatBarView fireRateBar;
    public GunStatBarView reloadBar;
    public GunStatBarView aoeBar;
    public GunClipView clipView;

    public Color attackColor = new Color(215f, 46f, 25f, 255f) / 255f;
    public Color fireRateColor = new Color(216f, 174f, 12f, 255f) / 255f;
    public Color aoeColor = new Color(9f, 131f, 214f, 255f) / 255f;
    public Color reloadColor = new Color(9f, 131f, 214f, 255f) / 255f;

    public void Show(GunCollectedData targetData)
    {
        // The maxima must be set before ShowStats, because SetValue converts values into units
        // using them.
        InitMaxStats(targetData.Type);
        ShowStats(targetData);
    }

    private void InitMaxStats(GunType gunType)
    {
        GunMaxValue maxValues = GlobalData.GunDataHandler.Instance.Config.GetGunMaxValue(gunType);
        attackBar.Init(maxValues.maxAttack, attackColor);
        fireRateBar.Init(maxValues.maxFirerate, fireRateColor);
        reloadBar.Init(maxValues.maxReloadSpeed, reloadColor);
        aoeBar.Init(maxValues.maxAOE, aoeColor);
    }

    private void ShowStats(GunCollectedData gunData)
    {
        // A new GunCollectedData for the same gun id, with 0 as the last argument, supplies the
        // base values each bar compares against.
        GunCollectedData baseStatGun = new GunCollectedData(gunData.GunId, gunData.GunId, 0);
        attackBar.SetValue(baseStatGun.AttackPower, gunData.AttackPower);
        aoeBar.SetValue(baseStatGun.AOE, gunData.AOE);
        fireRateBar.SetValue(baseStatGun.FireRate, gunData.FireRate);
        reloadBar.SetValue(baseStatGun.ReloadSpeed, gunData.ReloadSpeed);

        clipView.SetValue(gunData.Ammo, gunData.Magazine);
    }
}
