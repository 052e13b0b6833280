/*
 * Holds the pending timeline events and fires each one at most once. TriggerEvent invokes and
 * removes the first event that matches a type and index. SkipFirstEventsOfType drains a leading
 * run of one type and performs only the last event of that run. The Events setter replaces the
 * whole list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class TimelineSystem : MonoBehaviour
{
    [SerializeField]
    private List<TimelineEvent> events = new List<TimelineEvent>();

    public List<TimelineEvent> Events
    {
        set => events = value;
    }

    public bool TriggerEvent(TimelineEventType eventType, int eventIndex)
    {
        if (events == null || events.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < events.Count; i++)
        {
            if (events[i].Equals(eventType, eventIndex))
            {
                events[i].Event.Invoke();
                // Because the event is removed after it is invoked, a repeated call with the same
                // type and index returns false.
                events.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    private void TriggerEventByIndex(int index)
    {
        events[index].Event.Invoke();
        events.RemoveAt(index);
    }

    public void SkipFirstEventsOfType(TimelineEventType eventType)
    {
        if(events.Count == 0)
        {
            return;
        }
        // Example: with [A1, A2, B1] and type A, A1 is removed without running, A2 is invoked, and
        // the loop stops at B1.
        while (events[0].IsOfType(eventType)){
            if (CanTriggerFirstEventOfType(eventType))
            {
                TriggerEventByIndex(0);
            }
            else
            {
                string eventName = TimelineEvent.GetEventName(events[0].eventType, events[0].index);
                Debug.Log("Skip event " + eventName + " without performing it");
                events.RemoveAt(0);
            }
            if(events.Count == 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// True only when the first event is followed by no event or by an event of another type.
    /// </summary>
    private bool CanTriggerFirstEventOfType(TimelineEventType eventType)
    {
        if(events.Count == 1)
        {
            return true;
        }

        if (!events[1].IsOfType(eventType))
        {
            return true;
        }
        return false;
    }
}
