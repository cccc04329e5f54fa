/*
 * Lazily created singleton that maps each NotificationType to a list of callbacks taking Params.
 * AddObserver registers a callback; RemoveObserver removes it from every type; ClearObservers
 * drops one type entirely. SendNotifiaction calls each callback registered for a type, in the
 * order they were added.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public class GameNotification {
    private static GameNotification _instance;

    public static GameNotification Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameNotification();
            }
            return _instance;
        } 
    }

    private readonly Dictionary<NotificationType, List<Action<Params>>> notifyMap;

    private GameNotification() {
        this.notifyMap = new Dictionary<NotificationType, List<Action<Params>>> ();
    }

    private void HandleAction (Params obj) {}

    public void AddObserver (NotificationType notificationType, Action<Params> action)
    {
        List<Action<Params>> actions;

        if (!this.notifyMap.TryGetValue (notificationType, out actions)) {
            actions = new List<Action<Params>> ();
            this.notifyMap [notificationType] = actions;
        }

        // A delegate already in the list is not added again, so it runs once per send.
        if (!actions.Contains (action)) actions.Add (action);
    }

    public void ClearObservers (NotificationType notificationType) {
        notifyMap.Remove (notificationType);
    }

    public void RemoveObserver (Action<Params> action) {
        var uselessNotifiactions = new List<NotificationType> ();
        foreach (var notificationPair in notifyMap) {
            notificationPair.Value.Remove (action);

            // Emptied types are collected and removed after the loop, because removing dictionary
            // entries while enumerating it throws.
            if (!notificationPair.Value.Any ()) {
                uselessNotifiactions.Add (notificationPair.Key);
            }
        }

        foreach (var uselessKey in uselessNotifiactions) {
            notifyMap.Remove (uselessKey);
        }
    }

    public void SendNotifiaction (NotificationType notificationType, Params _params = null)
    {
        List<Action<Params>> actions;
        if (notifyMap.TryGetValue (notificationType, out actions))
        {
            // Iterates over a copy, so callbacks can add or remove observers during dispatch; an
            // unregistered type does nothing, and _params may be null.
            foreach (var action in actions.ToArray ())
            {
                action.Invoke (_params);
            }
        }
    }
}
