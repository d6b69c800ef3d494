// Stand-ins for the outside services and plug-in that the game's scripts call: the ad service, the
// analytics service and the Windows Phone plug-in's types. Each is a plain replacement written from
// its callers; none talks to a store, an ad network or an analytics server.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
        public bool pause;
    }

    /// <summary>Ad service stand-in: ready once initialized; a shown ad ends with result.</summary>
    public static class Advertisement
    {
        static bool initialized;
        /// <summary>The stand-in's own: a test may set it false, so that no ad is ever ready.</summary>
        public static bool hasAds = true;
        /// <summary>The stand-in's own: the result of every ad shown; a test may set another.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool isReady(string placementId) { return initialized && hasAds; }

        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Analytics service stand-in: keeps and logs every event.</summary>
    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Debug.Log("Analytics " + customEventName + " " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)));
        }
    }
}

namespace UnionAssets.FLE
{
    /// <summary>Calls the listeners added for an event name when it is dispatched.</summary>
    public class EventDispatcher : MonoBehaviour
    {
        readonly Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

        public void addEventListener(string eventName, Action<object> handler)
        {
            if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action<object>>();
            listeners[eventName].Add(handler);
        }

        public void dispatch(string eventName, object data)
        {
            if (listeners.TryGetValue(eventName, out List<Action<object>> list))
                foreach (Action<object> handler in list.ToArray()) handler(data);
        }
    }
}

public class WPNFeaturePreview : MonoBehaviour { }

public enum WP8PurchaseCodes { Success, Failed }

public class WP8ProductTemplate { }

/// <summary>Billing stand-in: the store sells nothing here, so products stay empty unless a test adds one.</summary>
public class WP8InAppPurchasesManager
{
    public static readonly WP8InAppPurchasesManager instance = new WP8InAppPurchasesManager();
    public readonly List<WP8ProductTemplate> products = new List<WP8ProductTemplate>();
}
