using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Maps each card to one UnityEvent. Cards are the keys, so the same card object always finds the
/// same event.
/// </summary>
public class EventManager : MonoBehaviour
{
    private Dictionary<Card, UnityEvent> eventDictionary;

    private static EventManager eventManager;

    /// <summary>
    /// Found lazily with FindObjectOfType on first use and cached; returns null with an error
    /// logged when none is in the scene, and callers then throw on eventDictionary.
    /// </summary>
    public static EventManager instance
    {
        get
        {
            if (!eventManager)
            {
                eventManager = FindObjectOfType(typeof(EventManager)) as EventManager;

                if (!eventManager)
                {
                    Debug.LogError("There needs to be one active EventManger script on a GameObject in your scene.");
                }
                else
                {
                    eventManager.Init();
                }
            }

            return eventManager;
        }
    }

    void Init()
    {
        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<Card, UnityEvent>();
        }
    }

    /// <summary>
    /// Called once for each new turn to re-listen to newly added event listeners for the existing cards.
    /// </summary>
    /// <param name="card">Card whose event it is.</param>
    /// <param name="listener">Listener.</param>
    public static void StartListening(Card card, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(card, out thisEvent))
        {
            if (thisEvent == null)
            {
                Debug.Log("event is null");
            }
            // If thisEvent were null, this line would throw right after the log above.
            Debug.Log(thisEvent.GetPersistentEventCount());
            thisEvent.RemoveAllListeners();
            thisEvent.AddListener(listener);
            return;
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            instance.eventDictionary.Add(card, thisEvent);
        }      
    }

    public static void StopListening(Card card, UnityAction listener)
    {
        // Checks the cached field, not the instance property, so stopping during teardown never
        // searches for or recreates a manager.
        if (eventManager == null) return;
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(card, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    /// <summary>
    /// Called before a card need to be chosen in order to name it.
    /// </summary>
    /// <returns>The event.</returns>
    /// <param name="card">Card whose event it is.</param>
    public static System.Collections.IEnumerator TriggerEvent(Card card)
    {
        while (GameControl.Instance.WaitingForChoice)
        {
            yield return null;
        }
        UnityEvent thisEvent = null;

        if (instance.eventDictionary.TryGetValue(card, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }
}
