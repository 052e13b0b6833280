/*
 * Builds timeline events from a JSON text asset under Resources/Data/Timelines/. The constructor
 * loads the asset and binds a fixed table of action names to methods on scene objects found at
 * that moment. ReadFile then parses the JSON array and turns each element into a TimelineEvent
 * through CreateEvent, which wires the event's actions from that table via GetActions. Scene
 * objects must therefore exist when the reader is constructed, not when ReadFile runs. Elements
 * whose "type" matches no TimelineEventType name are dropped.
 */
using System;
using System.Collections.Generic;
using ApplicationCore.Singletons;
using GoogleSheetsForUnity;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimelineConfigReader
{
    /// <summary>
    /// Prefix for Resources.Load, so a file name "Intro" is loaded as "Data/Timelines/Intro".
    /// </summary>
    private const string TIMELINE_FOLDER = "Data/Timelines/";
    private Dictionary<string, UnityAction> possibleActions;
    private TextAsset configFile;

    /// <summary>
    /// Leaves configFile null, so ReadFile on such an instance returns an empty list before it
    /// touches possibleActions.
    /// </summary>
    private TimelineConfigReader() {
        configFile = null;
    }

    public TimelineConfigReader(string fileName)
    {
        configFile = Resources.Load(TIMELINE_FOLDER + fileName) as TextAsset;

        UiGameplayController gameplay =  GameObject.FindObjectOfType<UiGameplayController>();
  
        GameController gameController = GameObject.FindObjectOfType<GameController>();

        EnemyIntroductionController enemyIntroduction = GameObject.FindObjectOfType<EnemyIntroductionController>();

        // Every entry goes through TryGetAction, so a missing scene object turns only that entry
        // into a no-op instead of failing the whole constructor.
        possibleActions = new Dictionary<string, UnityAction>()
        {
            {"PlayFirstMetCutscene", TryGetAction(() => MapManager.Instance.cutSceneManager.PlayFirstMetCutscene)},
            { "HideGameplayUI", TryGetAction(() => gameplay.HideGameplayUIElements)},
            { "DisplayGameplayUI", TryGetAction(() => gameplay.DisplayGameplayUIElements) },
            { "GenerateNewWave", TryGetAction(() => gameController.GenerateNewWave) },
            { "StartGameTimer", TryGetAction(() => gameController.StartGameTimer) },
            { "SpawnAMinion", TryGetAction(() => gameController.SpawnAMinion)},
            { "StartGame", TryGetAction(() => gameController.StartGame) },
            { "ShowTutorialPopup", TryGetAction(() => gameplay.tutorial.ShowTutorial) },
            { "IntroduceEnemy", TryGetAction(() => enemyIntroduction.IntroduceEnemy) }

        };
    }

    public List<TimelineEvent> ReadFile()
    {
        // A missing asset, or one that is not a TextAsset, yields an empty list rather than an
        // exception.
        if (configFile == null)
        {
            return new List<TimelineEvent>();
        }

        List<TimelineEvent> timelineEvents = new List<TimelineEvent>();
        JSONArray allEventsNode = JSON.Parse(configFile.text).AsArray;

        // Events keep the order of the JSON array.
        for (int i = 0; i < allEventsNode.Count; i++)
        {
            TimelineEvent timelineEvent = CreateEvent(allEventsNode[i]);
            if(timelineEvent != null)
            {
                timelineEvents.Add(timelineEvent);
            }
        }
        
        return timelineEvents;
    }

    private TimelineEvent CreateEvent(JSONNode data)
    {
        string typeName = data["type"];
        TimelineEventType eventType = GetType(typeName);
        if (eventType == TimelineEventType.Unknown)
        {
            return null;
        }
        int index = data["index"].AsInt;
        // Each element of "actions" is an object whose "action" field names a key of
        // possibleActions.
        UnityAction[] actions = GetActions(data["actions"].AsArray);

        TimelineEvent timelineEvent = new TimelineEvent(eventType, index);
        timelineEvent.AddActions(actions);
        
        return timelineEvent;
    }

    private UnityAction[] GetActions(JSONArray actionsNode)
    {
        
        List<UnityAction> actionsResult = new List<UnityAction>();
        for (int i = 0; i < actionsNode.Count; i++)
        {
            string actionName = actionsNode[i]["action"];
            if (possibleActions.ContainsKey(actionName))
            {
                actionsResult.Add(possibleActions[actionName]);
            } else
            {
                // Unknown names still get a no-op slot, so the returned array has one entry per
                // JSON action.
                actionsResult.Add(delegate () {  });
            }
        }

        return actionsResult.ToArray();
    }

    private TimelineEventType GetType(string typeName)
    {
        // GetNames and GetValues both list members in value order, so position i in one matches
        // position i in the other. The name comparison below is exact and case-sensitive.
        string[] eventTypeNames = Enum.GetNames(typeof(TimelineEventType));
        TimelineEventType[] eventTypes = (TimelineEventType[])Enum.GetValues(typeof(TimelineEventType));
        for (int i = 0; i < eventTypeNames.Length; i++)
        {
            if (typeName == eventTypeNames[i])
                return eventTypes[i];
        }

        return TimelineEventType.Unknown;
    }

    /// <summary>
    /// Evaluates the lambda that reads the method group. If that throws, for example because a
    /// looked-up object is null, the error is logged and an empty delegate is returned.
    /// </summary>
    private UnityAction TryGetAction(Func<UnityAction> action)
    {
        try
        {
            return action();
        } catch(Exception e)
        {
            Debug.Log(e.ToString() + " during construction: Method " + action.Method.Name + " not existing");
            return delegate() { };
        }
    }
}
