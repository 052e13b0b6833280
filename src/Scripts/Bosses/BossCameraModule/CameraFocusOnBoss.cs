using System.Collections;
using UnityEngine;

// Focus camera on boss
public class CameraFocusOnBoss : MonoBehaviour
{
    [SerializeField] private GameObject bossCamIntroPrefab;

    // Lock time for camera to focus on the boss
    [SerializeField] private float focusTime = 1.5f;

    private IEnumerator Start()
    {
        // Waits one frame so the intro camera is created after the other Start calls have run.
        yield return null;

        GameObject bossCamera = Instantiate(bossCamIntroPrefab);

        // The intro camera lives for focusTime seconds and is then destroyed.
        Destroy(bossCamera, focusTime);
    }
}
