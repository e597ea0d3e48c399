/*
 * Initializes Unity Ads once at scene start as a coroutine, polling every half second until it is
 * ready, then shows the "video" placement. If Ads is already initialized it shows nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsInit : MonoBehaviour
{
    IEnumerator Start () {
        if (!Advertisement.isInitialized) {
            // The second argument is the test-mode flag.
            Advertisement.Initialize("YOUR_GAME_ID", false);
            while(!Advertisement.isInitialized)
             {
                  yield return new WaitForSeconds(0.5f);
             }
            Advertisement.Show("video");
        }
        yield return null;
    }
}
