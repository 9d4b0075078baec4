using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions queued from any thread on the main thread, in its Update.
/// </summary>
public class ThreadManager : MonoBehaviour
{
    private static readonly List<Action> s_queue = new List<Action>();

    public static void ExecuteOnMainThread(Action action)
    {
        lock (s_queue)
        {
            s_queue.Add(action);
        }
    }

    void Update()
    {
        Action[] actions;
        lock (s_queue)
        {
            actions = s_queue.ToArray();
            s_queue.Clear();
        }
        foreach (Action action in actions)
        {
            action();
        }
    }
}
