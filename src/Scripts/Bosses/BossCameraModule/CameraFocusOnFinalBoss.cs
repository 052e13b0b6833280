using System.Collections;
using UnityEngine;

public class CameraFocusOnFinalBoss : MonoBehaviour {
    // Lock time for camera to focus on the boss
    [SerializeField] private float focusTime = 1.5f;
    // Use this for initialization
    IEnumerator Start () {
        // Waits one frame before looking up the UI group.
        yield return null;

        // The UI is hidden while the camera focuses on the boss and comes back after focusTime
        // seconds.
        GameObject uiGroup = GameObject.Find("UIGroup");
		uiGroup.SetActive(false);
        yield return new WaitForSeconds(focusTime);
        uiGroup.SetActive(true);
        yield return new WaitForSeconds(1f);
    }
}
