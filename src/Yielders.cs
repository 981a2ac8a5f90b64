using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cached WaitForSeconds per duration, so coroutines do not allocate a new one per wait.
/// </summary>
public static class Yielders
{
    private static Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds Get(float seconds)
    {
        if (!waits.TryGetValue(seconds, out var wait))
        {
            wait = new WaitForSeconds(seconds);
            waits.Add(seconds, wait);
        }
        return wait;
    }
}
