using System;
using UnityEngine;

/// <summary>The spawn gates of a terrain. (Comes with the gameplay issue.)</summary>
public class PathsNoisesController : MonoBehaviour
{
    public int GetPathNoiseCount()
    {
        throw new NotImplementedException();
    }

    public PathNoisesController GetPathNoise(int index)
    {
        throw new NotImplementedException();
    }
}
