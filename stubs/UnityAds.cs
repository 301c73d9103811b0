// Stand-in for the Unity Ads service, which can't be reached here: it prints which ad it was
// asked to show.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId) { Debug.Log("Unity Ads stand-in: showing ad " + placementId); }
    }
}
