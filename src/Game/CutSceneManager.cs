using System;
using UnityEngine;

/// <summary>Plays the terrain's cut-scenes. (Comes with the gameplay issue.)</summary>
public class CutSceneManager : MonoBehaviour
{
    public void PlayFirstMetCutscene()
    {
        throw new NotImplementedException();
    }
}
