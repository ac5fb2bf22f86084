// Plain stand-ins for the analytics service (GameAnalyticsSDK) and the ad service (UnityEngine.Advertisements):
// events are printed; an ad is always ready and ends with the result the host set for the next one.
using System;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }
    public enum GAResourceFlowType { Source, Sink }
    public enum GAErrorSeverity { Info, Warning, Error }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) => Console.WriteLine("Analytics design: " + eventName);

        public static void NewProgressionEvent(GAProgressionStatus status, string p1, string p2, int score) =>
            Console.WriteLine($"Analytics progression: {status} {p1} {p2} score {score}");

        public static void NewProgressionEvent(GAProgressionStatus status, string p1, string p2, string p3, int score) =>
            Console.WriteLine($"Analytics progression: {status} {p1} {p2} {p3} score {score}");

        public static void NewResourceEvent(GAResourceFlowType flow, string currency, float amount, string itemType, string itemId) =>
            Console.WriteLine($"Analytics resource: {flow} {amount} {currency} {itemType} {itemId}");

        public static void NewErrorEvent(GAErrorSeverity severity, string message) =>
            Console.WriteLine($"Analytics error: {severity} {message}");
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// The result of the next ad shown, set by the host.
        public static ShowResult NextResult = ShowResult.Finished;

        public static bool IsReady() => true;
        public static bool IsReady(string zoneId) => true;

        public static void Show(string zoneId, ShowOptions options)
        {
            Console.WriteLine("Ad shown: " + zoneId);
            var result = NextResult;
            NextResult = ShowResult.Finished;
            options.resultCallback?.Invoke(result);
        }
    }
}
