using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs work on worker threads and hands results back to the main thread: actions queued from any
/// thread run in the Update of the Loom component on the host object, in queue order.
/// </summary>
public class Loom : MonoBehaviour
{
    private static Loom _current;
    private readonly List<Action> _actions = new List<Action>();
    private bool _stopped;

    public static Loom Current
    {
        get { return _current; }
    }

    /// <summary>
    /// Puts the dispatcher on the kept-alive host; a second call with a live Loom does nothing.
    /// </summary>
    public static void Initialize(GameObject host)
    {
        if (_current == null)
        {
            _current = host.AddComponent<Loom>();
        }
    }

    public static void QueueOnMainThread(Action action)
    {
        Loom loom = _current;
        lock (loom._actions)
        {
            loom._actions.Add(action);
        }
    }

    public static Thread RunAsync(Action action)
    {
        Thread thread = new Thread(() => action());
        thread.IsBackground = true;
        thread.Start();
        return thread;
    }

    /// <summary>
    /// Stops running queued actions (the city is loaded and downloads are over); they stay queued
    /// until ResumeLoom.
    /// </summary>
    public void StopLoom()
    {
        _stopped = true;
    }

    public void ResumeLoom()
    {
        _stopped = false;
    }

    private void Update()
    {
        if (_stopped)
        {
            return;
        }
        // Taken out under the lock so actions may queue new ones while they run.
        Action[] running;
        lock (_actions)
        {
            if (_actions.Count == 0)
            {
                return;
            }
            running = _actions.ToArray();
            _actions.Clear();
        }
        foreach (Action action in running)
        {
            action();
        }
    }
}
