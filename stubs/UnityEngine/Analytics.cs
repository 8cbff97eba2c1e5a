// Stand-in for Unity Analytics (UnityEngine.Analytics; an analytics service: not rebuilt; events are printed).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    /// <summary>Each call prints the event on one line.</summary>
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? string.Empty
                : " {" + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + "}";
            EngineHost.Print("[Analytics] CustomEvent(" + customEventName + data + ")");
        }

        public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            EngineHost.Print("[Analytics] Transaction(" + productId + ", " + amount + " " + currency + ")");
        }
    }
}
