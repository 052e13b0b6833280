/*
 * Deals a one-time area hit when the object starts. Start scales the sphere collider, collects
 * every collider within damageRange whose tag is in targetTags, and calls TakeHarm on each one's
 * IHarmable. SetDamage only changes the hit if called before Start runs.
 */
using System.Collections.Generic;
using ApplicationCore.CustomMonoBehaviours;
using ApplicationCore.HelperComponent;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class HarmTargetAoe : CustomMonoBehaviour
{
    [SerializeField, TagsDropDown]
    List<string> targetTags;

    [SerializeField]
    private int damage;

    [SerializeField]
    private float damageRange = 10f;

    private List<GameObject> targets = new List<GameObject>();

    private void Start()
    {
        // Multiplies the existing radius, so a radius of 0.5 with the default range of 10 becomes
        // 5. The overlap query below uses damageRange directly, not this collider.
        transform.GetComponent<SphereCollider>().radius *= damageRange;
        FindTarget();
        HarmAllTarget();
    }

    public void SetDamage(int damage)
    {
        this.damage = damage;
    }

    public void HarmAllTarget()
    {
        // An object with several matching colliders is listed, and harmed, once per collider.
        foreach (GameObject target in targets)
        {
            IHarmable harmable = target.GetComponent<IHarmable>();
            if (harmable == null)
            {
                harmable = target.GetComponentInParent<IHarmable>();
            }
            if (harmable != null)
            {
                harmable.TakeHarm(damage, 0f, false);
            }
            else
            {
                Debug.LogError(target.name + " required component IHarmable");
            }
        }
    }

    private void FindTarget()
    {
        FindTarget(transform.position, damageRange);
    }

    private void FindTarget(Vector3 center, float radius)
    {
        Collider[] cols = Physics.OverlapSphere(center, radius);
        foreach (var col in cols)
        {
            if (targetTags.Contains(col.gameObject.tag))
            {
                targets.Add(col.gameObject);
            }
        }
    }
}
