// Stand-in for the ThinkingAnalytics SDK: nothing is sent; each call is printed and kept for tests to read.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace ThinkingAnalytics
{
    /// <summary>Stand-in's own: one tracked event as a test reads it (Properties is a copy, never null).</summary>
    public sealed record TrackedEvent(string Name, Dictionary<string, object> Properties);

    public static class ThinkingAnalyticsAPI
    {
        private static readonly List<TrackedEvent> s_Events = new List<TrackedEvent>();

        /// <summary>Stand-in's own: every event tracked since the last Reset, in order.</summary>
        public static IReadOnlyList<TrackedEvent> Events => s_Events;

        /// <summary>Stand-in's own: the ID given to Identify, else null.</summary>
        public static string DistinctId { get; private set; }

        public static void StartThinkingAnalytics(string appId, string serverUrl)
        {
            Debug.Log("[ThinkingAnalytics] start " + appId + " " + serverUrl);
        }

        public static void Identify(string distinctId)
        {
            DistinctId = distinctId;
            Debug.Log("[ThinkingAnalytics] identify " + distinctId);
        }

        public static void Track(string eventName)
        {
            s_Events.Add(new TrackedEvent(eventName, new Dictionary<string, object>()));
            Debug.Log("[ThinkingAnalytics] track " + eventName);
        }

        public static void Track(string eventName, Dictionary<string, object> properties)
        {
            var copy = properties == null ? new Dictionary<string, object>() : new Dictionary<string, object>(properties);
            s_Events.Add(new TrackedEvent(eventName, copy));
            Debug.Log("[ThinkingAnalytics] track " + eventName + " " + JsonConvert.SerializeObject(copy));
        }

        // Stand-in's own: only a test calls this, to start fresh.
        /// <summary>Forgets the events and the distinct ID.</summary>
        public static void Reset()
        {
            s_Events.Clear();
            DistinctId = null;
        }
    }
}
