using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A spawn gate: where its enemies appear and the noisy way they take toward the player. (Comes with the gameplay issue.)</summary>
public class PathNoisesController : MonoBehaviour
{
    public Transform GetFirstPoint()
    {
        throw new NotImplementedException();
    }

    public Queue<Vector3> GetNoisePointQueue()
    {
        throw new NotImplementedException();
    }
}
