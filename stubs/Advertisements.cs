// Stand-in for the rewarded-ad service, not its code: no ad network is reached. Showing an ad
// prints that it played and reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.Print("ad: " + placementId + " played to the end");
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
