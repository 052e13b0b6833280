// Stand-in for 2D Toolkit's scrollbar (used as a slider): its value (0..1); setting it, as a drag of the thumb
// does, sends the inspector's scroll message to sendMessageTarget.
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
    public GameObject sendMessageTarget = null;
    public string SendMessageOnScrollMethodName = "";

    [SerializeField] private float percent;

    /// <summary>The thumb's position, 0..1. The host sets it to drag the slider.</summary>
    public float Value
    {
        get { return percent; }
        set
        {
            percent = Mathf.Clamp01(value);
            // Unlike 2D Toolkit, no OnScroll event is raised.
            if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnScrollMethodName))
            {
                sendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.RequireReceiver);
            }
        }
    }
}
