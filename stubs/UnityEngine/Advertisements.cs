// Stand-in for the Unity Ads service: a video is ready and watched to the end, unless a test sets
// videoReady to false.
namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }
public class ShowOptions { public System.Action<ShowResult> resultCallback; }

public static class Advertisement
{
    public static bool videoReady = true;
    public static bool IsReady(string placementId) => videoReady;
    public static void Show(string placementId, ShowOptions options) => options.resultCallback(ShowResult.Finished);
}
