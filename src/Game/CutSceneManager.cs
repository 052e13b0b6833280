using System.Collections;
using UnityEngine;

/// <summary>Plays the terrain's cut-scene the first time the player meets its monsters: the scene shows for its length.</summary>
public class CutSceneManager : MonoBehaviour
{
    [SerializeField] private GameObject firstMetCutscene;
    [SerializeField] private float duration = 3f;

    public void PlayFirstMetCutscene()
    {
        StartCoroutine(Play(firstMetCutscene));
    }

    private IEnumerator Play(GameObject cutscene)
    {
        cutscene.SetActive(true);
        yield return new WaitForSeconds(duration);
        cutscene.SetActive(false);
    }
}
