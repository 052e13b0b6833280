using System.Collections;
using UnityEngine;

/// <summary>Returns its object to its pool after a delay.</summary>
public class AutoRecycle : MonoBehaviour
{
    public void Recycle(float delay)
    {
        StartCoroutine(RecycleAfter(delay));
    }

    private IEnumerator RecycleAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.Recycle();
    }
}
