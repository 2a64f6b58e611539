// A stand-in for Unity Ads: no ad service is reached; Show only says that an ad is shown.
using System;

namespace UnityEngine.Advertisements {

public static class Advertisement {
    static bool initialized;

    /// <summary>
    /// Any gameId is ready at once, unlike Unity Ads.
    /// </summary>
    public static void Initialize(string gameId, bool testMode) { initialized = true; }

    public static bool IsReady() => initialized;

    public static void Show() { Console.WriteLine("An ad is shown."); }
}
}
