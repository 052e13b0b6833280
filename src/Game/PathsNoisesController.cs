/*
 * Lets callers count the terrain's spawn gates and fetch one by index; an index outside the
 * Inspector array throws.
 */
using UnityEngine;

/// <summary>The spawn gates of a terrain.</summary>
public class PathsNoisesController : MonoBehaviour
{
    [SerializeField] private PathNoisesController[] pathNoises;

    public int GetPathNoiseCount()
    {
        return pathNoises.Length;
    }

    public PathNoisesController GetPathNoise(int index)
    {
        return pathNoises[index];
    }
}
