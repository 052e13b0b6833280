/*
 * Pauses the game: time scale goes to 0, the pause popup opens and the gameplay UI is deactivated,
 * which turns its controls off.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButtonController : MonoBehaviour
{

	private UiGameplayController gameplayUI;
    
    // Use this for initialization
    void Start () {
        // Looked up once in Start; OnClick relies on this reference.
        gameplayUI = FindObjectOfType <UiGameplayController>();
    }
    
    public void OnClick () {
        Time.timeScale = 0f;
        gameplayUI.pausePopup.Open();
        gameplayUI.gameObject.SetActive(false);
    }

    public void HidePauseButton() {
        gameObject.SetActive(false);
    }
}
