/*
 * Wraps the Tapjoy SDK for an offer wall. Static methods connect, preload and show one shared
 * placement, and read or spend currency. Two instance handlers react to placement events.
 * PreloadWall creates the placement, so ShowWall and IsAppwallReady need PreloadWall to have run
 * first.
 */
using UnityEngine;
using Report;
using TapjoyUnity;

public class TapJoyManager : MonoBehaviour {

    static TJPlacement appwallPlacement;
    void HandleContentReady(TJPlacement placement)
    {
        ReportManager.TGA.ReportVideoSourceTrue();
    }

    /// <summary>
    /// After the wall closes, the SenUpdateAds timer is reset, the wall is requested again for next
    /// time, and the balance is refreshed.
    /// </summary>
    void HandleOnContentDismiss(TJPlacement placement)
    {
        GetComponent<SenUpdateAds>().ResetTime2();
        PreloadWall();
        GetCurrencyBalance();
    }

    public static void Init()
    {
        Debug.Log("[TJTest]>>Init");
        if (!Tapjoy.IsConnected)
        {
            Tapjoy.Connect();
        }
    }

    public static void PreloadWall()
    {
        Debug.Log("[TJTest]>>PreloadWall");
        // The placement is created once and reused by every later preload.
        if (appwallPlacement == null)
            appwallPlacement = TJPlacement.CreatePlacement("Appwall-pid");

        // Content is requested only once the SDK is connected. Otherwise only a warning is logged
        // and nothing is requested.
        if (Tapjoy.IsConnected)
        {
            appwallPlacement.RequestContent();
            ReportManager.TGA.ReportVideoSourcePreload();
            Debug.Log("[TJTest]>>PreloadWall_success");
        }
        else
        {
            Debug.LogWarning("[TJTest]>>Tapjoy SDK must be connected before you can request content.");
        }
    }

    public static void ShowWall()
    {
        Debug.Log("[TJTest]>>ShowWall");
        // The wall is shown only when content is ready. Otherwise the call does nothing.
        if (appwallPlacement.IsContentReady())
        {
            appwallPlacement.ShowContent();
        }
    }

    public static bool IsAppwallReady()
    {
        return appwallPlacement.IsContentReady();
    }

    public static void GetCurrencyBalance()
    {
        // Nothing is returned here; this only asks the SDK for the balance.
        Tapjoy.GetCurrencyBalance();
    }

    public static void SpendCurrency(int spendNum)
    {
        Tapjoy.SpendCurrency(spendNum);
        Debug.LogFormat("[SwipeMagic]>>Spend {0} coins from tapjoy currency.", spendNum);
    }

    public static bool IsConnect()
    {
        return Tapjoy.IsConnected;
    }
}
