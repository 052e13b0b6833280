using System.Collections;
using UnityEngine;

/// <summary>The floating damage number of a hit (red when critical); it goes back to its pool after a moment.</summary>
public class DamageEffect : MonoBehaviour
{
    [SerializeField] private tk2dTextMesh text;
    [SerializeField] private float lifeTime = 1f;

    public void Init(Vector3 position, int damage, bool isCritical)
    {
        transform.position = position;
        Show(damage, isCritical ? Color.red : Color.white);
    }

    public void InitCanvas(Vector3 offset, int damage)
    {
        transform.localPosition = offset;
        Show(damage, Color.white);
    }

    private void Show(int damage, Color color)
    {
        text.text = damage.ToString();
        text.color = color;
        StartCoroutine(RecycleLater());
    }

    private IEnumerator RecycleLater()
    {
        yield return new WaitForSeconds(lifeTime);
        gameObject.Recycle();
    }
}
