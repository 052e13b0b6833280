/*
 * Shows a gun's ammo count and its magazine count with an x prefix; for example, 30 and 4 display
 * as "30" and "x4".
 */
using UnityEngine;

public class GunClipView : MonoBehaviour
{
    [SerializeField] public tk2dTextMesh labelAmmo;
    [SerializeField] public tk2dTextMesh labelMagazine;

    public void SetValue(int ammo, int magazine)
    {
        labelAmmo.text = ammo.ToString();
        labelMagazine.text = "x" + magazine;
    }
}
