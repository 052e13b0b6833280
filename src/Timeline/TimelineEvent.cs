/*
 * A timeline event is identified by its type and index and carries a UnityEvent of actions.
 * TimelineConfigReader fills it, and TimelineSystem finds it by that pair and invokes it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[Serializable]
public class TimelineEvent
{
    public TimelineEventType eventType;
    public int index;
    /// <summary>
    /// Serialized so that events in TimelineSystem's inspector list keep their actions. Otherwise
    /// it is created lazily by AddAction.
    /// </summary>
    [SerializeField]
    private UnityEvent actualEvent;

    public TimelineEvent(TimelineEventType eventType, int index)
    {
        this.eventType = eventType;
        this.index = index;
    }

    public UnityEvent Event => actualEvent; 

    private void AddAction(UnityAction action)
    {
        if(actualEvent == null)
        {
            actualEvent = new UnityEvent();
        }
        
        actualEvent.AddListener(action);
    }

    public void AddActions(UnityAction[] actions)
    {
        for (int i = 0; i < actions.Length; i++)
        {
            AddAction(actions[i]);
        }
    }

    public static string GetEventName(TimelineEventType eventType, int index)
    {
        // GetEventName(TimelineEventType.Unknown, 3) returns "Unknown3". TimelineSystem uses this
        // form in its log text.
        return eventType.ToString() + index.ToString();
    }

    public static string GetEventName(TimelineEvent timelineEvent)
    {
        return GetEventName(timelineEvent.eventType, timelineEvent.index);
    }

    /// <summary>
    /// An overload that compares type and index. It does not override object.Equals.
    /// </summary>
    public bool Equals(TimelineEventType eventType, int index)
    {
        return eventType == this.eventType && index == this.index;
    }

    public bool IsOfType(TimelineEventType eventType)
    {
        return eventType == this.eventType;
    }
}
