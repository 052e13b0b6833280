using System;
using UnityEngine;

/// <summary>The floating damage number. (Comes with the gameplay issue.)</summary>
public class DamageEffect : MonoBehaviour
{
    public void Init(Vector3 position, int damage, bool isCritical)
    {
        throw new NotImplementedException();
    }

    public void InitCanvas(Vector3 offset, int damage)
    {
        throw new NotImplementedException();
    }
}
