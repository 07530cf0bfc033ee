// Stand-in for the GameAnalytics SDK, an analytics service: it reports each event and sends nothing.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail
    }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Engine.Log("analytics " + progressionStatus + " " + progression01 + " " + progression02 + " score " + score);
        }
    }
}
