// Stand-in for the Vungle SDK: no ad network here; once init has run with an app id, a placement
// has an ad only after loadAd loads one, and playing it logs it, unloads it and raises
// onAdFinishedEvent on the next frame, as the ad ends after it has shown.
using System;
using System.Collections.Generic;
using UnityEngine;

// The SDK's arguments of a finished ad; the game reads none of them.
public class AdFinishedEventArgs
{
}

public static class Vungle
{
    private static readonly HashSet<string> loaded = new HashSet<string>();
    private static bool initialized;

    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string appId)
    {
        initialized = !string.IsNullOrEmpty(appId);
    }

    public static void loadAd(string placementId)
    {
        if (initialized)
        {
            loaded.Add(placementId);
        }
    }

    public static bool isAdvertAvailable(string placementId)
    {
        return loaded.Contains(placementId);
    }

    public static void playAd(string placementId)
    {
        if (loaded.Remove(placementId))
        {
            Debug.Log("Vungle ad played: " + placementId);
            Engine.Schedule(null, 0, () => onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs()));
        }
    }

    internal static void Reset()
    {
        loaded.Clear();
        initialized = false;
        onAdFinishedEvent = null;
    }
}
