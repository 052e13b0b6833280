/*
 * Boss health bar with two fills. The top fill jumps to the new value at once, while the middle
 * fill drains toward it over time, and each hit spawns a damage number along the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossHealthBarController : MonoBehaviour
{
    private float currentFillAmount = 1;
    bool isDecreasing = false;

    [SerializeField] Image topFillImage;
    [SerializeField] Image middleFillImage;
    [SerializeField] DamageEffect damageEffectPrefab;
    [SerializeField] Text bossName;
    DamageEffect damageEffect;

    /// <summary>
    /// Coroutines stop when the object is disabled, so the flag is reset here; otherwise no drain
    /// would start again.
    /// </summary>
    void OnEnable(){
        isDecreasing = false;
        middleFillImage.fillAmount = 1f;
    }

    public void SetFillPercent(float fillAmount, int damageTaken){
        if(!gameObject.activeInHierarchy){
            gameObject.SetActive(true);
        }
        currentFillAmount = fillAmount;
        topFillImage.fillAmount = fillAmount;
        if(!isDecreasing){
            // Only one drain runs at a time. A running drain simply picks up the lower
            // currentFillAmount.
            StartCoroutine(SlowlyDecreaseHealth());
        }
        damageEffect = damageEffectPrefab.Spawn(transform);
        // Example: on a 400-wide bar at half fill, the number appears 100 to 120 units to the
        // right of the spawn point.
        damageEffect.InitCanvas(Vector3.right * (topFillImage.rectTransform.rect.width * fillAmount * Random.Range(0.5f,0.6f)), damageTaken);        
    }

    IEnumerator SlowlyDecreaseHealth()
    {
        isDecreasing = true;
        do
        {
            // Drains 1/25 of the bar per second, so going from 1.0 to 0.5 takes 12.5 s. The
            // do-while steps at least once.
            middleFillImage.fillAmount = middleFillImage.fillAmount - Time.deltaTime / 25; 
            yield return null;
        }
        while (middleFillImage.fillAmount > currentFillAmount);

        isDecreasing = false;
    }
}
