using UnityEngine;

/// <summary>Something that hurts everything harmable within a radius of a point.</summary>
public interface IExplodeable
{
    void ApplyAoeDamage(Vector3 center, float radius);
}
