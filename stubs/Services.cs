// Stand-ins for outside services (not their code): the Unity Ads service, the ads and analytics
// services behind Heyzap, Unity Ads and AdMob (IntegrationManager), and the minimap (MapMarker).
// No ad is shown and nothing is sent; each call prints what was asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Whether an ad is ready; true unless a caller sets it false.</summary>
        public static bool Ready = true;
        /// <summary>How the next ad ends; Finished unless a caller sets another.</summary>
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string zoneId) { return Ready; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Advertisement: " + zoneId + " " + Result);
            options?.resultCallback?.Invoke(Result);
        }
    }
}

public class IntegrationManager
{
    public static readonly IntegrationManager Instance = new IntegrationManager();
    /// <summary>What was asked, in order.</summary>
    public readonly List<string> Asked = new List<string>();

    void Ask(string what)
    {
        Asked.Add(what);
        Debug.Log("IntegrationManager: " + what);
    }

    public void ShowVideoAds(string network) { Ask("ShowVideoAds " + network); }
    public void ShowStaticAd(string network) { Ask("ShowStaticAd " + network); }
    public void ShowBanner() { Ask("ShowBanner"); }
    public void HideBanner() { Ask("HideBanner"); }
    public void LogEvent(string name) { Ask("LogEvent " + name); }
    public void OnPauseAds(int kind) { Ask("OnPauseAds " + kind); }
}

public class MapMarker : MonoBehaviour
{
    public Sprite markerSprite;
}
