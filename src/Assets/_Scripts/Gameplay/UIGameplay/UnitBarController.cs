/*
 * Shows a percent as a row of segments. Setting Percent stores the value and passes it to every
 * HealthUnit under unitsGroup, each deciding for itself whether to show.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitBarController : MonoBehaviour {
    [SerializeField] GameObject unitsGroup;
    /// <summary>
    /// The setter does not clamp, so values outside 0–100 reach the units as given.
    /// </summary>
    [Range(0, 100)]
    int percent = 100;
    HealthUnit[] units;

    public Text amount;
    //---------------------------------------------------------------

    void Awake () {
        // Collected once in Awake; units added later are not updated.
        units = unitsGroup.GetComponentsInChildren<HealthUnit>();
    }

    public int Percent {
        get { return percent; }
        set { 
            percent = value;
            ViewUnitBar(percent);
        }
    }

    void ViewUnitBar (int percent) {
        for (int i = 0; i < units.Length; i++) {
            units[i].UpdateAppearance(percent);
        }
    }
}
