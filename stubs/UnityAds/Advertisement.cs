// Stand-in for the Unity Ads plugin (UnityEngine.Advertisements): there is no ad network here, so a video is ready once initialised and then always plays to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static string gameId;

        static Advertisement()
        {
            Engine.Resetting += () => gameId = null;
        }

        public static void Initialize(string gameId)
        {
            Advertisement.gameId = gameId;
        }

        public static bool IsReady(string placementId)
        {
            return gameId != null;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!IsReady(placementId))
            {
                showOptions.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            Debug.Log("unity ads video shown: " + placementId);
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
