// Stand-in for the Vungle SDK: no ad network here; a placement has an ad only after loadAd loads
// one (the game never does), and playing it logs it and unloads it.
using System.Collections.Generic;
using UnityEngine;

public static class Vungle
{
    private static readonly HashSet<string> loaded = new HashSet<string>();

    public static void loadAd(string placementId)
    {
        loaded.Add(placementId);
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
        }
    }

    internal static void Reset()
    {
        loaded.Clear();
    }
}
