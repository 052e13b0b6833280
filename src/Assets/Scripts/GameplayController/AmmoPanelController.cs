/*
 * Shows the rounds left in the magazine against the reserve ammo, as text and as a percent fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoPanelController : MonoBehaviour
{
	[HideInInspector] public int maxAmmoPerMag;
    [SerializeField] Text ammoStateText;
    UnitBarController unitBar;
    void OnEnable()
    {
        unitBar = GetComponent<UnitBarController>();
    }
    
    public void OnFireBullet(int currentFiredBullet,int remainBullet)
    {
        ammoStateText.text = (maxAmmoPerMag - currentFiredBullet) + "/" + remainBullet;
        // Example: 30 per magazine with 12 fired shows "18/…" and a 60% bar. maxAmmoPerMag is
        // expected to be set before the first shot.
        unitBar.Percent = (int)((maxAmmoPerMag-currentFiredBullet) * 100f / maxAmmoPerMag);
    }
}
