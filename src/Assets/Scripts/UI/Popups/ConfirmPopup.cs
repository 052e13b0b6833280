/*
 * Displays a message with an optional confirm action. Show activates the popup, sets the text and
 * stores the UnityEvent; Confirm invokes the event when one was given and then destroys the popup,
 * as Hide does. ConfirmPopupParameter carries the text and the event.
 */
using UnityEngine;
using UnityEngine.Events;

public class ConfirmPopup : MonoBehaviour
{
    public tk2dTextMesh textContent;
    UnityEvent callback;

    void Hide()
    {
        Destroy(gameObject);
    }

    void Confirm()
    {
        if (callback != null)
        {
            callback.Invoke();
        }
        Hide();
    }

    public void Show(ConfirmPopupParameter param)
    {
        gameObject.SetActive(true);
        textContent.text = param.content;
        callback = param.callback;
    }
}

public class ConfirmPopupParameter
{
    public string content;
    public UnityEvent callback;

    public ConfirmPopupParameter(string content, UnityEvent callback)
    {
        this.content = content;
        this.callback = callback;
    }
}
