// Stand-in for UnityEngine.Analytics: custom events are printed instead of sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Returns nothing, unlike Unity, whose CustomEvent returns an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            Console.WriteLine("Analytics.CustomEvent(" + customEventName + ": " + data + ")");
        }
    }
}
