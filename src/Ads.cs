/*
 * Shows Unity Ads videos. ShowRandomAd plays the "video" placement on a random chance.
 * ShowRewardAd first grants a reward through PlayerStats or Inventory, then shows the
 * "rewardedVideo" placement.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour {

    public PlayerStats _player;
    public Inventory _inv;
    public void ShowRandomAd()
    {
        
        // Range with int bounds excludes the upper value, so this picks 0, 1 or 2 and shows the ad
        // on about one call in three.
        if(UnityEngine.Random.Range(0,3)==1)
        {
            
            Debug.Log("ShowRandomAds");
            Advertisement.Show("video");
        }
    }
    public void ShowRewardAd(int i )
    {
        // The reward is applied before Show is called. Any i outside 0 to 3 grants nothing but
        // still shows the ad.
        switch (i)
        {
            case 0:
                _player.AddHealth(100);
                break;
            case 1:
                _player.AddFood(100);
                break;
            case 2:
                _player.AddThirst(100);
                break;

             // With the ItemDatabase ids this adds one Campfire (2), one Water (1) and three Fish
             // (0), each into its own free slot.
             case 3:
                _inv.AddItem(2);
                _inv.AddItem(1);
                for(int a =0; a< 3;a++)
                {
                     _inv.AddItem(0);
                }
               
                break;   
        }
        Advertisement.Show("rewardedVideo");
        Debug.Log("ShowRewardAds"+i);
        
       
       
    }
}
