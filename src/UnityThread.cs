using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions handed in from ad callbacks on the game's own frame: executeInUpdate queues them and
/// Update runs what is queued. One instance lives on its own GameObject, kept across scenes.
/// </summary>
public class UnityThread : MonoBehaviour
{
    private static UnityThread instance;

    private readonly List<Action> queued = new List<Action>();

    public static void initUnityThread()
    {
        if (instance != null)
        {
            return;
        }
        GameObject holder = new GameObject("UnityThread");
        DontDestroyOnLoad(holder);
        instance = holder.AddComponent<UnityThread>();
    }

    public static void executeInUpdate(Action action)
    {
        lock (instance.queued)
        {
            instance.queued.Add(action);
        }
    }

    void Update()
    {
        Action[] actions;
        lock (queued)
        {
            actions = queued.ToArray();
            queued.Clear();
        }
        foreach (Action action in actions)
        {
            action();
        }
    }
}
