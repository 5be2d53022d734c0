// Stand-in for Prime31's Google Play billing plugin (GoogleIAB, GoogleIABManager) and its namespaces P31, P31.File_Management.
// No store is reached: every purchase answers unpaid through GoogleIABManager.purchaseFailedEvent, so nothing is credited.
// Only a test's own call to GoogleIAB.TestOnlyPayNextPurchase() makes the next purchase answer paid.
using System;
using UnityEngine;

public static class GoogleIAB
{
    static bool payNext;

    /// <summary>Test hook (nothing in the game or the host calls it): the next purchaseProduct answers paid, once.</summary>
    public static void TestOnlyPayNextPurchase() { payNext = true; }

    public static void purchaseProduct(string sku) => purchaseProduct(sku, "");
    public static void purchaseProduct(string sku, string developerPayload)
    {
        Debug.Log("GoogleIAB.purchaseProduct " + sku);
        bool paid = payNext; payNext = false;
        if (paid) GoogleIABManager.Succeeded(sku);
        else GoogleIABManager.Failed(sku, "billing unavailable: purchase not paid");
    }
}

/// <summary>Where purchase answers arrive (at once, on the calling frame). The game's scripts subscribe to neither.</summary>
public static class GoogleIABManager
{
    /// <summary>(sku) of a paid purchase.</summary>
    public static event Action<string> purchaseSucceededEvent;
    /// <summary>(sku, reason) of a purchase that was not paid.</summary>
    public static event Action<string, string> purchaseFailedEvent;

    internal static void Succeeded(string sku) { Debug.Log("GoogleIABManager: purchase paid " + sku); purchaseSucceededEvent?.Invoke(sku); }
    internal static void Failed(string sku, string reason) { Debug.Log("GoogleIABManager: purchase failed " + sku + " (" + reason + ")"); purchaseFailedEvent?.Invoke(sku, reason); }
}

// The game's scripts import these namespaces but use nothing from them.
namespace P31 { }
namespace P31.File_Management { }
