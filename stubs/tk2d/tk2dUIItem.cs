// Stand-in for 2D Toolkit's UI item (a button): the events the game subscribes to and the inspector's message
// wiring (sendMessageTarget and the method names), raised in 2D Toolkit's order when the host presses, releases
// or clicks the item as a finger would.
using System;
using UnityEngine;
using UnityEngine.StandIn;

public class tk2dUIItem : MonoBehaviour, IDescribed
{
    public event Action OnDown;
    public event Action OnClick;
    public event Action OnRelease;
    public event Action<tk2dUIItem> OnClickUIItem;

    /// <summary>The object that gets the SendMessage calls below (set in the inspector).</summary>
    public GameObject sendMessageTarget = null;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnUpMethodName = "";
    public string SendMessageOnClickMethodName = "";
    public string SendMessageOnReleaseMethodName = "";

    [NonSerialized] private bool isPressed;
    [NonSerialized] private tk2dUITouch touch;

    /// <summary>The touch that pressed the item, kept up to date while it is down.</summary>
    public tk2dUITouch Touch
    {
        get { return touch; }
    }

    /// <summary>
    /// A finger's tap on the item (for the host): when the item is active and enabled, OnDown, then the click
    /// (OnClick, OnClickUIItem), then OnRelease, each followed by its inspector message. False if it ignored the tap.
    /// </summary>
    public bool SimulateClick()
    {
        if (!isActiveAndEnabled)
        {
            return false;
        }
        if (OnDown != null) { OnDown(); }
        DoSendMessage(SendMessageOnDownMethodName);

        // Only the message is sent here; 2D Toolkit also raises an OnUp event at this point, which
        // this stub does not have.
        DoSendMessage(SendMessageOnUpMethodName);

        if (OnClick != null) { OnClick(); }
        if (OnClickUIItem != null) { OnClickUIItem(this); }
        DoSendMessage(SendMessageOnClickMethodName);

        if (OnRelease != null) { OnRelease(); }
        DoSendMessage(SendMessageOnReleaseMethodName);
        return true;
    }

    /// <summary>A finger goes down on the item (for the host's drags): OnDown, if the item is active and enabled.</summary>
    public bool Press(tk2dUITouch touch)
    {
        if (isPressed || !isActiveAndEnabled)
        {
            return false;
        }
        this.touch = touch;
        isPressed = true;
        if (OnDown != null) { OnDown(); }
        DoSendMessage(SendMessageOnDownMethodName);
        return true;
    }

    /// <summary>The pressing finger moved (for the host's drags).</summary>
    public void UpdateTouch(tk2dUITouch touch)
    {
        this.touch = touch;
    }

    /// <summary>The finger is lifted over the item (for the host's drags): the click if it was pressed, then OnRelease.</summary>
    public void Release()
    {
        if (isPressed)
        {
            isPressed = false;
            DoSendMessage(SendMessageOnUpMethodName);

            if (OnClick != null) { OnClick(); }
            if (OnClickUIItem != null) { OnClickUIItem(this); }
            DoSendMessage(SendMessageOnClickMethodName);
        }

        if (OnRelease != null) { OnRelease(); }
        DoSendMessage(SendMessageOnReleaseMethodName);
    }

    // As 2D Toolkit does: the item itself is the message's parameter, and the target must have the method.
    private void DoSendMessage(string methodName)
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
        {
            sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.RequireReceiver);
        }
    }

    public string Describe() { return "(button)"; }
}
