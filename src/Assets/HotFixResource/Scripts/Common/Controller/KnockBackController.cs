/*
 * Each time this pooled object is enabled, it pushes target along knockVector, per second, for
 * knockBackEffectDuration seconds and then returns itself to the pool.
 */
using System.Collections;
using UnityEngine;

public class KnockBackController: MonoBehaviour
{
    public GameObject target;

    public float knockBackEffectDuration;

    public Vector3 knockVector = Vector3.zero;

    private void OnEnable()
    {
        StartCoroutine(KnockEnemy());
    }

    private IEnumerator KnockEnemy()
    {
        // A missing or inactive target ends the effect at once, and the object is still recycled.
        if (target == null || !target.activeInHierarchy)
        {
            gameObject.Recycle();
            yield break;
        }

        float elapsedTime = 0;
        while (elapsedTime < knockBackEffectDuration)
        {
            // Subtracting the negated vector moves the target forward by knockVector, scaled by
            // frame time.
            target.transform.position -= -knockVector * Time.deltaTime;
            yield return null;
            elapsedTime += Time.deltaTime;
        }
        gameObject.Recycle();
    }
}
