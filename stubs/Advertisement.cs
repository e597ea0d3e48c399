// Stand-in for the ad service (UnityEngine.Advertisements): no ads are fetched or played. Initialize
// marks the service ready and Show writes the placement it would show to the player's log.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized;

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static void Show(string placementId)
        {
            Debug.Log("Advertisement.Show " + placementId);
        }
    }
}
