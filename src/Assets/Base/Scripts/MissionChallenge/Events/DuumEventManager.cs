/*
 * Scene-wide publish/subscribe hub: handlers subscribe per DuumMessageType, and SendMessage calls
 * each handler subscribed to the message's type. Instance finds an existing manager in the scene
 * or creates one on a new GameObject named after the class.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DuumEventManager : MonoBehaviour, ISerializationCallbackReceiver
{
    public static DuumEventManager _instance = null;
    [HideInInspector]
    public List<DuumMessageType> _keys = new List<DuumMessageType>();
    [HideInInspector]
    public List<List<IMessageHandler>> _values = new List<List<IMessageHandler>>();
    public Dictionary<DuumMessageType, List<IMessageHandler>> subcriberLists = new Dictionary<DuumMessageType, List<IMessageHandler>>();
    public static DuumEventManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(DuumEventManager)) as DuumEventManager;
                if (_instance == null)
                {
                    _instance = new GameObject().AddComponent<DuumEventManager>();
                    _instance.gameObject.name = _instance.GetType().Name;
                }
            }
            return _instance;
        }
    }

    public void AddSubcriber(DuumMessageType inGameMessageType, IMessageHandler subcriber)
    {
        if (subcriberLists.ContainsKey(inGameMessageType))
        {
            // A handler already subscribed to this type is not added twice, so it receives each
            // message once.
            if (!subcriberLists[inGameMessageType].Contains(subcriber))
            {
                subcriberLists[inGameMessageType].Add(subcriber);
            }
        }
        else
        {
            subcriberLists[inGameMessageType] = new List<IMessageHandler>();
            subcriberLists[inGameMessageType].Add(subcriber);
        }
    }

    public void OnAfterDeserialize()
    {
    }

    public void OnBeforeSerialize()
    {
        // Flattens the dictionary into the parallel _keys and _values lists for Unity
        // serialization; OnAfterDeserialize does not rebuild the dictionary from them.
        _keys.Clear();
        _values.Clear();
        foreach (KeyValuePair<DuumMessageType, List<IMessageHandler>> pair in subcriberLists)
        {
            _keys.Add(pair.Key);
            _values.Add(pair.Value);
        }
    }

    public void RemoveSubcriber(DuumMessageType type, IMessageHandler subcriber)
    {
        if (subcriberLists.ContainsKey(type))
        {
            // Removing a handler that is absent, or from a type that is unknown, does nothing.
            subcriberLists[type].Remove(subcriber);
        }
    }

    public void SendMessage(DuumMessage message)
    {
        if (subcriberLists.ContainsKey(message.type))
        {
            // Iterates over a copy so handlers may subscribe or unsubscribe during dispatch
            // without changing the list being walked.
            List<IMessageHandler> list = new List<IMessageHandler>(subcriberLists[message.type]);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].Handler(message);
            }
        }
    }
}
