using System.Collections;
using UnityEngine;

/// <summary>Introduces the enemy that appeared last: its name shows on a panel for a moment.</summary>
public class EnemyIntroductionController : MonoBehaviour
{
    [SerializeField] private GameObject panel;
    [SerializeField] private tk2dTextMesh enemyName;
    [SerializeField] private float duration = 2f;

    public void IntroduceEnemy()
    {
        int count = GameController.Instance.Enemies.Count;
        if (count > 0)
        {
            enemyName.text = GameController.Instance.Enemies[count - 1].Name;
            StartCoroutine(Show());
        }
    }

    private IEnumerator Show()
    {
        panel.SetActive(true);
        yield return new WaitForSeconds(duration);
        panel.SetActive(false);
    }
}
